/*
 * Runs every LimbBehavior process through its state on each update. In REACHING, a limb whose
 * destination cell is gone switches to SEARCHING. Otherwise there is a 20% chance per update that
 * its velocity is aimed again at the destination. SEARCHING and RETRACTING each have a 10% chance
 * per update to call ChangeDirection or Retract on the behavior. The three fields are scratch
 * values that UpdateProcess overwrites for each process.
 */
using System;
using HiveMind1;

namespace Infection
{
    class LimbBehaviors : ProcessFamily
    {
        // Properties
        public LimbBehavior LimbBehavior1;
        public Limb Limb1;
        public Cell DestinationCell;

        // Constructor
        public LimbBehaviors(int ProcessFamilyName, int ProcessFamilySize) : base(ProcessFamilyName, ProcessFamilySize)
        {
            this.ProcessFamilyFrequency = 0.5f;
        }

        protected override Process CreateProcess(params object[] Properties)
        {
            // Properties[0] must be the Limb. Any other type throws InvalidCastException, and
            // further arguments are ignored.
            return new LimbBehavior(this.ProcessFamilyName, (Limb)Properties[0]);
        }

        protected override void UpdateProcess(Process CurrentProcess)
        {
            this.LimbBehavior1 = (LimbBehavior)CurrentProcess;
            this.Limb1 = this.LimbBehavior1.Limb1;
            // The destination is read once per update, so a null here means the behavior no longer
            // has a target cell.
            this.DestinationCell = this.LimbBehavior1.DestinationCell;

            switch (this.LimbBehavior1.LimbBehaviorState)
            {
                case LimbBehaviorStates.REACHING:
                    if (this.DestinationCell == null) //The cell disappeared. This limb behavior becomes a SEARCHING one.
                    {
                        this.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                    }
                    else
                    {
                        // NextDouble gives values in [0, 1), so this is true on about one update
                        // in five.
                        if (this.CurrentUniverse.Randomness.NextDouble() < 0.2)
                        {
                            // The velocity is set to the offset toward the destination, then made
                            // unit length and scaled. An offset of (30, 40) becomes (0.6, 0.8),
                            // and a MovementSpeed of 5 then gives a velocity of (3, 4).
                            this.Limb1.Speed.X = this.DestinationCell.Position.X - this.Limb1.Position.X;
                            this.Limb1.Speed.Y = this.DestinationCell.Position.Y - this.Limb1.Position.Y;
                            // When the limb sits exactly on the destination, (1, 1) is used so
                            // that Normalize does not divide by zero.
                            if (this.Limb1.Speed.X == 0 && this.Limb1.Speed.Y == 0)
                            {
                                this.Limb1.Speed.X = 1f;
                                this.Limb1.Speed.Y = 1f;
                            }
                            this.Limb1.Speed.Normalize();
                            this.Limb1.Speed.X = this.Limb1.MovementSpeed * this.Limb1.Speed.X;
                            this.Limb1.Speed.Y = this.Limb1.MovementSpeed * this.Limb1.Speed.Y;
                        }
                    }

                    break;
                case LimbBehaviorStates.SEARCHING:
                    if (this.CurrentUniverse.Randomness.NextDouble() < 0.1) //10%
                    {
                        this.LimbBehavior1.ChangeDirection();
                    }
                    break;
                case LimbBehaviorStates.RETRACTING:
                    if (this.CurrentUniverse.Randomness.NextDouble() < 0.1) //10%
                    {
                        this.LimbBehavior1.Retract();
                    }
                    break;
            }
        }
    }
}
