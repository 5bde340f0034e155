/*
 * Keeps confined and accumulator healthy cells inside a square box around their behavior's core
 * point. It does this by turning a cell's velocity back toward the core whenever the cell crosses
 * an edge. Each call walks the active cell family once and only changes the signs of speeds, never
 * positions, so a cell can sit just outside the box until its own motion carries it back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HiveMind1;

namespace Infection
{
    class CellConfinementCollisions : UnaryCollisionModel
    {
        /// <summary>
        /// Reference to the cell currently being examined, reused on each pass of the loop.
        /// </summary>
        Cell Cell1;

        /// <summary>
        /// Works on the cell family.
        /// </summary>
        public CellConfinementCollisions()
            : base((int)Cellular_Universe_Entities.CELLS)
        {
        }

        public override void ManageCollisions()
        {
            if (EntityFamily1Reference.ActiveEntitiesCount == 0)
            {
            }
            else
            {
                for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++)
                {
                    Cell1 = (Cell)EntityFamily1Reference.ActiveEntitiesList[i];

                    // Only these two types are checked, and the cast below relies on their
                    // behavior being a ConfinedCellBehavior.
                    if (Cell1.CellType == CellTypes.CONFINED_HEALTHY_CELL || Cell1.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                    {
                        ConfinedCellBehavior ConfinedCellBehavior1 = (ConfinedCellBehavior)Cell1.CellularBehavior1;

                        // The box spans Core plus or minus Confinement on each axis. Math.Abs sets
                        // the direction instead of flipping the sign, so a cell already heading
                        // back in is not pushed out again. With Core.X 100, Confinement 20, X 125
                        // and Speed.X -3, the speed stays -3.
                        if (Cell1.Position.X > ConfinedCellBehavior1.Core.X + ConfinedCellBehavior1.Confinement)
                        {
                            Cell1.Speed.X = -1f * Math.Abs(Cell1.Speed.X);
                        }
                        else if (Cell1.Position.X < ConfinedCellBehavior1.Core.X - ConfinedCellBehavior1.Confinement)
                        {
                            Cell1.Speed.X = Math.Abs(Cell1.Speed.X);
                        }

                        // The Y axis is handled on its own, so a cell past a corner is turned on
                        // both axes in the same pass.
                        if (Cell1.Position.Y > ConfinedCellBehavior1.Core.Y + ConfinedCellBehavior1.Confinement)
                        {
                            Cell1.Speed.Y = -1f * Math.Abs(Cell1.Speed.Y);
                        }
                        else if (Cell1.Position.Y < ConfinedCellBehavior1.Core.Y - ConfinedCellBehavior1.Confinement)
                        {
                            Cell1.Speed.Y = Math.Abs(Cell1.Speed.Y);
                        }

                        
                     }
                }
            }
        }
    }
}
