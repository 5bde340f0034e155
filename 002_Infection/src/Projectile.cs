/*
 * A dynamical circle with a position, radius and texture. It also has flags for being directed,
 * alive and dying on slow movement, and a projectile type that the collision code branches on. It
 * starts alive and drops its texture when destroyed.
 */
using DynamicalEnvironment;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infection {
    class Projectile : DynamicalCircle {
        public bool Directed;
        public bool Alive;
        public ProjectileTypes ProjectileType;
        public bool DieOnSlowMovement;
        public Texture2D ProjectileTexture;

        public Projectile(int EntityFamilyName, Vector2 Position, float Radius, Texture2D ProjectileTexture) : base(EntityFamilyName) {
            this.Position = Position;
            this.Radius = Radius;
            this.ProjectileTexture = ProjectileTexture;
            this.Alive = true;
        }

        public override void DestroyEntity() {
            ProjectileTexture = null;
            base.DestroyEntity();
        }
    }
}
