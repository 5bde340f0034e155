/*
 * Keeps the cooperation state of one type A infected cell and links itself to that cell.
 * GetClosestHealthyCell and GetClosestInfectedCell pick targets. GetGeometry turns those targets
 * into offset and unit vectors. GetChances sets four probabilities from the neighbour count and
 * the current state. GetChances reads CellHealthyCellVector in the ATTACKING state, so GetGeometry
 * must run after the target lookups to give it a fresh distance.
 */
namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    class LocalTypeACooperation : LocalCellularCooperation {
        
        
        // CONSTANTS
        public const int MinNeighbors = 2;
        /// <summary>
        /// This limit is used twice: above it, GetChances forces resting, and
        /// GetClosestInfectedCell skips any infected cell whose neighbourhood has reached it.
        /// </summary>
        public const int MaxNeighbors = 5;
        public const float AttackingRange = 230;
        /// <summary>
        /// In the ATTACKING state, GetChances uses this value and twice this value (500 and 1000)
        /// as distance thresholds.
        /// </summary>
        public const float HuntingRange = 500;
        public const float RetractingRange = 400;
        public const float MovingSpeed = 2;
        public const float SpeedLimit = 2;
        


        // LOCAL TYPE A COOPERATION STATE
        public LocalTypeACooperationStates LocalTypeACooperationState;



        // PROBABILITIES
        public float HuntingChance;
        /// <summary>
        /// GetChances always sets these four values together. In every branch they sum to 1.
        /// </summary>
        public float AttackingChance;
        public float RetractingChance;
        public float RestingChance;
        public float ThinkingChance;

        // CELLULAR INFORMATION
        public Cell ClosestHealthyCell;
        public Cell ClosestInfectedCell;
        /// <summary>
        /// These vectors are raw offsets from InfectedCell to each target, with the Normal versions
        /// holding the matching unit vectors. When a target is null they keep their previous
        /// values.
        /// </summary>
        public Vector2 CellInfectedCellVector;
        public Vector2 CellHealthyCellVector;
        public Vector2 NormalCellInfectedCellVector;
        public Vector2 NormalCellHealthyCellVector;

        // LOCAL NEIGHBORHOOD
        public List<Cell> LocalNeighborhood;

        // INFECTED CELL
        public Cell InfectedCell;



        // CONSTRUCTOR METHOD
        public LocalTypeACooperation(int ProcessFamilyName, Cell InfectedCell)
            : base(ProcessFamilyName, InfectedCell) {
            this.InfectedCell = InfectedCell;
            // The cooperation registers itself on the cell. DestroyProcess later clears that link
            // only if the cell still points to this instance.
            InfectedCell.LocalCellularCooperation1 = this;
            this.LocalCellularCooperationType = LocalCellularCooperationTypes.TYPE_A_LOCAL_COOPERATION;
            LocalNeighborhood = new List<Cell>();
        }


        // DESTROY METHOD
        public override void DestroyProcess() {
            // The identity check keeps this call from unlinking a newer cooperation that has since
            // been attached to the same cell.
            if (InfectedCell.LocalCellularCooperation1 == this) {
                InfectedCell.LocalCellularCooperation1 = null;
            }
            InfectedCell = null;
            ClosestHealthyCell = null;
            ClosestInfectedCell = null;
            // The list is cleared and then nulled, so no method of this object may be called after
            // DestroyProcess.
            LocalNeighborhood.Clear();
            LocalNeighborhood = null;
            base.DestroyProcess();
        }


        // GET PROBABILITIES METHOD
        public void GetChances() {
            // The total neighbour count, of every type, decides first. Fewer than 2 means a
            // certain retract, and more than 5 means a certain rest. Only counts from 2 to 5 reach
            // the state-based table.
            if (InfectedCell.LocalCellularNeighborhood.Count < MinNeighbors) {
                RetractingChance = 1;
                AttackingChance = 0;
                HuntingChance = 0;
                RestingChance = 0;
            } else if (InfectedCell.LocalCellularNeighborhood.Count > MaxNeighbors) {
                RetractingChance = 0;
                AttackingChance = 0;
                HuntingChance = 0;
                RestingChance = 1;
            } else {
                // A state outside the four cases below leaves the chances from the previous call
                // unchanged.
                switch (LocalTypeACooperationState) {
                    case LocalTypeACooperationStates.RETRACTING:
                        // Count is an int compared with 3.5, so inside this branch "< 3.5" means 2
                        // or 3 neighbours and the else branch means 4 or 5.
                        if (InfectedCell.LocalCellularNeighborhood.Count < 3.5f) {
                            RetractingChance = 0.1f;
                            AttackingChance = 0;
                            HuntingChance = 0.7f;
                            RestingChance = 0.2f;
                        } else {
                            RetractingChance = 0;
                            AttackingChance = 0;
                            HuntingChance = 0.3f;
                            RestingChance = 0.7f;
                        }
                        break;
                    case LocalTypeACooperationStates.HUNTING:
                        // Here "> 3.5" means 4 or 5 neighbours. For example, 5 neighbours while
                        // hunting gives hunting 0.6 and resting 0.4.
                        if (InfectedCell.LocalCellularNeighborhood.Count > 3.5f) {
                            RetractingChance = 0;
                            AttackingChance = 0;
                            HuntingChance = 0.6f;
                            RestingChance = 0.4f;
                        } else {
                            RetractingChance = 0;
                            AttackingChance = 0;
                            HuntingChance = 0.9f;
                            RestingChance = 0.1f;
                        }
                        break;
                    case LocalTypeACooperationStates.ATTACKING:
                        // This uses the offset stored by the last GetGeometry. Beyond 1000 the
                        // cell mostly hunts, and between 500 and 1000 it mostly attacks. At 500 or
                        // less it always attacks. For example, a distance of 700 gives attacking
                        // 0.7, hunting 0.2 and resting 0.1.
                        if (CellHealthyCellVector.Length() > LocalTypeACooperation.HuntingRange * 2) {
                            RetractingChance = 0;
                            AttackingChance = 0.1f;
                            HuntingChance = 0.6f;
                            RestingChance = 0.3f;
                        } else if (CellHealthyCellVector.Length() > LocalTypeACooperation.HuntingRange) {
                            RetractingChance = 0;
                            AttackingChance = 0.7f;
                            HuntingChance = 0.2f;
                            RestingChance = 0.1f;
                        } else {
                            RetractingChance = 0;
                            AttackingChance = 1;
                            HuntingChance = 0;
                            RestingChance = 0;
                        }
                        break;
                    case LocalTypeACooperationStates.RESTING:
                        if (InfectedCell.LocalCellularNeighborhood.Count < 3.5f) {
                            RetractingChance = 0.2f;
                            AttackingChance = 0;
                            HuntingChance = 0.6f;
                            RestingChance = 0.2f;
                        } else {
                            RetractingChance = 0.1f;
                            AttackingChance = 0;
                            HuntingChance = 0.2f;
                            RestingChance = 0.7f;
                        }
                        break;
                }
            }
        }


        // GET CLOSEST HEALTHY CELLS METHOD
        public void GetClosestHealthyCell() {
            // The target is reset first, so an empty search leaves null rather than the old
            // target.
            ClosestHealthyCell = null;
            InfectedCell.GetClosestHealthyCells(1);
            // ClosestCellsList lives on the cell and is refilled by each search, so it is read
            // right after the call.
            if (InfectedCell.ClosestCellsList.Count != 0) ClosestHealthyCell = InfectedCell.ClosestCellsList.ElementAt(0);
        }


        // GET CLOSEST INFECTED CELLS METHOD
        public void GetClosestInfectedCell() {
            ClosestInfectedCell = null;
            // The search requests up to seven type A infected cells. The first one in list order
            // whose neighbourhood is below MaxNeighbors is taken. If none qualifies, the target
            // stays null.
            InfectedCell.GetClosestCells(CellTypes.TYPE_A_INFECTED_CELL, 7);
            foreach (Cell NextCell in InfectedCell.ClosestCellsList) {
                if (NextCell.LocalCellularNeighborhood.Count < LocalTypeACooperation.MaxNeighbors) {
                    ClosestInfectedCell = NextCell;
                    break;
                }
            }
        }


        // GET DISTANCES AND GEOMETRIC FUNCTIONS OF MOVEMENT METHOD
        public void GetGeometry() {
            if (ClosestHealthyCell != null) {
                CellHealthyCellVector.X = ClosestHealthyCell.Position.X - InfectedCell.Position.X;
                CellHealthyCellVector.Y = ClosestHealthyCell.Position.Y - InfectedCell.Position.Y;
                NormalCellHealthyCellVector.X = CellHealthyCellVector.X;
                NormalCellHealthyCellVector.Y = CellHealthyCellVector.Y;
                // A zero offset is replaced by (1,1) before normalizing. Normalizing a zero
                // Vector2 gives NaN components, and this swap gives a diagonal unit vector
                // instead.
                if (NormalCellHealthyCellVector.X == 0 && NormalCellHealthyCellVector.Y == 0) {
                    NormalCellHealthyCellVector.X = 1;
                    NormalCellHealthyCellVector.Y = 1;
                }
                NormalCellHealthyCellVector.Normalize();
            }
            if (ClosestInfectedCell != null) {
                CellInfectedCellVector.X = ClosestInfectedCell.Position.X - InfectedCell.Position.X;
                CellInfectedCellVector.Y = ClosestInfectedCell.Position.Y - InfectedCell.Position.Y;
                NormalCellInfectedCellVector.X = CellInfectedCellVector.X;
                NormalCellInfectedCellVector.Y = CellInfectedCellVector.Y;
                if (NormalCellInfectedCellVector.X == 0 && NormalCellInfectedCellVector.Y == 0) {
                    NormalCellInfectedCellVector.X = 1;
                    NormalCellInfectedCellVector.Y = 1;
                }
                NormalCellInfectedCellVector.Normalize();
            }
        }


        // GET LOCAL NEIGHBORHOOD METHOD
        public void GetLocalNeighborhood() {
            // The list is rebuilt from scratch on each call and keeps only type A infected
            // neighbours. So its count can be lower than the total count that GetChances uses.
            LocalNeighborhood.Clear();
            foreach (Cell NextNeighbor in InfectedCell.LocalCellularNeighborhood) {
                if (NextNeighbor.CellType == CellTypes.TYPE_A_INFECTED_CELL) LocalNeighborhood.Add(NextNeighbor);
            }
        }
    }
}
