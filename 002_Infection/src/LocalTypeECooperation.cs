/*
 * Implements a per-cell cooperation process for infected cells that registers itself as the cell's
 * LocalCellularCooperation1. It keeps a state, four state chances, the closest healthy and
 * infected targets, and vectors to them. GetClosestHealthyCell and GetClosestInfectedCell fill the
 * targets from the cell's own nearest-cell queries, overwriting the cell's ClosestCellsList each
 * time. GetGeometry must follow them to refresh the vectors, and GetChances reads the healthy
 * vector while attacking, so geometry belongs before chances.
 */
using System.Linq;

namespace Infection
{
    //States for the cell, defines the actual action it is performing.
    public enum LocalTypeECooperationStates
    {
        /// <summary>
        /// RETRACTING is the first member, so a new cooperation starts in it. GetChances returns at
        /// once in that state, leaving every chance at its default 0 unless the neighbor count is 0
        /// or above MaxNeighbors.
        /// </summary>
        RETRACTING,
        ATTACKING,
        RESTING,
        HUNTING
    }

    //This is a representation of each local cell-cell cooperation, which are made
    //by groups of LocalCellularCooperation. The local cell-cell cooperation applies to a several
    //ways of processes, making cells create network connections between them.
    class LocalTypeECooperation : LocalCellularCooperation
    {
        //Local processing constants.
        public const int MinNeighbors = 0;
        /// <summary>
        /// A cell with more than 5 neighbors is forced to rest, and a cell with 5 or more is never
        /// picked as ClosestInfectedCell.
        /// </summary>
        public const int MaxNeighbors = 5;
        public const float AttackingRange = 250;
        /// <summary>
        /// In GetChances, an attacking cell beyond 580 shifts toward hunting, and beyond 1160 even
        /// more. For example, a distance of 700 gives attack 0.7, hunt 0.2 and rest 0.1.
        /// </summary>
        public const float HuntingRange = 580;
        public const float RetractingRange = 400;
        public const float MovingSpeed = 2;
        public const float SpeedLimit = 2;
        
        //The state of the cell.
        public LocalTypeECooperationStates LocalTypeECooperationState;
        //Movement chances.
        public float HuntingChance;
        public float AttackingChance;
        public float RetractingChance;
        public float RestingChance;
        public float ThinkingChance;
        //Closest healthy entities.
        public Cell ClosestHealthyCell;
        public Cell ClosestInfectedCell;
        public Microsoft.Xna.Framework.Vector2 CellInfectedCellVector;
        /// <summary>
        /// The raw vectors hold the offset from this cell to the target, so their length is the
        /// center distance; the Normal vectors hold the same direction at unit length.
        /// </summary>
        public Microsoft.Xna.Framework.Vector2 CellHealthyCellVector;
        public Microsoft.Xna.Framework.Vector2 NormalCellInfectedCellVector;
        public Microsoft.Xna.Framework.Vector2 NormalCellHealthyCellVector;
        //Other local neighborhood entities.
        public System.Collections.Generic.List<Cell> LocalNeighborhood;
        //Default properties to be set in constructor.
        public Cell InfectedCell;
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //Default constructor.
        public LocalTypeECooperation(int ProcessFamilyName, Cell InfectedCell)
            : base(ProcessFamilyName, InfectedCell)
        {
            // The cooperation registers itself on the cell, replacing any cooperation attached
            // there before.
            this.InfectedCell = InfectedCell;
            InfectedCell.LocalCellularCooperation1 = this;
            LocalCellularCooperationType = LocalCellularCooperationTypes.TYPE_E_LOCAL_COOPERATION;
            LocalNeighborhood = new System.Collections.Generic.List<Cell>();
        }

        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------

        //The destroy function of LocalCellularCooperation must be called so that the component stops the processing.
        public override void DestroyProcess()
        {
            // The back reference is cleared only if it still points here, so a cooperation that
            // has since replaced this one on the cell keeps its link.
            if (InfectedCell.LocalCellularCooperation1 == this)
            {
                InfectedCell.LocalCellularCooperation1 = null;
            }
            InfectedCell = null;
            ClosestHealthyCell = null;
            ClosestInfectedCell = null;
            // The list is cleared and dropped along with InfectedCell, so any helper called after
            // destruction throws a NullReferenceException.
            LocalNeighborhood.Clear();
            LocalNeighborhood = null;
            base.DestroyProcess();
        }

        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------

