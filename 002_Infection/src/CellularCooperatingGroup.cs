/*
 * Groups entities under a family name and keeps a reference to a CellularCooperatingSystem.
 */
using HiveMind1;

namespace Infection
{
    class CellularCooperatingGroup : Entity
    {
        // Properties
        public CellularCooperatingSystem CellularCooperatingSystem1;

        // Constructor
        public CellularCooperatingGroup(int EntityFamilyName)
            : base(EntityFamilyName)
        {
        }

        public override void DestroyEntity()
        {
            // The system reference is dropped before base teardown.
            this.CellularCooperatingSystem1 = null;
            base.DestroyEntity();
        }
    }
}
