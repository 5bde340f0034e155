using HiveMind1;
using Microsoft.Xna.Framework;
using Xunit;

namespace Infection.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void CircleCircleGivesOverlapAndPushDirection()
        {
            CircleCircleIntersectionGeometry Geometry = new CircleCircleIntersectionGeometry();
            Vector2 Center1 = new Vector2(0, 0), Center2 = new Vector2(4, 0);
            float Radius1 = 3, Radius2 = 2;
            Geometry.SetReferentialGeometry(ref Center1, ref Radius1, ref Center2, ref Radius2);
            Geometry.ComputeBinaryGeometry();
            Assert.Equal(4f, Geometry.RadialDistance, 4);
            Assert.Equal(1f, Geometry.IntersectionDistance, 4);
            Assert.Equal(new Vector2(1, 0), Geometry.SegmentVector);

            // Coinciding centres still give a unit direction to push apart.
            Geometry.SetReferentialGeometry(ref Center1, ref Radius1, ref Center1, ref Radius2);
            Geometry.ComputeBinaryGeometry();
            Assert.Equal(1f, Geometry.SegmentVector.Length(), 4);
            Assert.Equal(5f, Geometry.IntersectionDistance, 4);
        }

        [Fact]
        public void CircleSegmentMeasuresAlongAndAcrossTheLine()
        {
            CircleSegmentIntersectionGeometry Geometry = new CircleSegmentIntersectionGeometry();
            Vector2 Center = new Vector2(1, -3), P1 = new Vector2(0, 0), P2 = new Vector2(2, 0);
            float Radius = 4;
            Geometry.SetReferentialGeometry(ref Center, ref Radius, ref P1, ref P2);
            Geometry.ComputeBinaryGeometry();
            Assert.Equal(1f, Geometry.SegmentDistance, 4);
            Assert.Equal(2f, Geometry.SegmentScalar, 4);
            Assert.Equal(3f, Geometry.CenterToSegmentDistance, 4);
            Assert.Equal(1f, Geometry.IntersectionDistance, 4);
        }

        /// <summary>
        /// Circle of radius 4 at (1, Y) against the segment (0,0)-(2,0) with end points of radius
        /// 2 that both accelerate by EndAcceleration; gives the circle's and the end points'
        /// accelerations afterwards.
        /// </summary>
        private static Vector2[] SegmentPushesCircle(float Y, Vector2 EndAcceleration)
        {
            CircleSegmentIntersectionGeometry Geometry = new CircleSegmentIntersectionGeometry();
            Vector2 Center = new Vector2(1, Y), P1 = new Vector2(0, 0), P2 = new Vector2(2, 0);
            float Radius = 4;
            Geometry.SetReferentialGeometry(ref Center, ref Radius, ref P1, ref P2);
            Geometry.ComputeBinaryGeometry();
            Vector2 Acceleration1 = Vector2.Zero, Speed1 = Vector2.Zero;
            Vector2 Acceleration2 = EndAcceleration, Acceleration3 = EndAcceleration;
            Transformations.SurfaceCollisionCircleSegment(Geometry, ref Acceleration1, ref Speed1, ref Acceleration2, 2, ref Acceleration3, 2);
            // The acceleration-only overload gives the same accelerations.
            Vector2 Alone1 = Vector2.Zero, Alone2 = EndAcceleration, Alone3 = EndAcceleration;
            Transformations.SurfaceCollisionCircleSegment(Geometry, ref Alone1, ref Alone2, 2, ref Alone3, 2);
            Assert.Equal(new[] { Acceleration1, Acceleration2, Acceleration3 }, new[] { Alone1, Alone2, Alone3 });
            return new[] { Acceleration1, Acceleration2, Acceleration3 };
        }

        [Fact]
        public void SegmentPushesACircleOnEitherSideOnlyWhenMovingIntoIt()
        {
            // Moving into the circle, on either side: the circle takes the push (end mass 8 over
            // circle mass 16) and both end points stop across the segment.
            Assert.Equal(new[] { new Vector2(0, -0.5f), Vector2.Zero, Vector2.Zero }, SegmentPushesCircle(-3, new Vector2(0, -1)));
            Assert.Equal(new[] { new Vector2(0, 0.5f), Vector2.Zero, Vector2.Zero }, SegmentPushesCircle(3, new Vector2(0, 1)));
            // Moving away from the circle passes nothing on.
            Assert.Equal(new[] { Vector2.Zero, new Vector2(0, 1), new Vector2(0, 1) }, SegmentPushesCircle(-3, new Vector2(0, 1)));
        }

        [Fact]
        public void RigidLinkKeepsTheSharedSpeedAlongTheLink()
        {
            CircleCircleIntersectionGeometry Geometry = new CircleCircleIntersectionGeometry();
            Vector2 Position1 = new Vector2(0, 0), Position2 = new Vector2(100, 0);
            Vector2 Speed1 = new Vector2(4, 1), Speed2 = new Vector2(0, 1);
            Vector2 Acceleration1 = Vector2.Zero, Acceleration2 = Vector2.Zero;
            float Radius = 10;
            Geometry.SetReferentialGeometry(ref Position1, ref Radius, ref Position2, ref Radius);
            Geometry.ComputeBinaryGeometry();
            Transformations.HardDistanceInteraction(Geometry, ref Position1, ref Speed1, ref Acceleration1, ref Position2, ref Speed2, ref Acceleration2, 80);
            // Snapped to 80 apart; both move on along the link at the mean speed, 2, and keep
            // their own speed across it.
            Assert.Equal(80f, Vector2.Distance(Position1, Position2), 3);
            Assert.Equal(2f, Speed1.X, 3);
            Assert.Equal(2f, Speed2.X, 3);
            Assert.Equal(1f, Speed1.Y, 3);
            Assert.Equal(1f, Speed2.Y, 3);
        }
    }
}
