/*
 * A process bound to a single Particle that carries vanish and decay settings: flags, times, speed
 * and a minimum radius. No code here reads these settings. The constructor links particle and
 * process both ways, and DestroyProcess unlinks both.
 */
using DynamicalEnvironment;
using HiveMind1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Infection
{
    /// <summary>
    /// ParticleBehavior allows a particle to decay or vanish
    /// over a specified period of time.
    /// </summary>
    class ParticleBehavior : Process
    {
        public bool Vanish;
        public bool Decay;
        public float VanishTime;
        public float Vanishment;
        public float DecaySpeed;
        public float MinDecayRadius;

        public Particle Particle1;

        public ParticleBehavior(int ProcessFamilyName,
            Particle Particle1)
            : base(ProcessFamilyName)
        {
            this.Particle1 = Particle1;
            // Registers this behavior on the particle so code holding the particle can reach it.
            Particle1.ParticleBehavior1 = this;
        }

        /// <summary>
        /// Uses Particle1 without a null check. A second call after Particle1 has been cleared
        /// would throw NullReferenceException.
        /// </summary>
        public override void DestroyProcess()
        {
            Particle1.ParticleBehavior1 = null;
            Particle1 = null;
            base.DestroyProcess();
        }
    }
}
