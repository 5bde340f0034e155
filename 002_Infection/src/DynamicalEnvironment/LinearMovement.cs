using Microsoft.Xna.Framework;
using HiveMind1;

namespace DynamicalEnvironment
{
    /// <summary>
    /// Defines a movement system with friction.
    /// </summary>
    class LinearMovement : Process
    {
        // Components

        /// <summary>
        /// Determines if the Cell has movement.
        /// </summary>
        public bool HasMovement;

        /// <summary>
        /// The movement friction that deccelerates the Cell.
        /// </summary>
        public float MovementFriction;

        /// <summary>
        /// Determines if the Cell has rotation.
        /// </summary>
        public bool HasRotation;

        /// <summary>
        /// The rotation friction that deccelerates the Cell rotation.
        /// </summary>
        public float RotationFriction;

        // References

        /// <summary>
        /// Reference to the DynamicalCircle that the LinearMovement applies to.
        /// </summary>
        public DynamicalCircle DynamicalCircle1;

        // Constructor

        /// <summary>
        /// Constructor of LinearMovement.
        /// </summary>
        public LinearMovement(DynamicalCircle DynamicalCircle1,bool HasMovement,float MovementFriction,bool HasRotation,float RotationFriction,int ProcessFamilyName) : base(ProcessFamilyName)
        {
            this.HasMovement = HasMovement;
            this.MovementFriction = MovementFriction;

            this.HasRotation = HasRotation;
            this.RotationFriction = RotationFriction;

            this.DynamicalCircle1 = DynamicalCircle1;
            // The circle keeps a back reference to this process, so DestroyProcess must clear it
            // or the circle will keep pointing at a dead process.
            DynamicalCircle1.LinearMovement1 = this; // DynamicalCircle1 has ownership
        }

        // Other methods

        /// <summary>
        /// Destroys the Process.
        /// </summary>
        public override void DestroyProcess()
        {
            // Unlink the circle before dropping our own reference. Reversing these two lines would
            // dereference null.
            DynamicalCircle1.LinearMovement1 = null;
            DynamicalCircle1 = null;
            
            base.DestroyProcess();
        }
    }
}