        //Helper functions.
        //Gets the chances of each state.
        public void GetChances()
        {
            // Neighbor count decides first: exactly 0 forces retracting and more than 5 forces
            // resting, whatever the state. Only counts 1 to 5 consult the state.
            if (InfectedCell.LocalCellularNeighborhood.Count == MinNeighbors)
            {
                RetractingChance = 1;
                AttackingChance = 0;
                HuntingChance = 0;
                RestingChance = 0;
            }
            else if (InfectedCell.LocalCellularNeighborhood.Count > MaxNeighbors)
            {
                RetractingChance = 0;
                AttackingChance = 0;
                HuntingChance = 0;
                RestingChance = 1;
            }
            else
            {
                switch (LocalTypeECooperationState)
                {
                    // An ongoing retraction keeps all chances as they were, which for a fresh
                    // cooperation means all 0.
                    case LocalTypeECooperationStates.RETRACTING:
                        {
                            //Already retracting.
                            return;
                        }
                    case LocalTypeECooperationStates.HUNTING:
                        {
                            //Hunting is mainly produced by separate cells.
                            if (InfectedCell.LocalCellularNeighborhood.Count > (2.5F))
                            {
                                RetractingChance = 0;
                                AttackingChance = 0;
                                HuntingChance = 0.6F;
                                RestingChance = 0.4F;
                            }
                            else
                            {
                                RetractingChance = 0;
                                AttackingChance = 0;
                                HuntingChance = 0.9F;
                                RestingChance = 0.1F;
                            }
                            break;
                        }
                    case LocalTypeECooperationStates.ATTACKING:
                        {
                            // Uses the healthy vector from the last GetGeometry call. Before any
                            // call it is (0,0), which lands in the final branch and gives
                            // attacking a chance of 1.
                            if (CellHealthyCellVector.Length() > (HuntingRange * 2))
                            {
                                RetractingChance = 0F;
                                AttackingChance = 0.1F;
                                HuntingChance = 0.6F;
                                RestingChance = 0.3F;
                            }
                            else if (CellHealthyCellVector.Length() > HuntingRange)
                            {
                                RetractingChance = 0F;
                                AttackingChance = 0.7F;
                                HuntingChance = 0.2F;
                                RestingChance = 0.1F;
                            }
                            else
                            {
                                RetractingChance = 0F;
                                AttackingChance = 1F;
                                HuntingChance = 0F;
                                RestingChance = 0F;
                            }
                            break;
                        }
                    case LocalTypeECooperationStates.RESTING:
                        {
                            // Fewer than 2.5 means 1 or 2 neighbors here, since 0 was handled
                            // above.
                            if (InfectedCell.LocalCellularNeighborhood.Count < (2.5F))
                            {
                                RetractingChance = 0;
                                AttackingChance = 0;
                                HuntingChance = 0.4F;
                                RestingChance = 0.6F;
                            }
                            else
                            {
                                RetractingChance = 0;
                                AttackingChance = 0;
                                HuntingChance = 0.3F;
                                RestingChance = 0.7F;
                            }
                            break;
                        }
                }
            }
        }
        //Gets the closest healthy cell.
        public void GetClosestHealthyCell()
        {
            // Reset first, so an empty query leaves null rather than a stale target. The query
            // skips infected cells, user-controlled T cells, hard structural cells and cells in
            // the local neighborhood, and it replaces the cell's ClosestCellsList.
            ClosestHealthyCell = null;
            InfectedCell.GetClosestHealthyCells(1);
            if (InfectedCell.ClosestCellsList.Count != 0)
            {
                ClosestHealthyCell = InfectedCell.ClosestCellsList.ElementAt<Cell>(0);
            }
        }
        //Gets the closest infected cell that still has room for neighbors.
        public void GetClosestInfectedCell()
        {
            ClosestInfectedCell = null;
            // Up to 7 of the nearest TYPE_E infected cells outside the local neighborhood are
            // listed by ascending distance, and the first with fewer than MaxNeighbors neighbors
            // wins. If all 7 are full, the result is null even when a farther cell has room.
            InfectedCell.GetClosestCells(CellTypes.TYPE_E_INFECTED_CELL, 7);
            foreach (Cell ListedCell in InfectedCell.ClosestCellsList)
            {
                if (ListedCell.LocalCellularNeighborhood.Count < MaxNeighbors)
                {
                    ClosestInfectedCell = ListedCell;
                    break;
                }
            }
        }
        //Gets the vectors to the closest cells.
        public void GetGeometry()
        {
            if (ClosestHealthyCell != null)
            {
                CellHealthyCellVector.X = NormalCellHealthyCellVector.X =
                    ClosestHealthyCell.Position.X - InfectedCell.Position.X;
                CellHealthyCellVector.Y = NormalCellHealthyCellVector.Y =
                    ClosestHealthyCell.Position.Y - InfectedCell.Position.Y;
                // A zero offset would make Normalize divide by a zero length, so the direction is
                // replaced with (1,1), which normalizes to about (0.707, 0.707). The raw vector
                // stays (0,0).
                if (NormalCellHealthyCellVector.X == 0 && NormalCellHealthyCellVector.Y == 0)
                {
                    NormalCellHealthyCellVector.X = 1;
                    NormalCellHealthyCellVector.Y = 1;
                }
                NormalCellHealthyCellVector.Normalize();
            }
            if (ClosestInfectedCell != null)
            {
                CellInfectedCellVector.X = NormalCellInfectedCellVector.X =
                    ClosestInfectedCell.Position.X - InfectedCell.Position.X;
                CellInfectedCellVector.Y = NormalCellInfectedCellVector.Y =
                    ClosestInfectedCell.Position.Y - InfectedCell.Position.Y;
                // Same zero-length guard, applied to the infected target.
                if (NormalCellInfectedCellVector.X == 0 && NormalCellInfectedCellVector.Y == 0)
                {
                    NormalCellInfectedCellVector.X = 1;
                    NormalCellInfectedCellVector.Y = 1;
                }
                NormalCellInfectedCellVector.Normalize();
            }
        }
        //Gets the local neighbors of the same type.
        public void GetLocalNeighborhood()
        {
            // Rebuilt on every call, keeping only TYPE_E infected neighbors in the order of the
            // cell's neighborhood.
            LocalNeighborhood.Clear();
            foreach (Cell ListedCell in InfectedCell.LocalCellularNeighborhood)
            {
                if (ListedCell.CellType == CellTypes.TYPE_E_INFECTED_CELL)
                {
                    LocalNeighborhood.Add(ListedCell);
                }
            }
        }
    }
}
