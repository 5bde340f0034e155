/*
 * Sets the per-frame drawing of each projectile. Directed projectiles are drawn rotated by
 * RotationAngle about the texture's centre, and others as an unrotated white-tinted rectangle.
 * Both fill a square of side 2 * Radius at Position.
 */
using Microsoft.Xna.Framework;
using HiveMind1;

namespace Infection
{
    class ProjectileDrawings : EntityDrawingModel
    {
        private Projectile Projectile1;     
        private Vector2 Origin;

        public ProjectileDrawings()
            : base((int)Cellular_Universe_Entities.PROJECTILES, DrawingTypes.FIXED_RECTANGLE)
        {
        }

        protected override void GetDrawingProperties(Entity CurrentEntity)
        {
            Projectile1 = (Projectile)CurrentEntity;         
            if (Projectile1.Directed)
            {
                // DrawingType is set on every call because one model draws every projectile, and
                // the previous projectile may have been of the other kind.
                DrawingType = DrawingTypes.ROTATED_RECTANGLE;
                // The origin is the texture's centre in texture pixels, e.g. a 32 by 16 texture
                // gives (16, 8).
                Origin.X = Projectile1.ProjectileTexture.Width / 2f;
                Origin.Y = Projectile1.ProjectileTexture.Height / 2f;
                SetDrawingProperties(Projectile1.ProjectileTexture,
                    Projectile1.Position, 2 * Projectile1.Radius,
                    2 * Projectile1.Radius, Origin, Projectile1.RotationAngle);
            }
            else
            {
                DrawingType = DrawingTypes.FIXED_RECTANGLE;
                SetDrawingProperties(Projectile1.ProjectileTexture,
                        Projectile1.Position, 2 * Projectile1.Radius,
                        2 * Projectile1.Radius, Color.White);
            }
        }
    }
}
