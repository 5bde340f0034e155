/*
 * Advances every LinearMovement process one step. Linear motion works on the circle's speed and
 * position, and rotation works on its rotation speed and angle; each part is gated by its own
 * flag. Friction is applied last, so it takes effect from the next step on. CreateProcess builds
 * each LinearMovement from a positional property array.
 */
using Microsoft.Xna.Framework;
using HiveMind1;

namespace DynamicalEnvironment
{
    /// <summary>
    /// LinearMovements keeps the cellular universe's threads
    /// adjusting cell motion.
    /// </summary>
    class LinearMovements : ProcessFamily
    {
        /// <summary>
        /// Scratch references for the process being updated. They are overwritten on every
        /// UpdateProcess call.
        /// </summary>
        LinearMovement CurrentLinearMovement;
        DynamicalCircle CurrentDynamicalCircle;

        public LinearMovements(int ProcessFamilyName, int ProcessFamilySize) : base(ProcessFamilyName, ProcessFamilySize)
        {
        }

        /// <summary>
        /// Expects exactly five properties, in order: DynamicalCircle, bool, float, bool, float.
        /// Each float must be a boxed float such as 1f; a double literal fails to unbox and throws
        /// InvalidCastException.
        /// </summary>
        protected override Process CreateProcess(params object[] Properties)
        {
            return new LinearMovement((DynamicalCircle)Properties[0],
                (bool)Properties[1], (float)Properties[2],
                (bool)Properties[3], (float)Properties[4], ProcessFamilyName);
        }

        protected override void UpdateProcess(Process CurrentProcess)
        {
            CurrentLinearMovement = (LinearMovement)CurrentProcess;
            CurrentDynamicalCircle = CurrentLinearMovement.DynamicalCircle1;

            /// Solves motion considering acceleration and friction.
            if (CurrentLinearMovement.HasMovement)
            {
                // Speed gains acceleration before it moves the position. Acceleration is not reset
                // here. Example: speed 10, acceleration 0 and friction 0.98 add 10 to the
                // position, then leave the speed at 9.8.
                CurrentDynamicalCircle.Speed.X += CurrentDynamicalCircle.Acceleration.X;
                CurrentDynamicalCircle.Speed.Y += CurrentDynamicalCircle.Acceleration.Y;
                CurrentDynamicalCircle.Position.X += CurrentDynamicalCircle.Speed.X;
                CurrentDynamicalCircle.Position.Y += CurrentDynamicalCircle.Speed.Y;
                CurrentDynamicalCircle.Speed.X *= CurrentLinearMovement.MovementFriction;
                CurrentDynamicalCircle.Speed.Y *= CurrentLinearMovement.MovementFriction;
            }
            if (CurrentLinearMovement.HasRotation)
            {
                // Same order for rotation: rotation acceleration, then angle, then friction on the
                // rotation speed.
                CurrentDynamicalCircle.RotationSpeed += CurrentDynamicalCircle.RotationAcceleration;
                CurrentDynamicalCircle.RotationAngle += CurrentDynamicalCircle.RotationSpeed;
                CurrentDynamicalCircle.RotationSpeed *= CurrentLinearMovement.RotationFriction;
            }
        }
    }
}
