namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    using System;
    /// <summary>
    /// Process that steers a limb either randomly or back toward its owning cell.
    /// </summary>
    class LimbBehavior : Process {



        // LIMB BEHAVIOR STATE
        public LimbBehaviorStates LimbBehaviorState;



        // OWNER LIMB         
        public Limb Limb1;



        // DESTINATION CELL
        public Cell DestinationCell;



        // LIMB INTERACTION PROPERTIES
        /// <summary>
        /// Properties of the searching and retracting states, indexed by LimbInteractionPropertyTypes.
        /// A limb keeps the move speed LimbGenerator gave it for its cell type in either state.
        /// </summary>
        public float[] SearchingLimbInteractionTypes { get { return new float[] { Limb1.MovementSpeed }; } }
        public float[] RetractingLimbInteractionTypes { get { return new float[] { Limb1.MovementSpeed }; } }



        // CONSTRUCTOR METHOD
        public LimbBehavior(int ProcessFamilyName, Limb Limb1)
            : base(ProcessFamilyName) {
            this.Limb1 = Limb1;
            // Two-way link with the limb; DestroyProcess clears the limb's side before dropping
            // its own.
            Limb1.LimbBehavior1 = this;
        }


        // DESTROY METHOD
        public override void DestroyProcess() {
            Limb1.LimbBehavior1 = null;
            Limb1 = null;
            base.DestroyProcess();
        }


        // CHANGE DIRECTION METHOD
        public void ChangeDirection() {
            // Next(400) gives 0..399, so each component is -200..199 before normalizing; only the
            // direction is kept.
            Limb1.Speed.X = CurrentUniverse.Randomness.Next(400) - 200;
            Limb1.Speed.Y = CurrentUniverse.Randomness.Next(400) - 200;
            // Both components can be 0, which Normalize cannot handle, so a diagonal stands in.
            if (Limb1.Speed.X == 0 && Limb1.Speed.Y == 0) {
                Limb1.Speed.X = 1;
                Limb1.Speed.Y = 1;
            }
            // Normalizing then scaling gives a speed of exactly MovementSpeed in any direction.
            Limb1.Speed.Normalize();
            Limb1.Speed.X *= Limb1.MovementSpeed;
            Limb1.Speed.Y *= Limb1.MovementSpeed;
        }


        // RETRACT METHOD
        public void Retract() {
            // Points from the limb to its cell's position, scaled to MovementSpeed.
            Limb1.Speed.X = Limb1.Cell1.Position.X - Limb1.Position.X;
            Limb1.Speed.Y = Limb1.Cell1.Position.Y - Limb1.Position.Y;
            if (Limb1.Speed.X == 0 && Limb1.Speed.Y == 0) {
                Limb1.Speed.X = 1;
                Limb1.Speed.Y = 1;
            }
            Limb1.Speed.Normalize();
            Limb1.Speed.X *= Limb1.MovementSpeed;
            Limb1.Speed.Y *= Limb1.MovementSpeed;
        }
    }
}
