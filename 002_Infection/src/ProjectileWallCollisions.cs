using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using HiveMind1;
namespace Infection
{
    /// <summary>
    /// This class implements the unary collision model for projectiles: any projectile that touches the boards or moves too slowly is killed.
    /// </summary>
    internal class ProjectileWallCollisions : UnaryCollisionModel
    {
        Projectile Projectile1;
        /// <summary>
        /// ProjectileWallCollisions: constructor that simply does all the basic initializations.
        /// </summary>
        public ProjectileWallCollisions() : base((int)Cellular_Universe_Entities.PROJECTILES)
        {
        }
        /// <summary>
        /// ManageCollisions: it controls the behavior of collisions for the Projectile family... It kills projectiles that slow down or reach the walls.
        /// </summary>
        public override void ManageCollisions()
        {
            // Nothing to test when there are no active projectiles.
            if (EntityFamily1Reference.ActiveEntitiesCount == 0)
            {
                return;
            }
            for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++)
            {
                Projectile1 = (Projectile)EntityFamily1Reference.ActiveEntitiesList[i];
                // Projectiles that are already dead are skipped so they are not killed twice.
                if (!Projectile1.Alive)
                {
                    continue;
                }
                // A projectile is slow when both speed components are under 0.9 in size, whichever
                // way it moves.
                if (Projectile1.DieOnSlowMovement && (Math.Abs(Projectile1.Speed.X)<0.9f)&&(Math.Abs(Projectile1.Speed.Y)<0.9f))
                {
                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                }

                else if ((Projectile1.Position.X > ((CellularUniverse)CurrentUniverse).GameSpace.X / 2f - Projectile1.Radius))
                {
                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                }
                else if ((Projectile1.Position.X < -((CellularUniverse)CurrentUniverse).GameSpace.X / 2f+ Projectile1.Radius))
                {
                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                }
                else if ((Projectile1.Position.Y > ((CellularUniverse)CurrentUniverse).GameSpace.Y / 2f- Projectile1.Radius))
                {
                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                }
                else if ((Projectile1.Position.Y < -((CellularUniverse)CurrentUniverse).GameSpace.Y / 2f+ Projectile1.Radius))
                {
                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                }
                else
                {
                    //CurrentEntity is still alive and it has not collided with any wall
                }
            }
        }
    }
}
