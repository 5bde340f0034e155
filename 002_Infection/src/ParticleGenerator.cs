/*
 * Spawns particles for the cellular universe. Each particle is a Particle entity plus
 * acceleration-dynamics, linear-movement and particle-behavior processes, created through
 * CellularUniverse1's entity and process spaces. Organic pieces burst from a point with random
 * directions and a radius jittered around the one given, and they decay. Environment particles
 * appear at random spots in the drawing area, drift slowly and vanish. GetTextures must be called
 * before any generation, because GetParticleTexture reads only the cached fields. The Speed,
 * SpeedScalar and Position fields are scratch space shared by every method, so generation calls
 * must not interleave.
 */
namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    class ParticleGenerator {


        // HIVEMIND CELLULAR UNIVERSE
        public CellularUniverse CellularUniverse1;



        // SPEED VECTOR AND SCALAR
        Vector2 Speed;
        /// <summary>
        /// These scratch values are reused for each particle. The organic loops and the environment
        /// methods overwrite them before use.
        /// </summary>
        float SpeedScalar;



        // PARTICLE TEXTURES
        public Texture2D ParticleTexture1;
        public Texture2D ParticleTexture2;
        public Texture2D ParticleTexture3;
        public Texture2D ParticleTexture4;
        public Texture2D ParticleTexture5;
        public Texture2D ParticleTexture6;
        public Texture2D ParticleTexture7;



        // GENERATION VECTORS
        Vector2 Position = Vector2.Zero;



        // CONSTRUCTOR METHOD
        public ParticleGenerator(CellularUniverse CellularUniverse1) {
            this.CellularUniverse1 = CellularUniverse1;
        }



        // GET TEXTURES METHOD
        public void GetTextures() {
            // This copies the universe's texture references once. Textures replaced on the
            // universe later are not seen until this runs again.
            ParticleTexture1 = CellularUniverse1.ParticleTexture1;
            ParticleTexture2 = CellularUniverse1.ParticleTexture2;
            ParticleTexture3 = CellularUniverse1.ParticleTexture3;
            ParticleTexture4 = CellularUniverse1.ParticleTexture4;
            ParticleTexture5 = CellularUniverse1.ParticleTexture5;
            ParticleTexture6 = CellularUniverse1.ParticleTexture6;
            ParticleTexture7 = CellularUniverse1.ParticleTexture7;
        }



        // GET TEXTURE METHOD
        public Texture2D GetParticleTexture(ParticleTypes ParticleType) {
            Texture2D ParticleTexture = null;
            int RandomIndex;

            switch (ParticleType) {
                case ParticleTypes.STATIC_ENVIRONMENT_PARTICLE:
                    // Next(3) yields 0, 1 or 2, so textures 1, 4 and 5 are each picked about a
                    // third of the time.
                    RandomIndex = CellularUniverse1.Randomness.Next(3);
                    if (RandomIndex == 0) ParticleTexture = ParticleTexture1;
                    else if (RandomIndex == 1) ParticleTexture = ParticleTexture4;
                    else ParticleTexture = ParticleTexture5;
                    break;
                case ParticleTypes.ROTATING_ENVIRONMENT_PARTICLE:
                    // Next(2) yields 0 or 1, which splits evenly between textures 2 and 3.
                    RandomIndex = CellularUniverse1.Randomness.Next(2);
                    if (RandomIndex == 0) ParticleTexture = ParticleTexture2;
                    else ParticleTexture = ParticleTexture3;
                    break;
                case ParticleTypes.STATIC_ORGANIC_PIECE_PARTICLE:
                    ParticleTexture = ParticleTexture7;
                    break;
                case ParticleTypes.ROTATING_ORGANIC_PIECE_PARTICLE:
                    ParticleTexture = ParticleTexture6;
                    break;
            }
            // A particle type not handled above returns null.
            return ParticleTexture;
        }



        // RANDOM DIRECTION METHOD
        public void RandomDirection() {
            // Each component is uniform in [-200, 200) and the result is normalized, so only the
            // direction survives, with length 1. Sampling a square and then normalizing makes
            // diagonal directions slightly more likely than axis directions.
            Speed.X = -200 + 400 * (float)CellularUniverse1.Randomness.NextDouble();
            Speed.Y = -200 + 400 * (float)CellularUniverse1.Randomness.NextDouble();
            if (Speed.X == 0 && Speed.Y == 0) {
                Speed.X = 1;
                Speed.Y = 1;
            }
            Speed.Normalize();
        }



        // ORGANIC PIECE PARTICLES CREATION METHODS



        // GENERATE SHOCK WAVE PARTICLE METHOD
        public void GenerateShockWaveParticle() {
            
        }



        // GENERATE STATIC ORGANIC PARTICLE METHOD
        public void GenerateStaticOrganicParticle(Vector2 ParticlePosition, Vector2 ParticleSpeed, float Radius, bool Infected) {
            Particle ParticleReference;
            ParticleBehavior ParticleBehaviorReference;

            // The radius is scaled into [0.75R, 1.25R). For example, R = 20 gives 15 up to 25.
            Radius = Radius + (-Radius / 4) + (Radius / 2) * (float)CellularUniverse1.Randomness.NextDouble();
            ParticleReference = (Particle)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PARTICLES, ParticlePosition, Radius, GetParticleTexture(ParticleTypes.STATIC_ORGANIC_PIECE_PARTICLE));
            
            // If CreateEntity returns null, no processes are created and the speed is never set.
            if (ParticleReference == null) return;  //========================================================================EXIT
            
            ParticleReference.Speed = ParticleSpeed;
            ParticleReference.Intensity = 210;

            // PARTICLE INFECTION
            ParticleReference.Infected = Infected;


            // COMPONENTS CREATION
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, ParticleReference);
            // The static variant passes false, 0f for the last two arguments, where the rotating
            // variant passes true, 0.94f.
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, ParticleReference, true, 0.96f, false, 0f);
            ParticleBehaviorReference = (ParticleBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.PARTICLE_BEHAVIORS, ParticleReference);

            // PARTICLE BEHAVIOR DETAILS
            ParticleBehaviorReference.Decay = true;
            ParticleBehaviorReference.DecaySpeed = 0.5f;
            ParticleBehaviorReference.MinDecayRadius = 3;
            
        }



        // GENERATE ROTATING ORGANIC PARTICLE METHOD
        public void GenerateRotatingOrganicParticle(Vector2 ParticlePosition, Vector2 ParticleSpeed, float Radius, bool Infected) {
            Particle ParticleReference;
            ParticleBehavior ParticleBehaviorReference;
            float RotationSpeed;
            

            // The rotation speed is uniform in [-1.5, 1.5).
            RotationSpeed = -1.5f + 3 * (float)CellularUniverse1.Randomness.NextDouble();

            Radius = Radius + (-Radius / 4) + (Radius / 2) * (float)CellularUniverse1.Randomness.NextDouble();
            // The radius gets the same ±25% jitter as the static variant.
            ParticleReference = (Particle)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PARTICLES, ParticlePosition, Radius, GetParticleTexture(ParticleTypes.ROTATING_ORGANIC_PIECE_PARTICLE));

            if (ParticleReference == null) return;  //========================================================================EXIT

            ParticleReference.Speed = ParticleSpeed;
            ParticleReference.RotationSpeed = RotationSpeed;
            ParticleReference.Intensity = 210;

            // PARTICLE INFECTION
            ParticleReference.Infected = Infected;


            // COMPONENTS CREATION
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, ParticleReference);
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, ParticleReference, true, 0.94f, true, 0.94f);
            ParticleBehaviorReference = (ParticleBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.PARTICLE_BEHAVIORS, ParticleReference);

            // PARTICLE BEHAVIOR DETAILS
            ParticleBehaviorReference.Decay = true;
            ParticleBehaviorReference.DecaySpeed = 0.4f;
            ParticleBehaviorReference.MinDecayRadius = 3;
            
        }




        // STATIC ORGANIC PARTICLES CREATION
        public void GenerateStaticOrganicParticles(Vector2 Origin, float Radius, int Quantity, bool Infected) {
            // The loop runs Quantity times, so zero or a negative value creates nothing.
            for (int i = 1; i <= Quantity; i++) {
                RandomDirection();
                // The scalar is uniform in [3, 8). Since RandomDirection left Speed at length 1,
                // the particle's speed equals this scalar.
                SpeedScalar = 3 + 5 * (float)CellularUniverse1.Randomness.NextDouble();
                Speed.X = Speed.X * SpeedScalar;
                Speed.Y = Speed.Y * SpeedScalar;
                // Vector2 is a struct and Speed is passed by value. Reusing the field on the next
                // pass therefore cannot change particles already made.
                GenerateStaticOrganicParticle(Origin, Speed, Radius, Infected);
            }
        }



        // ROTATING ORGANIC PARTICLES CREATION
        public void GenerateRotatingOrganicParticles(Vector2 Origin, float Radius, int Quantity, bool Infected) {
            for (int i = 1; i <= Quantity; i++) {
                RandomDirection();
                // This uses the same [3, 8) speed range as the static burst.
                SpeedScalar = 3 + 5 * (float)CellularUniverse1.Randomness.NextDouble();
                Speed.X = Speed.X * SpeedScalar;
                Speed.Y = Speed.Y * SpeedScalar;
                GenerateRotatingOrganicParticle(Origin, Speed, Radius, Infected);
            }
        }



        // ENVIRONMENTAL PARTICLES CREATION METHODS



        // GENERATE STATIC ENVIRONMENT PARTICLE METHOD
        public void GenerateStaticEnvironmentParticle() {
            Particle ParticleReference;
            ParticleBehavior ParticleBehaviorReference;
            float Radius;


            // UPDATED TO DRAWING POSITIONS
            Position.X = CellularUniverse1.Drawings.CoordinateCenter.X - CellularUniverse1.Drawings.LeftDistance + (CellularUniverse1.Drawings.LeftDistance + CellularUniverse1.Drawings.RightDistance) * (float)CellularUniverse1.Randomness.NextDouble();
            Position.Y = CellularUniverse1.Drawings.CoordinateCenter.Y - CellularUniverse1.Drawings.DownDistance + (CellularUniverse1.Drawings.DownDistance + CellularUniverse1.Drawings.UpDistance) * (float)CellularUniverse1.Randomness.NextDouble();

            
            // Next(400) - 200 gives integers from -200 to 199. Both can be zero, hence the (1,1)
            // guard before normalizing. The final speed length is the scalar, in [1, 3).
            Speed.X = CellularUniverse1.Randomness.Next(400) - 200;
            Speed.Y = CellularUniverse1.Randomness.Next(400) - 200;
            if (Speed.X == 0 && Speed.Y == 0) {
                Speed.X = 1;
                Speed.Y = 1;
            }
            Speed.Normalize();
            SpeedScalar = 1 + 2 * (float)CellularUniverse1.Randomness.NextDouble();
            Speed.X = Speed.X * SpeedScalar;
            Speed.Y = Speed.Y * SpeedScalar;

            // The radius is uniform in [20, 30).
            Radius = 20 + 10 * (float)CellularUniverse1.Randomness.NextDouble();
            ParticleReference = (Particle)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PARTICLES, Position, Radius, GetParticleTexture(ParticleTypes.STATIC_ENVIRONMENT_PARTICLE));
            // As for the organic particles, a full family makes no particle.
            if (ParticleReference == null) return;
            
            // COMPONENT CREATION
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, ParticleReference);
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, ParticleReference, true, 1f, false, 0f);
            // The scratch Speed is copied component by component into the particle's own speed.
            ParticleReference.Speed.X = Speed.X;
            ParticleReference.Speed.Y = Speed.Y;
            ParticleBehaviorReference = (ParticleBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.PARTICLE_BEHAVIORS, ParticleReference);

            // PARTICLE BEHAVIOR DETAILS
            ParticleBehaviorReference.Decay = false;
            ParticleBehaviorReference.Vanish = true;
            ParticleBehaviorReference.Vanishment = 0;
            ParticleBehaviorReference.VanishTime = 150;

        }

        // GENERATE ROTATING ENVIRONMENT PARTICLE METHOD
        public void GenerateRotatingEnvironmentParticle() {
            Particle ParticleReference;
            ParticleBehavior ParticleBehaviorReference;
            float Radius;


            // UPDATED TO DRAWING POSITIONS
            Position.X = CellularUniverse1.Drawings.CoordinateCenter.X - CellularUniverse1.Drawings.LeftDistance + (CellularUniverse1.Drawings.LeftDistance + CellularUniverse1.Drawings.RightDistance) * (float)CellularUniverse1.Randomness.NextDouble();
            Position.Y = CellularUniverse1.Drawings.CoordinateCenter.Y - CellularUniverse1.Drawings.DownDistance + (CellularUniverse1.Drawings.DownDistance + CellularUniverse1.Drawings.UpDistance) * (float)CellularUniverse1.Randomness.NextDouble();
            

            
            Speed.X = CellularUniverse1.Randomness.Next(400) - 200;
            Speed.Y = CellularUniverse1.Randomness.Next(400) - 200;
            if (Speed.X == 0 && Speed.Y == 0) {
                Speed.X = 1;
                Speed.Y = 1;
            }
            Speed.Normalize();
            SpeedScalar = 1 + 2 * (float)CellularUniverse1.Randomness.NextDouble();
            Speed.X = Speed.X * SpeedScalar;
            Speed.Y = Speed.Y * SpeedScalar;

            // Rotating environment particles are larger, with a radius uniform in [35, 50).
            Radius = 35 + 15 * (float)CellularUniverse1.Randomness.NextDouble();
            ParticleReference = (Particle)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PARTICLES, Position, Radius, GetParticleTexture(ParticleTypes.ROTATING_ENVIRONMENT_PARTICLE));
            if (ParticleReference == null) return;
            
            // COMPONENT CREATION
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, ParticleReference);
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, ParticleReference, true, 1f, true, 1f);
            ParticleReference.Speed.X = Speed.X;
            ParticleReference.Speed.Y = Speed.Y;
            // The spin is uniform in [-0.04, 0.04), much slower than the ±1.5 used for rotating
            // organic pieces.
            ParticleReference.RotationSpeed = -0.04f + 0.08f * (float)CellularUniverse1.Randomness.NextDouble();
            ParticleBehaviorReference = (ParticleBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.PARTICLE_BEHAVIORS, ParticleReference);

            // PARTICLE BEHAVIOR DETAILS
            ParticleBehaviorReference.Decay = false;
            ParticleBehaviorReference.Vanish = true;
            ParticleBehaviorReference.Vanishment = 1;
            ParticleBehaviorReference.VanishTime = 160;
        }



        // ORGANIC PARTICLES KILLING METHOD
        public void KillParticle(Particle Particle1) {
            // All three process references must be set on the particle, or this throws before the
            // entity itself dies. The processes are ended before the entity.
            Particle1.ParticleBehavior1.Die();
            Particle1.AccelerationDynamic1.Die();
            Particle1.LinearMovement1.Die();
            Particle1.Die();
        }

    }
}
