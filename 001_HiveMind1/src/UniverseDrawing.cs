using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace HiveMind1
{
	public class UniverseDrawing
	{
		// Internal Universe "Properties"
		internal Universe CurrentUniverse;
		internal EntitySpace EntitySpaceReference;
		
		// Graphics "Properties".
		public Point ScreenDimensions;
		public Rectangle ScreenSafeZone;
		public Rectangle ViewRectangle;	// The viewing area according to current zoom
		public SpriteBatch spriteBatch;
	
		// Coordinate Systems "Properties"
		public Vector2 CoordinateCenter;
		public float UpDistance;
		public float DownDistance;
		public float RightDistance;
		public float LeftDistance;
		
		// Drawing Addresses in Entity File
		private List<EntityDrawingModel> DrawingModelsList;
			
		public UniverseDrawing()
		{
			DrawingModelsList = new List<EntityDrawingModel>();
		}
		
		// Restore this family for new use; reset all but universe, so we can only restart universe when activating our Density again;
		public void Reset()
		{
			DrawingModelsList.Clear();
		}
		
		public void Destroy()
		{
			DrawingModelsList.Clear();
			DrawingModelsList = null;
		}
		
		// Save the drawing model and link it to its entity family
		public void AddEntityDrawingModel(EntityDrawingModel DrawingModel)
		{
			DrawingModel.CurrentUniverse = CurrentUniverse;
			DrawingModel.CurrentUniverseDrawing = this;
			// EntityFamilyName is used as an index, so the family must already exist in the entity
			// space before its model is added.
			DrawingModel.EntityFamilyReference = EntitySpaceReference.EntityFamilies[DrawingModel.EntityFamilyName];
			// Screen values are copied into the model when it is added; later changes here do not
			// reach models already added.
			DrawingModel.ScreenDimensions = ScreenDimensions;
			DrawingModel.ScreenSafeZone = ScreenSafeZone;
			DrawingModel.spriteBatch = spriteBatch;
			DrawingModelsList.Add(DrawingModel);
		}

		// Draw all models
		public void DrawEntities()
		{
			foreach(EntityDrawingModel DrawingModel in DrawingModelsList)
			{
				// Hidden families and families with no active entities are skipped without
				// computing any drawing properties.
				if(DrawingModel.EntityFamilyReference.IsVisible && DrawingModel.EntityFamilyReference.ActiveEntitiesCount>0)
				{
					DrawingModel.DrawEntities();
				}
			}
		}
		
		public void GetDrawingCoordinates(ref Vector2 ScreenPos, ref Vector2 CoordinatePos)
		{
			// Only the left and down distances are used, so the result is relative to the camera
			// rather than to the world origin.
			CoordinatePos.X = ScreenPos.X - LeftDistance;
			CoordinatePos.Y = ScreenDimensions.Y - ScreenPos.Y - DownDistance;
		}
		
		// Possible Addition 1 - Inside Cameraland
		public bool InsideDrawingZone(ref Vector2 Position)
		{
			// Strict comparisons, so a position exactly on a view edge counts as outside.
			if(Position.X<CoordinateCenter.X+RightDistance && Position.X>CoordinateCenter.X-LeftDistance && Position.Y<CoordinateCenter.Y+UpDistance && Position.Y>CoordinateCenter.Y-DownDistance)
			{
				return true;
			}
			return false;
		}
	}
}
