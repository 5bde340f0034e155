/*
 * A DynamicalCircle that adds a texture, an infection flag, an intensity and a back link to its
 * ParticleBehavior. The constructor sets position, radius and texture. DestroyEntity drops the
 * references before the base teardown.
 */
using DynamicalEnvironment;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infection
{
    /// <summary>
    /// A cell particle.
    /// </summary>
    class Particle : DynamicalCircle
    {
        public Texture2D ParticleTexture;
        public bool Infected;
        public float Intensity;
        /// <summary>
        /// Set by the ParticleBehavior constructor and cleared by its DestroyProcess.
        /// </summary>
        public ParticleBehavior ParticleBehavior1;

        public Particle(int EntityFamilyName,
            Vector2 Position,
            float Radius,
            Texture2D ParticleTexture)
            : base(EntityFamilyName)
        {
            this.Position = Position;
            this.Radius = Radius;
            this.ParticleTexture = ParticleTexture;
        }

        /// <summary>
        /// The references are cleared before base.DestroyEntity so the entity holds no texture or
        /// behavior once destroyed.
        /// </summary>
        public override void DestroyEntity()
        {
            ParticleBehavior1 = null;
            ParticleTexture = null;
            base.DestroyEntity();
        }
    }
}
