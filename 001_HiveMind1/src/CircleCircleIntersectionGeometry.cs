/*
 * Scratch geometry for two circles: SetReferentialGeometry copies the centres and radii, then
 * ComputeBinaryGeometry derives their distance, the overlap depth, a unit direction from the first
 * centre to the second and its perpendicular.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HiveMind1
{
	public class CircleCircleIntersectionGeometry
	{
		public Vector2 Center1;
		public float Radius1;
		public Vector2 Center2;
		public float Radius2;
		public Vector2 SegmentVector;
		public Vector2 PerpendicularVector;
		public float RadiusSum;
		public float RadialDistance;
		public float IntersectionDistance;
		public bool CollisionPossible;


		public CircleCircleIntersectionGeometry () { }
	
		public void SetReferentialGeometry(ref Vector2 Center1, ref float Radius1,
			ref Vector2 Center2, ref float Radius2) {
			this.Center1.X = Center1.X;
			this.Center1.Y = Center1.Y;
			this.Radius1 = Radius1;
			this.Center2.X = Center2.X;
			this.Center2.Y = Center2.Y;
			this.Radius2 = Radius2;
		}

		public void ComputeBinaryGeometry () {
			SegmentVector.X = Center2.X - Center1.X;
			SegmentVector.Y = Center2.Y - Center1.Y;
			RadialDistance = SegmentVector.Length();
			RadiusSum = Radius1 + Radius2;
			// Positive means overlap: radii 2 and 3 with centres 4 apart give 1.
			IntersectionDistance = RadiusSum - RadialDistance;
			// Coincident centres cannot be normalized, so a diagonal stands in; the distance above
			// was already taken as 0.
			if (SegmentVector.X == 0f && SegmentVector.Y == 0f) {
				SegmentVector.X = 1f;
				SegmentVector.Y = 1f;
			}
			SegmentVector.Normalize();
			PerpendicularVector.X = SegmentVector.Y;
			PerpendicularVector.Y = -SegmentVector.X;
		}
	}
}
