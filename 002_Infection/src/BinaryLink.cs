/*
 * Ties a DynamicalCircle pair to one PlasmaBridge as a circle-circle interaction process, keeping
 * a back-reference on the bridge for the process's lifetime.
 */
using HiveMind1;
using DynamicalEnvironment;

namespace Infection
{
    class BinaryLink : CircleCircleInteraction
    {
        public PlasmaBridge PlasmaBridge1;

        public BinaryLink(int ProcessFamilyName, DynamicalCircle DynamicalCircle1, DynamicalCircle DynamicalCircle2, PlasmaBridge PlasmaBridge1) : 
            base(DynamicalCircle1, DynamicalCircle2, PlasmaBridge1, ProcessFamilyName)
        {
            this.PlasmaBridge1 = PlasmaBridge1;
            // The bridge points back to this link, so the bridge and its link can each reach the
            // other.
            this.PlasmaBridge1.BinaryLink1 = this;
        }

        public override void DestroyProcess()
        {
            // The links are cleared on both sides before base teardown, so the bridge no longer
            // refers to a destroyed link.
            this.PlasmaBridge1.BinaryLink1 = null;
            this.PlasmaBridge1 = null;

            base.DestroyProcess();
        }
    }
}
