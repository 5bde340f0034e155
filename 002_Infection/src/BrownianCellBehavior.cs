/*
 * Gives a cell random Brownian pushes: each call to Move picks a random direction and a random
 * speed between MinMovementSpeed and MaxMovementSpeed, and adds the resulting vector to the cell's
 * speed.
 */
using System;
using Microsoft.Xna.Framework;

namespace Infection
{
    class BrownianCellBehavior : CellularBehavior
    {
        public float MovementChance;
        public float MinMovementSpeed;
        public float MaxMovementSpeed;
        public float SpeedLimit;

        private float SpeedScalar;
        private Vector2 Direction;

        public BrownianCellBehavior(int ProcessFamilyName, Cell Cell1)
            : base(ProcessFamilyName, Cell1)
        {
        }

        public override void DestroyProcess()
        {
            base.DestroyProcess();
        }

        public void Move()
        {
            // Each component is drawn from -200 to 199. A (0,0) draw cannot be normalized, so it
            // is replaced by the diagonal (1,1).
            Direction.X = CurrentUniverse.Randomness.Next(400) - 200;
            Direction.Y = CurrentUniverse.Randomness.Next(400) - 200;

            if ((Direction.X == 0.0f) && (Direction.Y == 0.0f))
            {
                Direction.X = 1.0f;
                Direction.Y = 1.0f;
            }

            Direction.Normalize();
            // Example: with Min 2, Max 6 and NextDouble 0.25, the speed is 2 + 0.25 * 4 = 3.
            SpeedScalar = MinMovementSpeed + ((float)CurrentUniverse.Randomness.NextDouble() * (MaxMovementSpeed - MinMovementSpeed));
            Cell1.Speed.X += SpeedScalar * Direction.X;
            Cell1.Speed.Y += SpeedScalar * Direction.Y;     
        }
    }
}
