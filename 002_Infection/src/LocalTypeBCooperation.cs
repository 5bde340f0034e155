/*
 * Holds the per-cell state of a type B infected cell's local cooperation: the current state, four
 * transition chances, the remembered closest healthy and infected cells, and raw and unit vectors
 * toward them. The constructor registers the object on its cell, and DestroyProcess undoes that
 * registration and drops every reference. GetChances reads CellHealthyCellVector, which only
 * GetGeometry sets, so GetGeometry should run first for the ATTACKING chances to be current.
 * GetClosestHealthyCell and GetClosestInfectedCell fill the targets that GetGeometry measures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HiveMind1;
using Microsoft.Xna.Framework;

namespace Infection
{
    class LocalTypeBCooperation : LocalCellularCooperation
    {
        // Properties
        public const int MinNeighbors = 0;
        /// <summary>
        /// Cells with more than five neighbors always get RestingChance 1. A partner must have
        /// fewer than five neighbors to be chosen.
        /// </summary>
        public const int MaxNeighbors = 5;

        public const float AttackingRange = 240f;
        public const float HuntingRange = 500f;
        public const float RetractingRange = 400f;
        public const float MovingSpeed = 2f;
        public const float SpeedLimit = 2f;

        public LocalTypeBCooperationStates LocalTypeBCooperationState;
        public float HuntingChance;
        public float AttackingChance;
        public float RetractingChance;
        public float RestingChance;
        public float ThinkingChance;

        public Cell ClosestHealthyCell;
        public Cell ClosestInfectedCell;

        public Vector2 CellInfectedCellVector;
        public Vector2 CellHealthyCellVector;

        public Vector2 NormalCellInfectedCellVector;
        public Vector2 NormalCellHealthyCellVector;

        /// <summary>
        /// This is a filtered copy of the cell's neighborhood holding only type B infected cells.
        /// GetLocalNeighborhood rebuilds it.
        /// </summary>
        public List<Cell> LocalNeighborhood;

        public Cell InfectedCell;

        // Constructor
        public LocalTypeBCooperation(int ProcessFamilyName, Cell InfectedCell)
            : base(ProcessFamilyName, InfectedCell)
        {
            this.InfectedCell = InfectedCell;
            // Registration replaces any cooperation the cell already had.
            InfectedCell.LocalCellularCooperation1 = this;
            base.LocalCellularCooperationType = LocalCellularCooperationTypes.TYPE_B_LOCAL_COOPERATION;
            this.LocalNeighborhood = new List<Cell>();
        }

        // Methods
        public override void DestroyProcess()
        {
            // The slot is cleared only if it still holds this object, so a newer cooperation
            // assigned to the cell is not removed.
            if (this.InfectedCell.LocalCellularCooperation1 == this)
            {
                this.InfectedCell.LocalCellularCooperation1 = null;
            }
            this.InfectedCell = null;
            this.ClosestHealthyCell = null;
            this.ClosestInfectedCell = null;
            // The list is cleared and then dropped, so the object must not be used after
            // destruction.
            this.LocalNeighborhood.Clear();
            this.LocalNeighborhood = null;
            base.DestroyProcess();
        }

        /// <summary>
        /// Picks the four chances from the neighbor count and the state. Zero neighbors means
        /// certain retracting, and six or more means certain resting. Every row set here sums to 1.
        /// In RETRACTING with one to five neighbors, no branch assigns anything, so the previous
        /// chances are kept.
        /// </summary>
        public void GetChances()
        {
            if (this.InfectedCell.LocalCellularNeighborhood.Count == LocalTypeBCooperation.MinNeighbors)
            {
                this.RetractingChance = 1f;
                this.AttackingChance = 0f;
                this.HuntingChance = 0f;
                this.RestingChance = 0f;
            }
            else if (this.InfectedCell.LocalCellularNeighborhood.Count > LocalTypeBCooperation.MaxNeighbors)
            {
                this.RetractingChance = 0f;
                this.AttackingChance = 0f;
                this.HuntingChance = 0f;
                this.RestingChance = 1f;
            }
            else
            {
                switch (this.LocalTypeBCooperationState)
                {
                    case LocalTypeBCooperationStates.RETRACTING:
                        break;
                    case LocalTypeBCooperationStates.HUNTING:
                        // The count is an integer, so > 2.5 means three or more. Three to five
                        // neighbors gives hunt 0.6 and rest 0.4. One or two gives hunt 0.9 and
                        // rest 0.1.
                        if (this.InfectedCell.LocalCellularNeighborhood.Count > 2.5f)
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.6f;
                            this.RestingChance = 0.4f;
                        }
                        else
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.9f;
                            this.RestingChance = 0.1f;
                        }
                        break;
                    case LocalTypeBCooperationStates.ATTACKING:
                        // Far away, retract and hunt
                        if (this.CellHealthyCellVector.Length() > 1000)
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0.1f;
                            this.HuntingChance = 0.6f;
                            this.RestingChance = 0.3f;
                        }
                        // Far away, attack and hunt
                        else if (this.CellHealthyCellVector.Length() > LocalTypeBCooperation.HuntingRange)
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0.7f;
                            this.HuntingChance = 0.2f;
                            this.RestingChance = 0.1f;
                        }
                        // Close
                        else
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 1f;
                            this.HuntingChance = 0f;
                            this.RestingChance = 0f;
                        }
                        break;
                    case LocalTypeBCooperationStates.RESTING:
                        // Here < 2.5 means one or two neighbors, which gives a higher hunting
                        // chance (0.4) than three to five neighbors does (0.3).
                        if (this.InfectedCell.LocalCellularNeighborhood.Count < 2.5f)
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.4f;
                            this.RestingChance = 0.6f;
                        }
                        else
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.3f;
                            this.RestingChance = 0.7f;
                        }
                        break;
                }
            }
        }

        public void GetClosestHealthyCell()
        {
            // The target is reset first, so an empty search leaves it null instead of stale.
            this.ClosestHealthyCell = null;
            this.InfectedCell.GetClosestHealthyCells(1);

            if (this.InfectedCell.ClosestCellsList.Count != 0)
            {
                this.ClosestHealthyCell = this.InfectedCell.ClosestCellsList.ElementAt(0);
            }
        }

        public void GetClosestInfectedCell()
        {
            this.ClosestInfectedCell = null;
            // The candidates are taken in ClosestCellsList order. The first one with fewer than
            // MaxNeighbors neighbors is chosen. If the first has 5 and the second has 3, the
            // second is picked. If none qualifies, the target stays null.
            this.InfectedCell.GetClosestCells(CellTypes.TYPE_B_INFECTED_CELL, 7);

            foreach (Cell Cell1 in InfectedCell.ClosestCellsList)
            {
                if (Cell1.LocalCellularNeighborhood.Count < MaxNeighbors)
                {
                    // Closest infected cell with place to attach
                    this.ClosestInfectedCell = Cell1;
                    break;
                }
            }
        }

        /// <summary>
        /// Each target's raw offset is stored alongside a unit-length copy. A null target leaves
        /// its previous vectors in place.
        /// </summary>
        public void GetGeometry()
        {
            if (this.ClosestHealthyCell != null)
            {
                this.CellHealthyCellVector.X = this.ClosestHealthyCell.Position.X - this.InfectedCell.Position.X;
                this.CellHealthyCellVector.Y = this.ClosestHealthyCell.Position.Y - this.InfectedCell.Position.Y;

                this.NormalCellHealthyCellVector.X = this.ClosestHealthyCell.Position.X - this.InfectedCell.Position.X;
                this.NormalCellHealthyCellVector.Y = this.ClosestHealthyCell.Position.Y - this.InfectedCell.Position.Y;
                // An offset of exactly zero is turned into (1, 1), which normalizes to about
                // (0.707, 0.707) instead of a divide by zero.
                if (this.NormalCellHealthyCellVector.X == 0f && this.NormalCellHealthyCellVector.Y == 0f)
                {
                    this.NormalCellHealthyCellVector.X = 1f;
                    this.NormalCellHealthyCellVector.Y = 1f;
                }
                this.NormalCellHealthyCellVector.Normalize();
            }

            if (this.ClosestInfectedCell != null)
            {
                this.CellInfectedCellVector.X = this.ClosestInfectedCell.Position.X - this.InfectedCell.Position.X;
                this.CellInfectedCellVector.Y = this.ClosestInfectedCell.Position.Y - this.InfectedCell.Position.Y;

                this.NormalCellInfectedCellVector.X = this.ClosestInfectedCell.Position.X - this.InfectedCell.Position.X;
                this.NormalCellInfectedCellVector.Y = this.ClosestInfectedCell.Position.Y - this.InfectedCell.Position.Y;
                if (this.NormalCellInfectedCellVector.X == 0f && this.NormalCellInfectedCellVector.Y == 0f)
                {
                    this.NormalCellInfectedCellVector.X = 1f;
                    this.NormalCellInfectedCellVector.Y = 1f;
                }
                this.NormalCellInfectedCellVector.Normalize();
            }
        }

        public void GetLocalNeighborhood()
        {
            // The list is cleared first so that cells filtered in on earlier calls do not pile up.
            this.LocalNeighborhood.Clear();

            foreach (Cell Cell1 in InfectedCell.LocalCellularNeighborhood)
            {
                if (Cell1.CellType == CellTypes.TYPE_B_INFECTED_CELL)
                {
                    this.LocalNeighborhood.Add(Cell1);
                }
            }
        }
    }
}
