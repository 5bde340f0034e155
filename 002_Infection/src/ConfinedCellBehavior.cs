/*
 * Gives a cell random movement. Each Move call picks a random direction and a random speed and
 * adds the result to the cell's current Speed. The new velocity is added to the old one, not put
 * in its place.
 */
using System;
using HiveMind1;
using Microsoft.Xna.Framework;

namespace Infection
{
    class ConfinedCellBehavior : CellularBehavior
    {
        // Properties
        public float MovementChance;
        public float MinMovementSpeed;
        public float MaxMovementSpeed;

        public Vector2 Core;
        public float Confinement;

        private Vector2 Direction;
        private float SpeedScalar;
        public float SpeedLimit;

        // Constructor
        public ConfinedCellBehavior(int ProcessFamilyName, Cell Cell1, Vector2 Core, float Confinement)
            : base(ProcessFamilyName, Cell1)
        {
            this.Core = Core;
            this.Confinement = Confinement;
        }

        // Methods
        public override void DestroyProcess()
        {
            base.DestroyProcess();
        }

        public void Move() 
        {
            // Next(400) returns 0 to 399, so each component falls between -200 and 199.
            Direction.X = CurrentUniverse.Randomness.Next(400) - 200;
            Direction.Y = CurrentUniverse.Randomness.Next(400) - 200;
            // An all-zero offset is replaced with (1, 1), because normalizing a zero-length vector
            // would divide by zero.
            if (Direction.X == 0f && Direction.Y == 0f)
            {
                Direction.X = 1f;
                Direction.Y = 1f;
            }
            Direction.Normalize();

            // The speed is a linear interpolation between the bounds. With Min 1, Max 3 and
            // NextDouble 0.5, SpeedScalar is 1 + 0.5 × 2 = 2.
            SpeedScalar = this.MinMovementSpeed + (float)CurrentUniverse.Randomness.NextDouble() * (MaxMovementSpeed - MinMovementSpeed);
            Cell1.Speed.X += SpeedScalar * Direction.X;
            Cell1.Speed.Y += SpeedScalar * Direction.Y;
        }
    }
}
