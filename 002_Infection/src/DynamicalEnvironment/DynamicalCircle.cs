using HiveMind1;
using Microsoft.Xna.Framework;

namespace DynamicalEnvironment
{
    /// <summary>
    /// DynamicalCircle is a dynamical circle on the cellular universe.
    /// It is the fundamental interacting element beyond the cells, the particles and the
    /// infection, among others.
    /// </summary>
    class DynamicalCircle : Entity
    {
        /// <summary>
        /// DynamicalCircle's position in the cellular universe.
        /// </summary>
        public Vector2 Position = Vector2.Zero;

        /// <summary>
        /// DynamicalCircle's current speed.
        /// </summary>
        public Vector2 Speed;

        /// <summary>
        /// DynamicalCircle's current acceleration.
        /// </summary>
        public Vector2 Acceleration;

        /// <summary>
        /// DynamicalCircle's angular position.
        /// </summary>
        public float RotationAngle;

        /// <summary>
        /// DynamicalCircle's angular speed.
        /// </summary>
        public float RotationSpeed;

        /// <summary>
        /// DynamicalCircle's angular acceleration.
        /// </summary>
        public float RotationAcceleration;

        /// <summary>
        /// DynamicalCircle's radius.
        /// </summary>
        public float Radius;
        /// <summary>
        /// Change in radius; this file does not use it.
        /// </summary>
        public float DeltaRadius;

        /// <summary>
        /// Back links to the processes that move this circle, cleared on destruction so they do not
        /// outlive the entity.
        /// </summary>
        public AccelerationDynamic AccelerationDynamic1;
        public LinearMovement LinearMovement1;

        public DynamicalCircle(int EntityFamilyName)
            : base(EntityFamilyName)
        {
        }

        public override void DestroyEntity()
        {
            AccelerationDynamic1 = null;
            LinearMovement1 = null;
            base.DestroyEntity();
        }
    }
}
