using HiveMind1;

namespace Infection
{
    /// <summary>
    /// Defines the cooperation system of a CellularCooperatingGroup.
    /// </summary>
    class CellularCooperatingSystem : Process
    {
        // References

        /// <summary>
        /// Reference to the CellularCooperatingGroup that the CellularCooperationSystem manages.
        /// </summary>
        public CellularCooperatingGroup CellularCooperatingGroup1;

        // Constructor

        /// <summary>
        /// Constructor of CellularCooperationSystem.
        /// </summary>
        public CellularCooperatingSystem(int ProcessFamilyName,CellularCooperatingGroup CellularCooperatingGroup1) : base(ProcessFamilyName)
        {
            this.CellularCooperatingGroup1  = CellularCooperatingGroup1;
            // The group keeps a back reference to this system. DestroyProcess clears it so the
            // group never holds a destroyed process.
            CellularCooperatingGroup1.CellularCooperatingSystem1 = this; // CellularCooperatingGroup1 has ownership
        }


        // Other methods

        /// <summary>
        /// Destroys the Process.
        /// </summary>
        public override void DestroyProcess()
        {
            // Clear the group's back reference first, while CellularCooperatingGroup1 is still
            // non-null.
            CellularCooperatingGroup1.CellularCooperatingSystem1 = null;
            CellularCooperatingGroup1 = null;

            base.DestroyProcess();
        }
    }
}
