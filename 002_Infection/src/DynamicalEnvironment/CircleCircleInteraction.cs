using HiveMind1;

namespace DynamicalEnvironment
{
    /// <summary>
    /// CircleCircleInteraction models the generic interaction between two circular
    /// entities in the cellular universe, with elastic collision support.
    /// </summary>
    class CircleCircleInteraction : Process
    {
        /// <summary>
        /// Stores the circles involved in the interaction, as well as the collision
        /// vector that keeps their interaction.
        /// </summary>
        public DynamicalCircle DynamicalCircle1;
        public DynamicalCircle DynamicalCircle2;
        public DynamicalSegment DynamicalSegment1;

        public CircleCircleInteraction(DynamicalCircle DynamicalCircle1,
            DynamicalCircle DynamicalCircle2,
            DynamicalSegment DynamicalSegment1,
            int ProcessFamilyName)
            : base(ProcessFamilyName)
        {
            this.DynamicalCircle1 = DynamicalCircle1;
            this.DynamicalCircle2 = DynamicalCircle2;
            this.DynamicalSegment1 = DynamicalSegment1;
            // The segment is bound to both circles and this interaction at construction, so it
            // always reflects the current pair.
            DynamicalSegment1.DynamicalCircle1 = DynamicalCircle1;
            DynamicalSegment1.DynamicalCircle2 = DynamicalCircle2;
            DynamicalSegment1.CircleCircleInteraction1 = this;
        }

        public override void DestroyProcess()
        {
            // Clears the segment's back link before dropping references, so the segment does not
            // keep a destroyed interaction.
            DynamicalSegment1.CircleCircleInteraction1 = null;
            DynamicalSegment1 = null;
            DynamicalCircle1 = null;
            DynamicalCircle2 = null;
            base.DestroyProcess();
        }
    }
}
