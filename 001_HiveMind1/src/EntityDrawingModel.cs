/*
 * Draws every active entity of one entity family through a SpriteBatch. A subclass overrides
 * GetDrawingProperties to fill the shared Drawing* fields, usually through one of the protected
 * SetDrawingProperties overloads. DrawEntities then walks the family's active entities, calls that
 * hook, checks IsVisible and issues the SpriteBatch.Draw overload that matches DrawingType. The
 * Drawing* fields are scratch state reused for every entity, so any value a draw type reads must
 * be set on each call or it carries over from the previous entity.
 * UniverseDrawing.AddEntityDrawingModel fills in the references, screen values and spriteBatch
 * before any drawing; the constructor sets only the family name and draw type.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HiveMind1
{
	/////////////////////////////////////////////////////////////////////////////////////
	// Specific version of a family of drawable entities
	// - Contains "CurrentUniverse", "EntityFamilyName", "EntityFamilyReference", "DrawingType" and "spriteBatch"
	// - Needs to implement "GetDrawingProperties(Entity CurrentEntity)" function
	// - Needs to take in an Entity and set up its own drawing properties;like texture, rectangle and color or origin, rotation in my current implementation
	// - For square-ish entities, as the target specific case of this class; use SetDrawingProperties(CenterPosition,Width,Height)
	// - For non-square object, or that need a specific origin, use SetDrawingProperties(texture,CenterPosition,Width,Height,Origin,Rotation)	
	// Other pressupositions
	// - Only one EntityFamilyName per EntityDrawingModel.
	// - If you want more than one, make different models for each one.
	// - Keep in mind is an abstract model, it needs more stuff, think of it as a constructor-togetter
	/////////////////////////////////////////////////////////////////////////////////////
	public class EntityDrawingModel
	{		
		public Universe CurrentUniverse;
		public UniverseDrawing CurrentUniverseDrawing;
		public EntityFamily EntityFamilyReference;
		/// <summary>
		/// Used by UniverseDrawing as the index into EntitySpace.EntityFamilies to find
		/// EntityFamilyReference.
		/// </summary>
		public int EntityFamilyName;
		public SpriteBatch spriteBatch;
		public DrawingTypes DrawingType;

		/// <summary>
		/// Copied from UniverseDrawing at registration. The Y flip and the rotated visibility test
		/// read this copy, while the full-screen overloads read
		/// CurrentUniverseDrawing.ScreenDimensions directly.
		/// </summary>
		public Point ScreenDimensions;
		public Rectangle ScreenSafeZone;
		public Texture2D DrawingTexture;
		public Rectangle DrawingSourceRectangle;
		public Rectangle DrawingDestinationRectangle;
		/// <summary>
		/// Origin and rotation are read only by the ROTATED_RECTANGLE draw call.
		/// </summary>
		public Vector2 DrawingOrigin;
		public float DrawingRotation;
		public Color DrawingColor;

		public EntityDrawingModel(int EntityFamilyName, DrawingTypes DrawingType)
		{
			this.EntityFamilyName = EntityFamilyName;
			this.DrawingType = DrawingType;
		}
		
		// Needs to get from Entity.Properties and make this drawing model specific properties
		protected virtual void GetDrawingProperties(Entity CurrentEntity){}

		// Function test
		public bool IsVisible()
		{
			// Starts as true, so a DrawingType with no case below is always drawn.
			bool result = true;
			switch (DrawingType)
			{
				case DrawingTypes.FIXED_RECTANGLE: result = DrawingDestinationRectangle.Intersects(CurrentUniverseDrawing.ViewRectangle); break;
				case DrawingTypes.CLOSEUP_RECTANGLE: result = DrawingDestinationRectangle.Intersects(CurrentUniverseDrawing.ViewRectangle); break;
				case DrawingTypes.ROTATED_RECTANGLE:
					// For rotated sprites, X and Y hold the pivot rather than the top-left corner,
					// so the sprite can reach up to its larger side in any direction. The screen
					// bounds are padded by that amount; for example, a 40x20 sprite counts as
					// visible while X is strictly between -40 and ScreenDimensions.X+40.
					float Diameter = Math.Max(DrawingDestinationRectangle.Width,DrawingDestinationRectangle.Height);
					result = DrawingDestinationRectangle.X<ScreenDimensions.X+Diameter &&  DrawingDestinationRectangle.X>-Diameter && 
								DrawingDestinationRectangle.Y<ScreenDimensions.Y+Diameter &&  DrawingDestinationRectangle.Y>-Diameter;
				break;
			}
			return result;
		}

		// Function that it is virtually intrinsic, as depends on the rectangle
		protected void SetDrawingProperties(Vector2 CenterPosition, float Width, float Height)
		{
			// This overload leaves DrawingTexture untouched, so the subclass must set the texture
			// itself.
			DrawingDestinationRectangle.Width = (int) Width;
			DrawingDestinationRectangle.Height = (int) Height;
			// World-to-screen conversion: shift by the camera center, add LeftDistance, then
			// subtract half the width to reach the top-left corner. With CenterPosition (100,50),
			// CoordinateCenter (0,0), LeftDistance 400 and Width 20, X = 490.
			DrawingDestinationRectangle.X = (int) (CenterPosition.X - CurrentUniverseDrawing.CoordinateCenter.X + CurrentUniverseDrawing.LeftDistance - Width/2f);
			// World Y grows upward and screen Y grows downward, so the offset is subtracted from
			// the screen height. With DownDistance 300, ScreenDimensions.Y 600 and Height 10, that
			// same point gives Y = 600-350-5 = 245; the int cast truncates toward zero.
			DrawingDestinationRectangle.Y = (int) ((ScreenDimensions.Y - (CenterPosition.Y - CurrentUniverseDrawing.CoordinateCenter.Y + CurrentUniverseDrawing.DownDistance)) - Height/2f);
			DrawingColor = Color.White;
		}
		// Custom color
		protected void SetDrawingProperties(Texture2D texture, Vector2 CenterPosition, float Width, float Height, Color color)
		{
			DrawingTexture = texture;
			DrawingDestinationRectangle.Width = (int) Width;
			DrawingDestinationRectangle.Height = (int) Height;
			DrawingDestinationRectangle.X = (int) (CenterPosition.X - CurrentUniverseDrawing.CoordinateCenter.X + CurrentUniverseDrawing.LeftDistance - Width/2f);
			DrawingDestinationRectangle.Y = (int) ((ScreenDimensions.Y - (CenterPosition.Y - CurrentUniverseDrawing.CoordinateCenter.Y + CurrentUniverseDrawing.DownDistance)) - Height/2f);
			DrawingColor = color;
		}

		// Function that it is virtually intrinsic, as depends on the rectangle
		protected void SetDrawingProperties(Texture2D texture, float CellPercentage, float DeepPercentage)
		{
			DrawingTexture = texture;
			// The destination covers the whole screen, and the source rectangle picks which part
			// of the texture fills it.
			DrawingDestinationRectangle.Width = CurrentUniverseDrawing.ScreenDimensions.X;
			DrawingDestinationRectangle.Height = CurrentUniverseDrawing.ScreenDimensions.Y;
			DrawingDestinationRectangle.X = 0;
			DrawingDestinationRectangle.Y = 0;
			// CellPercentage is the fraction of the texture shown on each axis.
			float LocalWidth = (CellPercentage*texture.Width);
			float LocalHeight = (CellPercentage*texture.Height);
			DrawingSourceRectangle.Width = (int) (CellPercentage*texture.Width);
			DrawingSourceRectangle.Height = (int) (CellPercentage*texture.Height);
			// The window is centered on the texture center and moved by DeepPercentage times the
			// camera center; Y subtracts because texture rows grow downward. Example: texture
			// 1000x800, CellPercentage 0.5, DeepPercentage 0.1, CoordinateCenter (200,100) gives a
			// 500x400 window at (270,190).
			DrawingSourceRectangle.X = (int) (texture.Width/2f + DeepPercentage*CurrentUniverseDrawing.CoordinateCenter.X - LocalWidth/2f);
			DrawingSourceRectangle.Y = (int) (texture.Height/2f - DeepPercentage*CurrentUniverseDrawing.CoordinateCenter.Y - LocalHeight/2f);
			DrawingColor = Color.White;
		}
		// Custom color
		protected void SetDrawingProperties(Texture2D texture, float CellPercentage, float DeepPercentage, Color color)
		{
			DrawingTexture = texture;
			DrawingDestinationRectangle.Width = CurrentUniverseDrawing.ScreenDimensions.X;
			DrawingDestinationRectangle.Height = CurrentUniverseDrawing.ScreenDimensions.Y;
			DrawingDestinationRectangle.X = 0;
			DrawingDestinationRectangle.Y = 0;
			float LocalWidth = (CellPercentage*texture.Width);
			float LocalHeight = (CellPercentage*texture.Height);
			DrawingSourceRectangle.Width = (int) (CellPercentage*texture.Width);
			DrawingSourceRectangle.Height = (int) (CellPercentage*texture.Height);
			DrawingSourceRectangle.X = (int) (texture.Width/2f + DeepPercentage*CurrentUniverseDrawing.CoordinateCenter.X - LocalWidth/2f);
			DrawingSourceRectangle.Y = (int) (texture.Height/2f - DeepPercentage*CurrentUniverseDrawing.CoordinateCenter.Y - LocalHeight/2f);
			DrawingColor = color;
		}		
		
		/// <summary>
		/// The source is the whole texture. The destination X and Y are the converted center
		/// without the half-size offset, because SpriteBatch places the texel at Origin on that
		/// point and rotates around it.
		/// </summary>
		protected void SetDrawingProperties(Texture2D texture, Vector2 CenterPosition, float Width, float Height, Vector2 Origin, float Rotation)
		{
			DrawingTexture = texture;
			DrawingSourceRectangle.X = 0;
			DrawingSourceRectangle.Y = 0;
			DrawingSourceRectangle.Width = texture.Width;
			DrawingSourceRectangle.Height = texture.Height;
			// Origin is in texture pixels and is truncated to whole pixels.
			DrawingOrigin.X = (int) Origin.X;
			DrawingOrigin.Y = (int) Origin.Y;
			DrawingDestinationRectangle.Width = (int) Width;
			DrawingDestinationRectangle.Height = (int) Height;
			DrawingDestinationRectangle.X = (int) (CenterPosition.X - CurrentUniverseDrawing.CoordinateCenter.X + CurrentUniverseDrawing.LeftDistance);
			DrawingDestinationRectangle.Y = (int) ((ScreenDimensions.Y - (CenterPosition.Y - CurrentUniverseDrawing.CoordinateCenter.Y + CurrentUniverseDrawing.DownDistance)));
			// Turns the world angle into SpriteBatch's clockwise screen angle, offset by a quarter
			// turn: Rotation 0 becomes pi/2, and Rotation pi/2 becomes 0.
			DrawingRotation = MathHelper.PiOver2 - Rotation;
			// Adds or subtracts a single full turn, so only results within one turn of the range 0
			// to 2pi end up inside it.
			if(DrawingRotation<0)
			{
				DrawingRotation += MathHelper.TwoPi;
			}
			else
			if(DrawingRotation>MathHelper.TwoPi)
			{
				DrawingRotation -= MathHelper.TwoPi;
			}
			DrawingColor = Color.White;
		}
		// Custom color
		protected void SetDrawingProperties(Texture2D texture, Vector2 CenterPosition, float Width, float Height, Vector2 Origin, float Rotation, Color color)
		{
			DrawingTexture = texture;
			DrawingSourceRectangle.X = 0;
			DrawingSourceRectangle.Y = 0;
			DrawingSourceRectangle.Width = texture.Width;
			DrawingSourceRectangle.Height = texture.Height;
			DrawingOrigin.X = (int) Origin.X;
			DrawingOrigin.Y = (int) Origin.Y;
			DrawingDestinationRectangle.Width = (int) Width;
			DrawingDestinationRectangle.Height = (int) Height;
			DrawingDestinationRectangle.X = (int) (CenterPosition.X - CurrentUniverseDrawing.CoordinateCenter.X + CurrentUniverseDrawing.LeftDistance);
			DrawingDestinationRectangle.Y = (int) ((ScreenDimensions.Y - (CenterPosition.Y - CurrentUniverseDrawing.CoordinateCenter.Y + CurrentUniverseDrawing.DownDistance)));
			DrawingRotation = MathHelper.PiOver2 - Rotation;
			if(DrawingRotation<0)
			{
				DrawingRotation += MathHelper.TwoPi;
			}
			else
			if(DrawingRotation>MathHelper.TwoPi)
			{
				DrawingRotation -= MathHelper.TwoPi;
			}
			DrawingColor = color;
		}

		public void DrawEntities()
		{
			for(int i=0;i<EntityFamilyReference.ActiveEntitiesCount;i++)
			{
				// The hook must fill the fields before IsVisible reads them; a model that does not
				// override it reuses whatever the fields already hold.
				GetDrawingProperties(EntityFamilyReference.ActiveEntitiesList[i]);	
				if(IsVisible())
				{
					switch(DrawingType)
					{
						// FIXED draws the whole texture and ignores the source rectangle, CLOSEUP
						// draws the source window, and ROTATED also applies rotation and origin at
						// layer depth 0.
						case DrawingTypes.FIXED_RECTANGLE: spriteBatch.Draw(DrawingTexture,DrawingDestinationRectangle,DrawingColor); 
						break;
						case DrawingTypes.CLOSEUP_RECTANGLE: spriteBatch.Draw(DrawingTexture,DrawingDestinationRectangle,DrawingSourceRectangle,DrawingColor);
						break;
						case DrawingTypes.ROTATED_RECTANGLE: spriteBatch.Draw(DrawingTexture,DrawingDestinationRectangle,DrawingSourceRectangle,DrawingColor,DrawingRotation,DrawingOrigin,SpriteEffects.None,0f);
						break;
					}
				}
			}
		}
	}
}
