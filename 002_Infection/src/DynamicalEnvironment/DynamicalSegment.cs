/*
 * A segment entity between P1 and P2 with a width, linked to two dynamical circles and their
 * interaction. Lenght is computed from Slope, so UpdateSlope must run after either endpoint
 * changes.
 */
using HiveMind1;
using Microsoft.Xna.Framework;

namespace DynamicalEnvironment {
    class DynamicalSegment : Entity{
        public float Lenght{get{return Slope.Length();}}
        public float Width;
        public Vector2 P1, P2, Center, Slope;
        public DynamicalCircle DynamicalCircle1;
        public DynamicalCircle DynamicalCircle2;
        public CircleCircleInteraction CircleCircleInteraction1;

        public DynamicalSegment(int EntityFamilyName) : base(EntityFamilyName){
        }

        public override void DestroyEntity() {
            DynamicalCircle1 = null;
            DynamicalCircle2 = null;
            CircleCircleInteraction1 = null;
            base.DestroyEntity();
        }

        /// <summary>
        /// Example: P1 (0,0) and P2 (6,8) give Slope (6,8), Center (3,4) and a Lenght of 10.
        /// </summary>
        public void UpdateSlope(){
            Slope.X = P2.X - P1.X;
            Slope.Y = P2.Y - P1.Y;
            Center.X = (P2.X + P1.X) / 2;
            Center.Y = (P2.Y + P1.Y) / 2;
        }
    }
}
