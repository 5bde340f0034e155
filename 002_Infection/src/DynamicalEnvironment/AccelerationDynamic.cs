/*
 * A process tied to one dynamical circle. The constructor links the two both ways. DestroyProcess
 * clears the circle's back-reference before dropping its own and calling the base teardown.
 */
using DynamicalEnvironment;
using HiveMind1;

namespace DynamicalEnvironment {
    class AccelerationDynamic : Process {
        public DynamicalCircle DynamicalCircle1;

        public AccelerationDynamic(DynamicalCircle DynamicalCircle1, int ProcessFamilyName) : base(ProcessFamilyName) {
            this.DynamicalCircle1 = DynamicalCircle1;
            DynamicalCircle1.AccelerationDynamic1 = this;
        }

        public override void DestroyProcess() {
            DynamicalCircle1.AccelerationDynamic1 = null;
            DynamicalCircle1 = null;
            base.DestroyProcess();
        }
    }
}
