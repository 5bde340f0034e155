/*
 * Resolves contacts and links between circles, and between circles and segments, in a 2D
 * simulation by editing positions, speeds and accelerations passed by ref. Each method reads a
 * CircleCircleIntersectionGeometry or CircleSegmentIntersectionGeometry that the caller has
 * already filled, and projects onto its SegmentVector and PerpendicularVector; these projections
 * give true components only when the two vectors are unit length and at right angles. A segment is
 * treated as two end-point circles whose radii the caller passes in, and mass is always radius
 * squared. The methods separate overlapping bodies, reflect or exchange speeds, block
 * accelerations into a contact, and apply spring or fixed-distance links; two more turn a vector
 * into an angle. All intermediate values sit in static fields that every method writes before
 * reading, so nothing carries over from one call to the next.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HiveMind1
{
    /// <summary>
    /// Results leave only through ref parameters and the return values of the two GetRealAngle
    /// overloads; the static fields below are private working storage.
    /// </summary>
    public static class Transformations
    {
        /// <summary>
        /// Working storage shared by all methods. Each method assigns a field before it reads it,
        /// so a value left by an earlier call never leaks into a later one.
        /// </summary>
        static float DotProduct;
        static float DotProduct1;
        static float DotProduct2;
        static float DotProduct3;
        /// <summary>
        /// Masses are radius squared. A circle with twice the radius weighs four times as much:
        /// radius 2 gives mass 4 against 1 for radius 1.
        /// </summary>
        static float Mass1;
        static float Mass2;
        static float Mass3;
        static float MassSum;
        static Vector2 Component1;
        static Vector2 Component2;
        static Vector2 Component3;
        static float Distance1;
        static float Distance2;
        static Vector2 SegmentComponent;
        static Vector2 PerpendicularComponent;
        static float Force;
        static float AccelerationScalar1;
        static float AccelerationScalar2;
        static float SpeedScalar;
        static float DeltaDistance;

        /// <summary>
        /// Pushes two overlapping circles apart along SegmentVector, sharing the push in inverse
        /// proportion to mass. Example: radii 1 and 2 give masses 1 and 4 (sum 5). With
        /// IntersectionDistance 0.5 and Surface 0, Center1 moves 0.4 and Center2 moves 0.1, so the
        /// light circle moves four times as far.
        /// </summary>
        public static void SeparateCircles(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Center1, ref Vector2 Center2, float Surface)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = CurrentGeometry.Radius2 * CurrentGeometry.Radius2;
            MassSum = Mass1 + Mass2;
            // Each circle's share uses the other circle's mass, and Surface is added to both
            // shares. The two moves therefore total IntersectionDistance plus twice Surface.
            Distance1 = (Mass2 / MassSum) * CurrentGeometry.IntersectionDistance + Surface;
            Distance2 = (Mass1 / MassSum) * CurrentGeometry.IntersectionDistance + Surface;
            // Center1 moves against SegmentVector and Center2 moves along it. The pair separates
            // when SegmentVector points from the first circle toward the second.
            Center1.X -= Distance1 * CurrentGeometry.SegmentVector.X;
            Center1.Y -= Distance1 * CurrentGeometry.SegmentVector.Y;
            Center2.X += Distance2 * CurrentGeometry.SegmentVector.X;
            Center2.Y += Distance2 * CurrentGeometry.SegmentVector.Y;
        }

        /// <summary>
        /// Moves only the first circle, by the whole IntersectionDistance plus Surface, and leaves
        /// the other circle where it is.
        /// </summary>
        public static void SeparateCircle1(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Center1, float Surface)
        {
            Distance1 = CurrentGeometry.IntersectionDistance + Surface;
            Center1.X -= Distance1 * CurrentGeometry.SegmentVector.X;
            Center1.Y -= Distance1 * CurrentGeometry.SegmentVector.Y;
        }

        /// <summary>
        /// Mirror of SeparateCircle1 for the second circle, which moves along SegmentVector. It
        /// reuses the Distance1 field as its working value.
        /// </summary>
        public static void SeparateCircle2(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Center2, float Surface)
        {
            Distance1 = CurrentGeometry.IntersectionDistance + Surface;
            Center2.X += Distance1 * CurrentGeometry.SegmentVector.X;
            Center2.Y += Distance1 * CurrentGeometry.SegmentVector.Y;
        }

        /// <summary>
        /// Separates a circle from a segment along PerpendicularVector. The segment's mass is the
        /// sum of its two end-point masses. Both end points move by the same Distance2, so the
        /// segment shifts without changing length or direction.
        /// </summary>
        public static void SeparateCircleSegment(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Center1, ref Vector2 Center2, float Radius2, ref Vector2 Center3, float Radius3, float Surface)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = Radius2 * Radius2 + Radius3 * Radius3;
            MassSum = Mass1 + Mass2;
            // Example: circle radius 1 (mass 1) and end-point radii 1 and 1 (segment mass 2). With
            // IntersectionDistance 0.3 and Surface 0, the circle moves 2/3 of 0.3 = 0.2 and the
            // segment moves 0.1.
            Distance1 = (Mass2 / MassSum) * CurrentGeometry.IntersectionDistance + Surface;
            Distance2 = (Mass1 / MassSum) * CurrentGeometry.IntersectionDistance + Surface;
            // A PerpendicularDistance of exactly zero counts as the positive side. The circle
            // moves toward Sign times PerpendicularVector and the end points move the opposite
            // way.
            int Sign = CurrentGeometry.PerpendicularDistance >= 0 ? 1 : -1;
            Center1.X += Sign * Distance1 * CurrentGeometry.PerpendicularVector.X;
            Center1.Y += Sign * Distance1 * CurrentGeometry.PerpendicularVector.Y;
            Center2.X -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.X;
            Center2.Y -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.Y;
            Center3.X -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.X;
            Center3.Y -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.Y;
        }

        /// <summary>
        /// Moves only the circle, by the full IntersectionDistance plus Surface. The direction uses
        /// the same Sign rule as SeparateCircleSegment.
        /// </summary>
        public static void SeparateCircle(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Center1, float Surface)
        {
            int Sign = CurrentGeometry.PerpendicularDistance >= 0 ? 1 : -1;
            Distance1 = CurrentGeometry.IntersectionDistance + Surface;
            Center1.X += Sign * Distance1 * CurrentGeometry.PerpendicularVector.X;
            Center1.Y += Sign * Distance1 * CurrentGeometry.PerpendicularVector.Y;
        }

        /// <summary>
        /// Moves only the segment: both end points shift by the full IntersectionDistance plus
        /// Surface, against the circle's direction.
        /// </summary>
        public static void SeparateSegment(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Center2, ref Vector2 Center3, float Surface)
        {
            int Sign = CurrentGeometry.PerpendicularDistance >= 0 ? 1 : -1;
            Distance2 = CurrentGeometry.IntersectionDistance + Surface;
            Center2.X -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.X;
            Center2.Y -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.Y;
            Center3.X -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.X;
            Center3.Y -= Sign * Distance2 * CurrentGeometry.PerpendicularVector.Y;
        }

        /// <summary>
        /// Splits each speed into its part along SegmentVector and its part along
        /// PerpendicularVector, then returns the perpendicular part minus the along part. Each
        /// speed is mirrored on its own, and no speed passes between the bodies. Example:
        /// SegmentVector (1,0), PerpendicularVector (0,1), Speed1 (3,2) becomes (-3,2).
        /// </summary>
        public static void ReflectSpeedCircles(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Speed1, ref Vector2 Speed2)
        {
            DotProduct = Vector2.Dot(Speed1, CurrentGeometry.SegmentVector);
            Component1.X = DotProduct * CurrentGeometry.SegmentVector.X;
            Component1.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(Speed1, CurrentGeometry.PerpendicularVector);
            Component2.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            Component2.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            // The minus sign reverses only the along-segment part, so the speed's length stays the
            // same.
            Speed1.X = Component2.X - Component1.X;
            Speed1.Y = Component2.Y - Component1.Y;
            // Component1 and Component2 are reused for the second speed, which is safe because
            // Speed1 is already final.
            DotProduct = Vector2.Dot(Speed2, CurrentGeometry.SegmentVector);
            Component1.X = DotProduct * CurrentGeometry.SegmentVector.X;
            Component1.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(Speed2, CurrentGeometry.PerpendicularVector);
            Component2.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            Component2.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed2.X = Component2.X - Component1.X;
            Speed2.Y = Component2.Y - Component1.Y;
        }

        /// <summary>
        /// Same mirror as ReflectSpeedCircles, applied to the first speed only.
        /// </summary>
        public static void ReflectSpeedCircle1(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Speed1)
        {
            DotProduct = Vector2.Dot(Speed1, CurrentGeometry.SegmentVector);
            Component1.X = DotProduct * CurrentGeometry.SegmentVector.X;
            Component1.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(Speed1, CurrentGeometry.PerpendicularVector);
            Component2.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            Component2.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed1.X = Component2.X - Component1.X;
            Speed1.Y = Component2.Y - Component1.Y;
        }

        /// <summary>
        /// Same mirror as ReflectSpeedCircles, applied to the second speed only.
        /// </summary>
        public static void ReflectSpeedCircle2(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Speed2)
        {
            DotProduct = Vector2.Dot(Speed2, CurrentGeometry.SegmentVector);
            Component1.X = DotProduct * CurrentGeometry.SegmentVector.X;
            Component1.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(Speed2, CurrentGeometry.PerpendicularVector);
            Component2.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            Component2.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed2.X = Component2.X - Component1.X;
            Speed2.Y = Component2.Y - Component1.Y;
        }

        /// <summary>
        /// Unlike the circle-circle mirror, this one keeps the part along SegmentVector and
        /// reverses the part along PerpendicularVector. It does this for the circle and both end
        /// points. Example: SegmentVector (1,0), PerpendicularVector (0,1), speed (3,2) becomes
        /// (3,-2).
        /// </summary>
        public static void ReflectSpeedSegmentCircle(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Speed1, ref Vector2 Speed2, ref Vector2 Speed3)
        {
            DotProduct = Vector2.Dot(CurrentGeometry.SegmentVector, Speed1);
            SegmentComponent.X = DotProduct * CurrentGeometry.SegmentVector.X;
            SegmentComponent.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed1);
            PerpendicularComponent.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            PerpendicularComponent.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            // The along-segment part minus the perpendicular part flips only the motion across the
            // segment.
            Speed1.X = SegmentComponent.X - PerpendicularComponent.X;
            Speed1.Y = SegmentComponent.Y - PerpendicularComponent.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.SegmentVector, Speed2);
            SegmentComponent.X = DotProduct * CurrentGeometry.SegmentVector.X;
            SegmentComponent.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed2);
            PerpendicularComponent.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            PerpendicularComponent.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed2.X = SegmentComponent.X - PerpendicularComponent.X;
            Speed2.Y = SegmentComponent.Y - PerpendicularComponent.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.SegmentVector, Speed3);
            SegmentComponent.X = DotProduct * CurrentGeometry.SegmentVector.X;
            SegmentComponent.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed3);
            PerpendicularComponent.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            PerpendicularComponent.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed3.X = SegmentComponent.X - PerpendicularComponent.X;
            Speed3.Y = SegmentComponent.Y - PerpendicularComponent.Y;
        }

        /// <summary>
        /// Applies the segment-contact mirror to the circle's speed alone, leaving the end points'
        /// speeds untouched.
        /// </summary>
        public static void ReflectSpeedCircle(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Speed1)
        {
            DotProduct = Vector2.Dot(CurrentGeometry.SegmentVector, Speed1);
            SegmentComponent.X = DotProduct * CurrentGeometry.SegmentVector.X;
            SegmentComponent.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed1);
            PerpendicularComponent.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            PerpendicularComponent.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed1.X = SegmentComponent.X - PerpendicularComponent.X;
            Speed1.Y = SegmentComponent.Y - PerpendicularComponent.Y;
        }

        /// <summary>
        /// Applies the segment-contact mirror to both end-point speeds and leaves the circle's
        /// speed alone.
        /// </summary>
        public static void ReflectSpeedSegment(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Speed2, ref Vector2 Speed3)
        {
            DotProduct = Vector2.Dot(CurrentGeometry.SegmentVector, Speed2);
            SegmentComponent.X = DotProduct * CurrentGeometry.SegmentVector.X;
            SegmentComponent.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed2);
            PerpendicularComponent.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            PerpendicularComponent.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed2.X = SegmentComponent.X - PerpendicularComponent.X;
            Speed2.Y = SegmentComponent.Y - PerpendicularComponent.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.SegmentVector, Speed3);
            SegmentComponent.X = DotProduct * CurrentGeometry.SegmentVector.X;
            SegmentComponent.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            DotProduct = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed3);
            PerpendicularComponent.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
            PerpendicularComponent.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            Speed3.X = SegmentComponent.X - PerpendicularComponent.X;
            Speed3.Y = SegmentComponent.Y - PerpendicularComponent.Y;
        }

        /// <summary>
        /// Exchanges the speeds' parts along SegmentVector with mass-weighted formulas. Example:
        /// equal radii (masses 1 and 1), SegmentVector (1,0), Speed1 (2,0), Speed2 (0,0). Speed1
        /// becomes (1*2 - 1*2 + 0)/2 = 0 and Speed2 becomes (0 - 0 + 2*1*2)/2 = 2, so the moving
        /// circle stops and the resting one takes its speed.
        /// </summary>
        public static void ElasticCollisionCircles(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Speed1, ref Vector2 Speed2)
        {
            // Both projections are taken before either speed is overwritten. Each new speed
            // depends on the other body's old component.
            DotProduct1 = Vector2.Dot(CurrentGeometry.SegmentVector, Speed1);
            DotProduct2 = Vector2.Dot(CurrentGeometry.SegmentVector, Speed2);
            Component1.X = DotProduct1 * CurrentGeometry.SegmentVector.X;
            Component1.Y = DotProduct1 * CurrentGeometry.SegmentVector.Y;
            Component2.X = DotProduct2 * CurrentGeometry.SegmentVector.X;
            Component2.Y = DotProduct2 * CurrentGeometry.SegmentVector.Y;
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = CurrentGeometry.Radius2 * CurrentGeometry.Radius2;
            MassSum = Mass1 + Mass2;
            // New Speed1 = (Mass1 times the old speed, minus Mass2 times its own along part, plus
            // twice Mass2 times the other's along part) divided by the mass sum. Speed2 uses the
            // same pattern with the roles swapped.
            Speed1.X = (Mass1 * Speed1.X - Mass2 * Component1.X + 2 * Mass2 * Component2.X) / MassSum;
            Speed1.Y = (Mass1 * Speed1.Y - Mass2 * Component1.Y + 2 * Mass2 * Component2.Y) / MassSum;
            Speed2.X = (Mass2 * Speed2.X - Mass1 * Component2.X + 2 * Mass1 * Component1.X) / MassSum;
            Speed2.Y = (Mass2 * Speed2.Y - Mass1 * Component2.Y + 2 * Mass1 * Component1.Y) / MassSum;
        }

        /// <summary>
        /// Three-body version of the exchange along PerpendicularVector: the circle and the
        /// segment's two end points. Example: masses 1, 1, 1, PerpendicularVector (0,1), circle
        /// speed (0,3) and end points at rest. The circle ends at (0,-1) and each end point at
        /// (0,2). The total along the perpendicular stays 3, and the sum of squares stays 9.
        /// </summary>
        public static void ElasticCollisionCircleSegment(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Speed1, ref Vector2 Speed2, float Radius2, ref Vector2 Speed3, float Radius3)
        {
            // All three projections are captured first, because each later assignment reads the
            // other bodies' old components.
            DotProduct1 = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed1);
            DotProduct2 = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed2);
            DotProduct3 = Vector2.Dot(CurrentGeometry.PerpendicularVector, Speed3);
            Component1.X = DotProduct1 * CurrentGeometry.PerpendicularVector.X;
            Component1.Y = DotProduct1 * CurrentGeometry.PerpendicularVector.Y;
            Component2.X = DotProduct2 * CurrentGeometry.PerpendicularVector.X;
            Component2.Y = DotProduct2 * CurrentGeometry.PerpendicularVector.Y;
            Component3.X = DotProduct3 * CurrentGeometry.PerpendicularVector.X;
            Component3.Y = DotProduct3 * CurrentGeometry.PerpendicularVector.Y;
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = Radius2 * Radius2;
            Mass3 = Radius3 * Radius3;
            MassSum = Mass1 + Mass2 + Mass3;
            // Each body subtracts its own component times the other two masses and adds twice each
            // other body's mass times that body's component, all over the total mass.
            Speed1.X = (Mass1 * Speed1.X - (Mass2 + Mass3) * Component1.X + 2 * Mass2 * Component2.X + 2 * Mass3 * Component3.X) / MassSum;
            Speed1.Y = (Mass1 * Speed1.Y - (Mass2 + Mass3) * Component1.Y + 2 * Mass2 * Component2.Y + 2 * Mass3 * Component3.Y) / MassSum;
            Speed2.X = (Mass2 * Speed2.X - (Mass1 + Mass3) * Component2.X + 2 * Mass1 * Component1.X + 2 * Mass3 * Component3.X) / MassSum;
            Speed2.Y = (Mass2 * Speed2.Y - (Mass1 + Mass3) * Component2.Y + 2 * Mass1 * Component1.Y + 2 * Mass3 * Component3.Y) / MassSum;
            Speed3.X = (Mass3 * Speed3.X - (Mass2 + Mass1) * Component3.X + 2 * Mass1 * Component1.X + 2 * Mass2 * Component2.X) / MassSum;
            Speed3.Y = (Mass3 * Speed3.Y - (Mass2 + Mass1) * Component3.Y + 2 * Mass1 * Component1.Y + 2 * Mass2 * Component2.Y) / MassSum;
        }

        /// <summary>
        /// Stops each circle from accelerating into the other. A push is passed on as an equal
        /// force, so it is scaled by the mass ratio. Example: masses 1 and 4, SegmentVector (1,0),
        /// PerpendicularVector (0,1), Acceleration1 (4,1), Acceleration2 (0,0). Acceleration2 gains
        /// 4*(1/4) = 1 along x, and Acceleration1 keeps only (0,1).
        /// </summary>
        public static void SurfaceCollisionCircles(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration1, ref Vector2 Acceleration2)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = CurrentGeometry.Radius2 * CurrentGeometry.Radius2;
            MassSum = Mass1 + Mass2;
            DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.SegmentVector);
            // A positive projection means circle 1 accelerates along SegmentVector. After the
            // transfer, circle 1 keeps only its perpendicular part.
            if (DotProduct > 0)
            {
                // A zero radius makes this mass ratio divide by zero.
                Acceleration2.X += DotProduct * CurrentGeometry.SegmentVector.X * (Mass1 / Mass2);
                Acceleration2.Y += DotProduct * CurrentGeometry.SegmentVector.Y * (Mass1 / Mass2);
                DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.PerpendicularVector);
                Acceleration1.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Acceleration1.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
            // This check sees Acceleration2 after any transfer above. A push just received from
            // circle 1 can make the projection non-negative, and the back-transfer is then
            // skipped.
            DotProduct = Vector2.Dot(Acceleration2, CurrentGeometry.SegmentVector);
            if (DotProduct < 0)
            {
                Acceleration1.X += DotProduct * CurrentGeometry.SegmentVector.X * (Mass2 / Mass1);
                Acceleration1.Y += DotProduct * CurrentGeometry.SegmentVector.Y * (Mass2 / Mass1);
                DotProduct = Vector2.Dot(Acceleration2, CurrentGeometry.PerpendicularVector);
                Acceleration2.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Acceleration2.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
        }

        /// <summary>
        /// Same acceleration handling as the other overload. It then also strips from each speed
        /// any part heading into the other circle. Speeds are only cut; nothing is passed between
        /// the bodies.
        /// </summary>
        public static void SurfaceCollisionCircles(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration1, ref Vector2 Speed1, ref Vector2 Acceleration2, ref Vector2 Speed2)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = CurrentGeometry.Radius2 * CurrentGeometry.Radius2;
            MassSum = Mass1 + Mass2;
            DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.SegmentVector);
            if (DotProduct > 0)
            {
                Acceleration2.X += DotProduct * CurrentGeometry.SegmentVector.X * (Mass1 / Mass2);
                Acceleration2.Y += DotProduct * CurrentGeometry.SegmentVector.Y * (Mass1 / Mass2);
                DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.PerpendicularVector);
                Acceleration1.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Acceleration1.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
            DotProduct = Vector2.Dot(Acceleration2, CurrentGeometry.SegmentVector);
            if (DotProduct < 0)
            {
                Acceleration1.X += DotProduct * CurrentGeometry.SegmentVector.X * (Mass2 / Mass1);
                Acceleration1.Y += DotProduct * CurrentGeometry.SegmentVector.Y * (Mass2 / Mass1);
                DotProduct = Vector2.Dot(Acceleration2, CurrentGeometry.PerpendicularVector);
                Acceleration2.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Acceleration2.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
            // Speed1 moving along SegmentVector is cut to its perpendicular part, and Speed2
            // moving against it is cut the same way.
            DotProduct = Vector2.Dot(Speed1, CurrentGeometry.SegmentVector);
            if (DotProduct > 0)
            {
                DotProduct = Vector2.Dot(Speed1, CurrentGeometry.PerpendicularVector);
                Speed1.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Speed1.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
            DotProduct = Vector2.Dot(Speed2, CurrentGeometry.SegmentVector);
            if (DotProduct < 0)
            {
                DotProduct = Vector2.Dot(Speed2, CurrentGeometry.PerpendicularVector);
                Speed2.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Speed2.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
        }

        /// <summary>
        /// Blocks only circle 1: a positive part along SegmentVector is dropped and nothing is
        /// passed to the other circle.
        /// </summary>
        public static void SurfaceCollisionCircle(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration1)
        {
            DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.SegmentVector);
            if (DotProduct > 0)
            {
                DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.PerpendicularVector);
                Acceleration1.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Acceleration1.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
        }

        /// <summary>
        /// Like the one-argument SurfaceCollisionCircle, but the same cut is also applied to
        /// Speed1.
        /// </summary>
        public static void SurfaceCollisionCircle(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration1, ref Vector2 Speed1)
        {
            DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.SegmentVector);
            if (DotProduct > 0)
            {
                DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.PerpendicularVector);
                Acceleration1.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Acceleration1.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
            DotProduct = Vector2.Dot(Speed1, CurrentGeometry.SegmentVector);
            if (DotProduct > 0)
            {
                DotProduct = Vector2.Dot(Speed1, CurrentGeometry.PerpendicularVector);
                Speed1.X = DotProduct * CurrentGeometry.PerpendicularVector.X;
                Speed1.Y = DotProduct * CurrentGeometry.PerpendicularVector.Y;
            }
        }

        /// <summary>
        /// Circle-segment form of the contact blocking. Pushes are exchanged along
        /// PerpendicularVector, and the segment is treated as one body whose mass is the sum of its
        /// two end-point masses.
        /// </summary>
        public static void SurfaceCollisionCircleSegment(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration1, ref Vector2 Acceleration2, float Radius2, ref Vector2 Acceleration3, float Radius3)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = Radius2 * Radius2 + Radius3 * Radius3;
            MassSum = Mass1 + Mass2;
            // The circle is separated toward Sign times PerpendicularVector, so a projection with
            // the opposite sign points from the circle toward the segment.
            int Sign = CurrentGeometry.PerpendicularDistance >= 0 ? 1 : -1;
            DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.PerpendicularVector);
            // Example: masses 1 for the circle and 2 for the segment, PerpendicularVector (0,1),
            // Sign 1, circle acceleration (2,-3). Each end point gains -3*(1/2) = -1.5 along y,
            // and the circle keeps only its along-segment part.
            if (DotProduct * Sign < 0)
            {
                // Both end points get the same full share, so the segment is pushed without
                // turning.
                Acceleration2.X += DotProduct * CurrentGeometry.PerpendicularVector.X * (Mass1 / Mass2);
                Acceleration2.Y += DotProduct * CurrentGeometry.PerpendicularVector.Y * (Mass1 / Mass2);
                Acceleration3.X += DotProduct * CurrentGeometry.PerpendicularVector.X * (Mass1 / Mass2);
                Acceleration3.Y += DotProduct * CurrentGeometry.PerpendicularVector.Y * (Mass1 / Mass2);
                DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.SegmentVector);
                Acceleration1.X = DotProduct * CurrentGeometry.SegmentVector.X;
                Acceleration1.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            }
            // The segment pushes back when its end points, weighted by mass, accelerate toward
            // the circle's side, and both end points keep only their part along the segment.
            DotProduct = (Radius2 * Radius2 * Vector2.Dot(Acceleration2, CurrentGeometry.PerpendicularVector) + Radius3 * Radius3 * Vector2.Dot(Acceleration3, CurrentGeometry.PerpendicularVector)) / Mass2;
            // A mass-weighted push toward the circle side is passed to the circle with the inverse
            // ratio, Mass2/Mass1.
            if (DotProduct * Sign > 0)
            {
                Acceleration1.X += DotProduct * CurrentGeometry.PerpendicularVector.X * (Mass2 / Mass1);
                Acceleration1.Y += DotProduct * CurrentGeometry.PerpendicularVector.Y * (Mass2 / Mass1);
                DotProduct = Vector2.Dot(Acceleration2, CurrentGeometry.SegmentVector);
                Acceleration2.X = DotProduct * CurrentGeometry.SegmentVector.X;
                Acceleration2.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
                DotProduct = Vector2.Dot(Acceleration3, CurrentGeometry.SegmentVector);
                Acceleration3.X = DotProduct * CurrentGeometry.SegmentVector.X;
                Acceleration3.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            }
        }

        /// <summary>
        /// Same as the other SurfaceCollisionCircleSegment overload, plus a final cut of the
        /// circle's speed. End-point speeds are not touched.
        /// </summary>
        public static void SurfaceCollisionCircleSegment(CircleSegmentIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration1, ref Vector2 Speed1, ref Vector2 Acceleration2, float Radius2, ref Vector2 Acceleration3, float Radius3)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = Radius2 * Radius2 + Radius3 * Radius3;
            MassSum = Mass1 + Mass2;
            int Sign = CurrentGeometry.PerpendicularDistance >= 0 ? 1 : -1;
            DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.PerpendicularVector);
            if (DotProduct * Sign < 0)
            {
                Acceleration2.X += DotProduct * CurrentGeometry.PerpendicularVector.X * (Mass1 / Mass2);
                Acceleration2.Y += DotProduct * CurrentGeometry.PerpendicularVector.Y * (Mass1 / Mass2);
                Acceleration3.X += DotProduct * CurrentGeometry.PerpendicularVector.X * (Mass1 / Mass2);
                Acceleration3.Y += DotProduct * CurrentGeometry.PerpendicularVector.Y * (Mass1 / Mass2);
                DotProduct = Vector2.Dot(Acceleration1, CurrentGeometry.SegmentVector);
                Acceleration1.X = DotProduct * CurrentGeometry.SegmentVector.X;
                Acceleration1.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            }
            // Mass-weighted mean of the end points' perpendicular accelerations. Example: radii 1
            // and 1 with projections 2 and 0 give (2 + 0)/2 = 1.
            DotProduct = (Radius2 * Radius2 * Vector2.Dot(Acceleration2, CurrentGeometry.PerpendicularVector) + Radius3 * Radius3 * Vector2.Dot(Acceleration3, CurrentGeometry.PerpendicularVector)) / Mass2;
            if (DotProduct * Sign > 0)
            {
                Acceleration1.X += DotProduct * CurrentGeometry.PerpendicularVector.X * (Mass2 / Mass1);
                Acceleration1.Y += DotProduct * CurrentGeometry.PerpendicularVector.Y * (Mass2 / Mass1);
                DotProduct = Vector2.Dot(Acceleration2, CurrentGeometry.SegmentVector);
                Acceleration2.X = DotProduct * CurrentGeometry.SegmentVector.X;
                Acceleration2.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
                DotProduct = Vector2.Dot(Acceleration3, CurrentGeometry.SegmentVector);
                Acceleration3.X = DotProduct * CurrentGeometry.SegmentVector.X;
                Acceleration3.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            }
            // A circle speed heading toward the segment is reduced to its part along the segment.
            DotProduct = Vector2.Dot(Speed1, CurrentGeometry.PerpendicularVector);
            if (DotProduct * Sign < 0)
            {
                DotProduct = Vector2.Dot(Speed1, CurrentGeometry.SegmentVector);
                Speed1.X = DotProduct * CurrentGeometry.SegmentVector.X;
                Speed1.Y = DotProduct * CurrentGeometry.SegmentVector.Y;
            }
        }

        /// <summary>
        /// Spring that pulls or pushes only the second circle. Force = Elasticity times
        /// (RadialDistance minus Distance), and it is divided by Mass2. Example: Elasticity 2,
        /// RadialDistance 5, Distance 3, Radius2 2 (mass 4) give Force 4. Acceleration2 gains -1
        /// times SegmentVector.
        /// </summary>
        public static void UnaryElasticInteraction(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration2, float Elasticity, float Distance)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = CurrentGeometry.Radius2 * CurrentGeometry.Radius2;
            Force = Elasticity * (CurrentGeometry.RadialDistance - Distance);
            AccelerationScalar1 = Force / Mass1;
            // The minus sign sends a stretched link's pull against SegmentVector, and a compressed
            // link (RadialDistance below Distance) pushes along it.
            AccelerationScalar2 = -Force / Mass2;
            Acceleration2.X += AccelerationScalar2 * CurrentGeometry.SegmentVector.X;
            Acceleration2.Y += AccelerationScalar2 * CurrentGeometry.SegmentVector.Y;
        }

        /// <summary>
        /// Two-sided spring: equal and opposite forces along SegmentVector, each divided by its own
        /// mass. Example: Force 4 with radii 1 and 2 adds 4 times SegmentVector to Acceleration1
        /// and -1 times SegmentVector to Acceleration2.
        /// </summary>
        public static void BinaryElasticInteraction(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Acceleration1, ref Vector2 Acceleration2, float Elasticity, float Distance)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = CurrentGeometry.Radius2 * CurrentGeometry.Radius2;
            Force = Elasticity * (CurrentGeometry.RadialDistance - Distance);
            AccelerationScalar1 = Force / Mass1;
            AccelerationScalar2 = -Force / Mass2;
            Acceleration1.X += AccelerationScalar1 * CurrentGeometry.SegmentVector.X;
            Acceleration1.Y += AccelerationScalar1 * CurrentGeometry.SegmentVector.Y;
            Acceleration2.X += AccelerationScalar2 * CurrentGeometry.SegmentVector.X;
            Acceleration2.Y += AccelerationScalar2 * CurrentGeometry.SegmentVector.Y;
        }

        /// <summary>
        /// Holds two circles at exactly Distance apart in one step. It corrects positions, then
        /// speeds, then accelerations, and each uses the geometry as given, without measuring again
        /// after the move.
        /// </summary>
        public static void HardDistanceInteraction(CircleCircleIntersectionGeometry CurrentGeometry, ref Vector2 Position1, ref Vector2 Speed1, ref Vector2 Acceleration1, ref Vector2 Position2, ref Vector2 Speed2, ref Vector2 Acceleration2, float Distance)
        {
            Mass1 = CurrentGeometry.Radius1 * CurrentGeometry.Radius1;
            Mass2 = CurrentGeometry.Radius2 * CurrentGeometry.Radius2;
            MassSum = Mass1 + Mass2;
            // Positive when the circles are closer than Distance. Positions then move apart, and a
            // negative value pulls them together. Example: Distance 3, RadialDistance 2.5, masses
            // 1 and 4: Position1 moves 0.4 and Position2 moves 0.1, for a total of 0.5.
            DeltaDistance = Distance - CurrentGeometry.RadialDistance;
            Distance1 = DeltaDistance * (Mass2 / MassSum);
            Distance2 = DeltaDistance * (Mass1 / MassSum);
            Position1.X -= Distance1 * CurrentGeometry.SegmentVector.X;
            Position1.Y -= Distance1 * CurrentGeometry.SegmentVector.Y;
            Position2.X += Distance2 * CurrentGeometry.SegmentVector.X;
            Position2.Y += Distance2 * CurrentGeometry.SegmentVector.Y;
            DotProduct1 = Vector2.Dot(Speed1, CurrentGeometry.SegmentVector);
            DotProduct2 = Vector2.Dot(Speed2, CurrentGeometry.SegmentVector);
            // Both circles get the mass-weighted mean of their along-segment speeds, and their
            // perpendicular parts are kept. Example: masses 1 and 4 with along speeds 5 and 0 give
            // (5 + 0)/5 = 1 each.
            SpeedScalar = (Mass1 * DotProduct1 + Mass2 * DotProduct2) / MassSum;
            // SpeedScalar is computed from both old speeds before either is overwritten.
            DotProduct1 = Vector2.Dot(Speed1, CurrentGeometry.PerpendicularVector);
            Speed1.X = DotProduct1 * CurrentGeometry.PerpendicularVector.X;
            Speed1.Y = DotProduct1 * CurrentGeometry.PerpendicularVector.Y;
            Speed1.X += SpeedScalar * CurrentGeometry.SegmentVector.X;
            Speed1.Y += SpeedScalar * CurrentGeometry.SegmentVector.Y;
            DotProduct1 = Vector2.Dot(Speed2, CurrentGeometry.PerpendicularVector);
            Speed2.X = DotProduct1 * CurrentGeometry.PerpendicularVector.X;
            Speed2.Y = DotProduct1 * CurrentGeometry.PerpendicularVector.Y;
            Speed2.X += SpeedScalar * CurrentGeometry.SegmentVector.X;
            Speed2.Y += SpeedScalar * CurrentGeometry.SegmentVector.Y;
            // Each acceleration keeps its perpendicular part and takes the other circle's
            // along-segment part. Component1 is saved before Acceleration1 is overwritten so the
            // swap can use it.
            DotProduct1 = Vector2.Dot(Acceleration1, CurrentGeometry.SegmentVector);
            DotProduct2 = Vector2.Dot(Acceleration1, CurrentGeometry.PerpendicularVector);
            Component1.X = DotProduct1 * CurrentGeometry.SegmentVector.X;
            Component1.Y = DotProduct1 * CurrentGeometry.SegmentVector.Y;
            Acceleration1.X = DotProduct2 * CurrentGeometry.PerpendicularVector.X;
            Acceleration1.Y = DotProduct2 * CurrentGeometry.PerpendicularVector.Y;
            DotProduct1 = Vector2.Dot(Acceleration2, CurrentGeometry.SegmentVector);
            DotProduct2 = Vector2.Dot(Acceleration2, CurrentGeometry.PerpendicularVector);
            Component2.X = DotProduct1 * CurrentGeometry.SegmentVector.X;
            Component2.Y = DotProduct1 * CurrentGeometry.SegmentVector.Y;
            Acceleration2.X = DotProduct2 * CurrentGeometry.PerpendicularVector.X;
            Acceleration2.Y = DotProduct2 * CurrentGeometry.PerpendicularVector.Y;
            Acceleration1.X += Component2.X;
            Acceleration1.Y += Component2.Y;
            Acceleration2.X += Component1.X;
            Acceleration2.Y += Component1.Y;
        }

        /// <summary>
        /// Angle in [0, 2π) of the vector (AdjacentSide, OppositeSide), measured from the positive
        /// x axis toward positive y. For nonzero input it matches Math.Atan2 moved into that range.
        /// Example: (-1, 1) gives π - atan(1) = 3π/4, and (1, -1) gives 2π - π/4 = 7π/4.
        /// </summary>
        public static float GetRealAngle(float AdjacentSide, float OppositeSide)
        {
            float RealAngle = 0;

            // On the y axis no division is possible. Zero or negative OppositeSide falls into the
            // else branch, so (0, 0) returns 3π/2.
            if (AdjacentSide == 0)
            {
                if (OppositeSide > 0)
                {
                    RealAngle = MathHelper.PiOver2;
                }
                else
                {
                    RealAngle = 3 * MathHelper.PiOver2;
                }
            }
            else
            {
                // On the x axis the result is exactly 0 or π.
                if (OppositeSide == 0)
                {
                    if (AdjacentSide > 0)
                    {
                        RealAngle = 0;
                    }
                    else
                    {
                        RealAngle = (float)Math.PI;
                    }
                }
                else
                {
                    // Atan of the absolute ratio gives the angle to the nearest part of the x
                    // axis, which is then placed in the right quadrant.
                    if (AdjacentSide > 0 && OppositeSide > 0)
                    {
                        RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                        RealAngle += 0;
                    }
                    else
                    {
                        if (AdjacentSide > 0 && OppositeSide < 0)
                        {
                            RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                            RealAngle = MathHelper.TwoPi - RealAngle;
                        }
                        else
                        {
                            if (AdjacentSide < 0 && OppositeSide > 0)
                            {
                                RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                                RealAngle = (float)Math.PI - RealAngle;
                            }
                            else
                            {
                                // If either input is NaN, every comparison above is false and the
                                // result stays 0.
                                if (AdjacentSide < 0 && OppositeSide < 0)
                                {
                                    RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                                    RealAngle = (float)Math.PI + RealAngle;
                                }
                            }
                        }
                    }
                }
            }

            return RealAngle;
        }

        /// <summary>
        /// Same quadrant logic as the two-float GetRealAngle, with Slope.X as the adjacent side and
        /// Slope.Y as the opposite side. A zero vector gives 3π/2 and a NaN component gives 0.
        /// </summary>
        public static float GetRealAngle(Vector2 Slope)
        {
            float RealAngle = 0;

            if (Slope.X == 0)
            {
                if (Slope.Y > 0)
                {
                    RealAngle = MathHelper.PiOver2;
                }
                else
                {
                    RealAngle = 3 * MathHelper.PiOver2;
                }
            }
            else
            {
                if (Slope.Y == 0)
                {
                    if (Slope.X > 0)
                    {
                        RealAngle = 0;
                    }
                    else
                    {
                        RealAngle = (float)Math.PI;
                    }
                }
                else
                {
                    if (Slope.X > 0 && Slope.Y > 0)
                    {
                        RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                        RealAngle += 0;
                    }
                    else
                    {
                        if (Slope.X > 0 && Slope.Y < 0)
                        {
                            RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                            RealAngle = MathHelper.TwoPi - RealAngle;
                        }
                        else
                        {
                            // Second quadrant: π minus the reference angle. Example: (-2, 2) gives
                            // π - π/4 = 3π/4.
                            if (Slope.X < 0 && Slope.Y > 0)
                            {
                                RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                                RealAngle = (float)Math.PI - RealAngle;
                            }
                            else
                            {
                                // Third quadrant: π plus the reference angle. Example: (-1, -1)
                                // gives 5π/4.
                                if (Slope.X < 0 && Slope.Y < 0)
                                {
                                    RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                                    RealAngle = (float)Math.PI + RealAngle;
                                }
                            }
                        }
                    }
                }
            }

            return RealAngle;
        }
    }
}
