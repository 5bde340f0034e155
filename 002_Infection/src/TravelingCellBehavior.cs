/*
 * Pushes a cell in a random unit direction: ChangeDirection picks the direction and Move adds a
 * push of random size along it to the cell's speed. Until ChangeDirection first runs,
 * CurrentDirection is zero and Move adds nothing.
 */
using System;
using Microsoft.Xna.Framework;

namespace Infection
{
    class TravelingCellBehavior:CellularBehavior
    {
        public TravelingCellBehavior(int ProcessFamilyName, Cell Cell1):base(ProcessFamilyName,Cell1)
        {
            
        }
        //behavior elements
        public float DirectionChangeChance;
        public Vector2 CurrentDirection;



        //movement state variables
        public float MovementChance;
        public float MinMovementSpeed;
        public float MaxMovementSpeed;
        public float SpeedLimit;
        private float SpeedScalar;
        public override void DestroyProcess()
        {
            base.DestroyProcess();
        }
        public void ChangeDirection()
        {
            // Components are integers from -200 to 199. The all-zero case is replaced by (1,1)
            // because a zero vector has no direction to normalize.
            this.CurrentDirection.X=this.CurrentUniverse.Randomness.Next(400)-200;
            this.CurrentDirection.Y=this.CurrentUniverse.Randomness.Next(400)-200;
            if(CurrentDirection.X==0 && CurrentDirection.Y==0)
            {
                CurrentDirection.X=1;
                CurrentDirection.Y=1;
            }
            CurrentDirection.Normalize();
        }
        public void Move()
        {
            // The push size is drawn uniformly from MinMovementSpeed up to MaxMovementSpeed, e.g.
            // 1 and 3 with a sample of 0.5 give 2.
            this.SpeedScalar=MinMovementSpeed+(float)CurrentUniverse.Randomness.NextDouble()*(MaxMovementSpeed-MinMovementSpeed);
            Cell1.Speed.X+=SpeedScalar*CurrentDirection.X;
            Cell1.Speed.Y+=SpeedScalar*CurrentDirection.Y;           
        }
    }
}
