/*
 * Keeps the cooperation state of one type C infected cell and links itself to that cell.
 * GetClosestHealthyCell picks the nearest healthy cell. GetGeometry derives the offset to that
 * cell and its unit direction. GetLocalNeighborhood collects neighbours of the same type.
 * GetGeometry depends on the target, so it belongs after GetClosestHealthyCell.
 */
namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    class LocalTypeCCooperation : LocalCellularCooperation {


        // CONSTANTS
        public const float AttackingRange = 380;
        public const float HuntingRange = 530;
        public const float MovingSpeed = 3;
        


        // CELLULAR INFORMATION
        public bool IsHead;
        public Cell ClosestHealthyCell;
        public Vector2 CellHealthyCellVector;
        public Vector2 NormalCellHealthyCellVector;

        // LOCAL NEIGHBORHOOD
        public List<Cell> LocalNeighborhood;

        // INFECTED CELL
        public Cell InfectedCell;



        // CONSTRUCTOR METHOD
        public LocalTypeCCooperation(int ProcessFamilyName, Cell InfectedCell)
            : base(ProcessFamilyName, InfectedCell) {
            this.InfectedCell = InfectedCell;
            InfectedCell.LocalCellularCooperation1 = this;
            this.LocalCellularCooperationType = LocalCellularCooperationTypes.TYPE_C_LOCAL_COOPERATION;
            LocalNeighborhood = new List<Cell>();
        }


        // DESTROY METHOD
        public override void DestroyProcess() {
            // The link is cleared only if the cell still points to this instance, so a replacement
            // cooperation on the same cell stays attached.
            if (InfectedCell.LocalCellularCooperation1 == this) {
                InfectedCell.LocalCellularCooperation1 = null;
            }
            InfectedCell = null;
            ClosestHealthyCell = null;
            LocalNeighborhood.Clear();
            // After this point LocalNeighborhood is null, and GetLocalNeighborhood would throw.
            LocalNeighborhood = null;
            base.DestroyProcess();
        }


        // GET CLOSEST HEALTHY CELLS METHOD
        public void GetClosestHealthyCell() {
            // The target is reset before the search, so when no healthy cell is found it is null
            // rather than the previous one.
            ClosestHealthyCell = null;
            InfectedCell.GetClosestHealthyCells(1);
            if (InfectedCell.ClosestCellsList.Count != 0) ClosestHealthyCell = InfectedCell.ClosestCellsList.ElementAt(0);
        }


        // GET DISTANCES AND GEOMETRIC FUNCTIONS OF MOVEMENT METHOD
        public void GetGeometry() {
            // With no target, both vectors keep their previous values.
            if (ClosestHealthyCell != null) {
                CellHealthyCellVector.X = ClosestHealthyCell.Position.X - InfectedCell.Position.X;
                CellHealthyCellVector.Y = ClosestHealthyCell.Position.Y - InfectedCell.Position.Y;
                NormalCellHealthyCellVector.X = CellHealthyCellVector.X;
                NormalCellHealthyCellVector.Y = CellHealthyCellVector.Y;
                // A zero offset would normalize to NaN, so it is swapped for the diagonal (1,1)
                // first.
                if (NormalCellHealthyCellVector.X == 0 && NormalCellHealthyCellVector.Y == 0) {
                    NormalCellHealthyCellVector.X = 1;
                    NormalCellHealthyCellVector.Y = 1;
                }
                NormalCellHealthyCellVector.Normalize();
            }
        }


        // GET LOCAL NEIGHBORHOOD METHOD
        public void GetLocalNeighborhood() {
            LocalNeighborhood.Clear();
            foreach (Cell NextNeighbor in InfectedCell.LocalCellularNeighborhood) {
                // Only TYPE_C_INFECTED_CELL neighbours are kept, and the list is refilled on every
                // call.
                if (NextNeighbor.CellType == CellTypes.TYPE_C_INFECTED_CELL) LocalNeighborhood.Add(NextNeighbor);
            }
        }
    }
}
