using System;
using Microsoft.Xna.Framework;
namespace Infection
{
    using HiveMind1;
    // Class ParticleBehaviors - MetaConstructions
    // Version 2.2: Redesigned member and method names to fit new guidelines;  - 08/06/09.
    // Version 2.0: Add UpdateProcess method update ParticleBehavior when external state, e.g. color or alpha, affects it;  - 3/27/09.
    // Version 1.0: First Version (Assignments 3-4);  - 3/8/09.
    internal class ParticleBehaviors : ProcessFamily
    {
        /// <summary>
        /// Working references reused across calls to avoid per-update allocation; they are only
        /// valid within one UpdateProcess call.
        /// </summary>
        ParticleBehavior ParticleBehavior1;
        Particle Particle1;
        public ParticleBehaviors( int ProcessFamilyName, int ProcessFamilySize) : base(ProcessFamilyName, ProcessFamilySize)
        {
        }

        /// <summary>
        /// Properties[0] must be the Particle this behavior drives; any other type throws an
        /// InvalidCastException.
        /// </summary>
        protected override Process CreateProcess(params object[] Properties)
        {
            return new ParticleBehavior(ProcessFamilyName, (Particle)Properties[0]);
        }

        // UpdateProcess can be used to update a particle behavior when external state, e.g. radius, affects it. 
        protected override void UpdateProcess(Process CurrentProcess)
        {
            ParticleBehavior1 = (ParticleBehavior)CurrentProcess;
            Particle1 = ParticleBehavior1.Particle1;
             // Decay and vanish are exclusive: decay shrinks the radius each update, and only
             // non-decaying particles reach the base update.
             if(ParticleBehavior1.Decay)
             {
                 if (Particle1.Radius < ParticleBehavior1.MinDecayRadius)
                 {
                     // The behavior, both dynamics and the particle itself all die together, so no
                     // process keeps running on a dead particle.
                     Particle1.ParticleBehavior1.Die();
                     Particle1.AccelerationDynamic1.Die();
                     Particle1.LinearMovement1.Die();
                     Particle1.Die();
                 }
                 else
                 {
                     // Radius may drop below MinDecayRadius by up to DecaySpeed for one update
                     // before the particle dies on the next one.
                     Particle1.Radius -= ParticleBehavior1.DecaySpeed;
                 }
             }
             else
             {
                 if (ParticleBehavior1.Vanish) // not decay, vanish
                 {
                     // Vanishment counts updates; the particle lives VanishTime + 1 updates after
                     // the count starts at zero.
                     if (ParticleBehavior1.Vanishment > ParticleBehavior1.VanishTime)
                     {
                         Particle1.ParticleBehavior1.Die();
                         Particle1.AccelerationDynamic1.Die();
                         Particle1.LinearMovement1.Die();
                         Particle1.Die();
                         // Return avoids the base update on a particle that has just died.
                         return;
                     }
                     ParticleBehavior1.Vanishment++;
                     // The gaussian intensity peaks at 240 at VanishTime/2 and falls to 240·e⁻¹ ≈
                     // 88 at both ends; with VanishTime 100, Vanishment 50 gives 240 and 100 gives
                     // about 88.
                     Particle1.Intensity = (float)(240.0 * Math.Exp(-((ParticleBehavior1.Vanishment - (ParticleBehavior1.VanishTime / 2.0f)) * (ParticleBehavior1.Vanishment - (ParticleBehavior1.VanishTime / 2.0f)) / (0.25f * ParticleBehavior1.VanishTime * ParticleBehavior1.VanishTime))));
                 }
                base.UpdateProcess(CurrentProcess);
             }
        }
    }
}
