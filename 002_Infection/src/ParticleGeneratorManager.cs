/*
 * Spawns background environment particles at random through the universe's particle generator; the
 * other overrides only forward to the Manager base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using HiveMind1;

namespace Infection
{
    class ParticleGeneratorManager : Manager
    {
        public ParticleGeneratorManager() : base((int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER)
        {
        }
        public override void Reset()
        {
            base.Reset();
        }
        public override void Update()
        {
            // Each update spawns a particle with chance 0.06, and 40% of those rotate, giving
            // about 2.4% rotating and 3.6% static particles per update.
            if (CurrentUniverse.Randomness.NextDouble() < 0.06f)
            {
                if (CurrentUniverse.Randomness.NextDouble() < 0.4f)
                    ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingEnvironmentParticle();
                else
                    ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticEnvironmentParticle();
            }
            base.Update();
        }
        public override void Draw()
        {
            base.Draw();
        }
        public override void Destroy()
        {
            base.Destroy();
        }
    }
}
