/*
 * Moves a cell in a random walk. ChangeDirection picks a new unit direction, and Move adds a push
 * of random size along it to the cell's speed. Until ChangeDirection first runs, CurrentDirection
 * is the zero vector, so Move adds nothing.
 */
using System;
using Microsoft.Xna.Framework;
namespace Infection
{
    using HiveMind1;
    internal class MoverCellBehavior : CellularBehavior
    {
       
        public float DirectionChangeChance; // current direction change chance
        public Vector2 CurrentDirection; // current direction: a normalized Vector
        public float MovementChance; // current speed change chance
        public float MinMovementSpeed; // minimum movement speed, for random movement;
        public float MaxMovementSpeed; // Maximum movement speed, for random movement;
        public float GrabChance; // current grabbing chance
        public float ReleaseChance; // current releasing chance
        public bool Grabbing;
        public float SpeedLimit;
        private float SpeedScalar;

        public MoverCellBehavior(int ProcessFamilyName, Cell Cell1) : base(ProcessFamilyName, Cell1)
        {
             Grabbing = false;
        }

       
        
      public override void DestroyProcess()
      {
          base.DestroyProcess();
      }

      public void ChangeDirection()
      {
          // Next(400) returns 0 to 399, so each component runs from -200 to 199 before
          // normalizing.
          CurrentDirection.X = (float)(CurrentUniverse.Randomness.Next(400) - 200);
          CurrentDirection.Y = (float)(CurrentUniverse.Randomness.Next(400) - 200);
          // A zero vector has no direction to normalize, so the fallback (1,1) is used; it
          // normalizes to about (0.707, 0.707).
          if (CurrentDirection.X == 0 && CurrentDirection.Y == 0)
          {
              CurrentDirection.X = 1;
              CurrentDirection.Y = 1;
          }

          CurrentDirection.Normalize();
      }
      public void Move()
      {

          // Picked uniformly between the two limits: with min 1, max 3 and NextDouble 0.5, the
          // push is 2. It is added to Speed rather than set, so pushes accumulate over calls.
          SpeedScalar = MinMovementSpeed + (float)CurrentUniverse.Randomness.NextDouble() * (MaxMovementSpeed - MinMovementSpeed);
          Cell1.Speed.X += SpeedScalar * CurrentDirection.X;
          Cell1.Speed.Y += SpeedScalar * CurrentDirection.Y;
      }
    }
}
