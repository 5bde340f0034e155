/*
 * Holds the per-cell state of a type F infected cell's local cooperation: the current state, four
 * transition chances, the remembered closest healthy and infected cells, and raw and unit vectors
 * toward them. The constructor registers the object on its cell, and DestroyProcess removes it
 * only if it is still registered there. Compared with the type B logic, it needs at least two
 * neighbors before it stops retracting, allows up to six, has a longer AttackingRange and sets
 * chances in every state. GetGeometry fills CellHealthyCellVector, which the ATTACKING chances
 * read, so it should be called before GetChances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HiveMind1;
using Microsoft.Xna.Framework;

namespace Infection
{
    class LocalTypeFCooperation : LocalCellularCooperation
    {
        // Properties
        public const int MinNeighbors = 2;
        /// <summary>
        /// More than six neighbors gives certain resting. A partner must have fewer than six
        /// neighbors to be chosen.
        /// </summary>
        public const int MaxNeighbors = 6;

        /// <summary>
        /// This is the distance under which the cell is considered attack-ready.
        /// </summary>
        public const float AttackingRange = 330f;
        public const float HuntingRange = 500f;
        public const float RetractingRange = 400f;
        public const float MovingSpeed = 2f;
        public const float SpeedLimit = 2f;

        public LocalTypeFCooperationStates LocalTypeFCooperationState;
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
        /// This is a filtered copy of the neighborhood holding only type F infected cells.
        /// GetLocalNeighborhood rebuilds it.
        /// </summary>
        public List<Cell> LocalNeighborhood;

        public Cell InfectedCell;

        // Constructor
        public LocalTypeFCooperation(int ProcessFamilyName, Cell InfectedCell)
            : base(ProcessFamilyName, InfectedCell)
        {
            this.InfectedCell = InfectedCell;
            // Registration replaces any cooperation the cell already had. DestroyProcess checks
            // for this before clearing the slot.
            InfectedCell.LocalCellularCooperation1 = this;
            base.LocalCellularCooperationType = LocalCellularCooperationTypes.TYPE_F_LOCAL_COOPERATION;
            this.LocalNeighborhood = new List<Cell>();
        }

        // Methods
        public override void DestroyProcess()
        {
            // The slot is cleared only while it still points at this object, so a newer
            // cooperation stays attached.
            if (this.InfectedCell.LocalCellularCooperation1 == this)
            {
                this.InfectedCell.LocalCellularCooperation1 = null;
            }
            this.InfectedCell = null;
            this.ClosestHealthyCell = null;
            this.ClosestInfectedCell = null;
            this.LocalNeighborhood.Clear();
            this.LocalNeighborhood = null;
            base.DestroyProcess();
        }

        /// <summary>
        /// Below two neighbors the cell retracts for certain, above six it rests for certain, and
        /// from two to six the current state picks the row. Every row sums to 1. For example, a
        /// resting cell with three neighbors gets retract 0.2, hunt 0.6 and rest 0.2.
        /// </summary>
        public void GetChances()
        {
            if (this.InfectedCell.LocalCellularNeighborhood.Count < LocalTypeFCooperation.MinNeighbors)
            {
                this.RetractingChance = 1f;
                this.AttackingChance = 0f;
                this.HuntingChance = 0f;
                this.RestingChance = 0f;
            }
            else if (this.InfectedCell.LocalCellularNeighborhood.Count > LocalTypeFCooperation.MaxNeighbors)
            {
                this.RetractingChance = 0f;
                this.AttackingChance = 0f;
                this.HuntingChance = 0f;
                this.RestingChance = 1f;
            }
            else
            {
                switch (this.LocalTypeFCooperationState)
                {
                    case LocalTypeFCooperationStates.RETRACTING:
                        // For an integer count, < 4.0 means two or three neighbors, which favours
                        // hunting at 0.7. Four to six neighbors favours resting at 0.7.
                        if (this.InfectedCell.LocalCellularNeighborhood.Count < 4.0f)
                        {
                            this.RetractingChance = 0.1f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.7f;
                            this.RestingChance = 0.2f;
                        }
                        else
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.3f;
                            this.RestingChance = 0.7f;
                        }
                    break;
                    case LocalTypeFCooperationStates.HUNTING:
                        // Here > 4.0 means five or six neighbors, which lowers hunting from 0.9 to
                        // 0.6.
                        if (this.InfectedCell.LocalCellularNeighborhood.Count > 4.0f)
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
                    case LocalTypeFCooperationStates.ATTACKING:
                        // Far away, retract and hunt
                        if (this.CellHealthyCellVector.Length() > 1000)
                        {
                            this.RetractingChance = 0f;
                            this.AttackingChance = 0.1f;
                            this.HuntingChance = 0.6f;
                            this.RestingChance = 0.3f;
                        }
                        // Far away, attack and hunt
                        else if (this.CellHealthyCellVector.Length() > LocalTypeFCooperation.HuntingRange)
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
                    case LocalTypeFCooperationStates.RESTING:
                        // A sparse resting cell (two or three neighbors) mostly goes hunting. A
                        // crowded one mostly keeps resting.
                        if (this.InfectedCell.LocalCellularNeighborhood.Count < 4.0f)
                        {
                            this.RetractingChance = 0.2f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.6f;
                            this.RestingChance = 0.2f;
                        }
                        else
                        {
                            this.RetractingChance = 0.1f;
                            this.AttackingChance = 0f;
                            this.HuntingChance = 0.2f;
                            this.RestingChance = 0.7f;
                        }
                    break;
                }
            }
        }

        public void GetClosestHealthyCell()
        {
            // The target is cleared before the search, so finding nothing yields null.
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
            // The first cell in ClosestCellsList order with fewer than MaxNeighbors (6) neighbors
            // becomes the partner. If none qualifies, the partner stays null.
            this.InfectedCell.GetClosestCells(CellTypes.TYPE_F_INFECTED_CELL, 7);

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
        /// Stores raw and unit offsets to each non-null target. A null target keeps its earlier
        /// vectors.
        /// </summary>
        public void GetGeometry()
        {
            if (this.ClosestHealthyCell != null)
            {
                this.CellHealthyCellVector.X = this.ClosestHealthyCell.Position.X - this.InfectedCell.Position.X;
                this.CellHealthyCellVector.Y = this.ClosestHealthyCell.Position.Y - this.InfectedCell.Position.Y;

                this.NormalCellHealthyCellVector.X = this.ClosestHealthyCell.Position.X - this.InfectedCell.Position.X;
                this.NormalCellHealthyCellVector.Y = this.ClosestHealthyCell.Position.Y - this.InfectedCell.Position.Y;
                // A zero offset becomes (1, 1) before normalizing, which avoids a divide by zero
                // and gives about (0.707, 0.707).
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
            // The list is emptied first and then refilled with only the type F infected neighbors.
            this.LocalNeighborhood.Clear();

            foreach (Cell Cell1 in InfectedCell.LocalCellularNeighborhood)
            {
                if (Cell1.CellType == CellTypes.TYPE_F_INFECTED_CELL)
                {
                    this.LocalNeighborhood.Add(Cell1);
                }
            }
        }

    }
}
