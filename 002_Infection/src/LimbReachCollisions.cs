/*
 * Keeps each active limb near the cell referenced by its Cell1 by bouncing it off a square around
 * that cell. For every active limb, the behavior state picks a reach: SearchingReach or
 * ReachingReach. On each axis where the limb is beyond the cell's position plus or minus that
 * reach, the speed on that axis is pointed back toward the cell. Limbs in any other behavior state
 * are left alone.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HiveMind1;

namespace Infection
{
    internal class LimbReachCollisions : UnaryCollisionModel
    {
        /// <summary>
        /// Working references reused by every pass of the loop; after a call they still hold the
        /// last limb and cell handled.
        /// </summary>
        private Limb Limb1;
        private Cell Cell1;

        /// <summary>
        /// Works on the limb family.
        /// </summary>
        public LimbReachCollisions() :
            base((int)Cellular_Universe_Entities.LIMBS)
        {
        }

        public override void ManageCollisions()
        {
            if (EntityFamily1Reference.ActiveEntitiesCount == 0)
                return;

            for(int a=0;a<EntityFamily1Reference.ActiveEntitiesCount;a++)
            {
                Limb1=(Limb)EntityFamily1Reference.ActiveEntitiesList[a];
                

                Cell1 = Limb1.Cell1;

                // Math.Abs sets the direction rather than toggling it, so a limb still outside on
                // the next call keeps heading back. With cell X 100, reach 40 and limb X 145, a
                // speed of 2 or −2 both become −2.
                if (Limb1.LimbBehavior1.LimbBehaviorState == LimbBehaviorStates.SEARCHING)
                {
                    if (Limb1.Position.X > Cell1.Position.X + Limb1.SearchingReach)
                    {
                        Limb1.Speed.X = -1f * (Math.Abs(Limb1.Speed.X));
                    }
                    else if (Limb1.Position.X < Cell1.Position.X - Limb1.SearchingReach)
                    {
                        Limb1.Speed.X = (Math.Abs(Limb1.Speed.X));
                    }

                    
                    if (Limb1.Position.Y > Cell1.Position.Y + Limb1.SearchingReach)
                    {
                        Limb1.Speed.Y = -1f * (Math.Abs(Limb1.Speed.Y));
                    }
                    else if (Limb1.Position.Y < Cell1.Position.Y - Limb1.SearchingReach)
                    {
                        Limb1.Speed.Y = (Math.Abs(Limb1.Speed.Y));
                    }
                }
                else if (Limb1.LimbBehavior1.LimbBehaviorState == LimbBehaviorStates.REACHING)
                {
                    if (Limb1.Position.X > Cell1.Position.X + Limb1.ReachingReach)
                    {
                        Limb1.Speed.X = -1f * (Math.Abs(Limb1.Speed.X));
                    }
                    else if (Limb1.Position.X < Cell1.Position.X - Limb1.ReachingReach)
                    {
                        Limb1.Speed.X = (Math.Abs(Limb1.Speed.X));
                    }

                    if (Limb1.Position.Y > Cell1.Position.Y + Limb1.ReachingReach)
                    {
                        Limb1.Speed.Y = -1f * (Math.Abs(Limb1.Speed.Y));
                    }
                    else if (Limb1.Position.Y < Cell1.Position.Y - Limb1.ReachingReach)
                    {
                        Limb1.Speed.Y = (Math.Abs(Limb1.Speed.Y));
                    }
                }
            }
        }
    }
}
