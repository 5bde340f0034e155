/*
 * Scratch geometry for a circle against the line through P1 and P2. After SetReferentialGeometry
 * copies the inputs, ComputeBinaryGeometry projects the centre onto that line. This gives the
 * centre's distance along the line from P1, its signed and absolute distance from the line, and
 * how far the circle reaches past it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HiveMind1
{
	public class CircleSegmentIntersectionGeometry
	{
		public Vector2 Center1;
		public float Radius1;
		public Vector2 P1;
		public Vector2 P2;
		public Vector2 SegmentVector;
		public Vector2 PerpendicularVector;
		public float SegmentDistance;
		public float PerpendicularDistance;
		public float IntersectionDistance;
		public Vector2 P1ToCenter;
		public float SegmentScalar;
		public float CenterToSegmentDistance;
		public bool CollisionPossible;


		public CircleSegmentIntersectionGeometry () { }

		public void SetReferentialGeometry(ref Vector2 Center1, ref float Radius1, ref Vector2 P1, ref Vector2 P2) {
			this.Center1.X = Center1.X;
			this.Center1.Y = Center1.Y;
			this.Radius1 = Radius1;
			this.P1.X = P1.X;
			this.P1.Y = P1.Y;
			this.P2.X = P2.X;
			this.P2.Y = P2.Y;
		}

		public void ComputeBinaryGeometry () {
			SegmentVector.X = P2.X - P1.X;
			SegmentVector.Y = P2.Y - P1.Y;
			P1ToCenter.X = Center1.X - P1.X;
			P1ToCenter.Y = Center1.Y - P1.Y;
			// Equal endpoints cannot be normalized, so a diagonal stands in and SegmentScalar
			// becomes about 1.414 rather than 0.
			if (SegmentVector.X == 0f && SegmentVector.Y == 0f) {
				SegmentVector.X = 1f;
				SegmentVector.Y = 1f;
			}
			SegmentScalar = SegmentVector.Length();
			SegmentVector.Normalize();
			PerpendicularVector.X = SegmentVector.Y;
			PerpendicularVector.Y = -SegmentVector.X;
			SegmentDistance = Vector2.Dot(P1ToCenter, SegmentVector);
			// The sign tells which side of the line the centre lies on. For example, P1 at (0,0),
			// P2 at (2,0) and centre (1,-3) give 3.
			PerpendicularDistance = Vector2.Dot(P1ToCenter, PerpendicularVector);
			CenterToSegmentDistance = Math.Abs(PerpendicularDistance);
			// Positive means the circle crosses the line; the endpoints do not limit this value.
			IntersectionDistance = Radius1 - CenterToSegmentDistance;
		}	
	}
}
