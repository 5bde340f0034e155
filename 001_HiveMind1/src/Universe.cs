/*
 * Root object that builds the entity space, process space, manager array, drawing part and
 * collision part, and links each back to itself. ModelUniverse stores the sprite batch, then calls
 * the protected Model hooks, empty here, in a fixed order. Each frame UpdateUniverse runs active
 * managers, then collisions and processes, and DrawUniverse draws visible managers and entities
 * inside one sprite batch. Reset clears state for reuse, and Destroy also releases it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HiveMind1
{
	public class Universe
	{
		public SpriteBatch spriteBatch;
		public Point ScreenDimensions;
		public Rectangle ScreenSafeZone;
		public System.Random Randomness;

		private readonly int TotalEntityFamilies;
		private readonly int TotalProcessFamilies;
		private readonly int TotalManagers;

		public EntitySpace CurrentEntitySpace;
		public ProcessSpace CurrentProcessSpace;
		public Manager[] Managers;
		public UniverseDrawing Drawings;
		public UniverseCollisions Collisions;

		public Universe (int TotalEntityFamilies, int TotalProcessFamilies, int TotalManagers)
		{
			this.TotalEntityFamilies = TotalEntityFamilies;
			this.TotalProcessFamilies = TotalProcessFamilies;
			this.TotalManagers = TotalManagers;
			CurrentEntitySpace = new EntitySpace (TotalEntityFamilies);
			CurrentProcessSpace = new ProcessSpace (TotalProcessFamilies);
			Managers = new Manager[TotalManagers];
			Drawings = new UniverseDrawing ();
			Collisions = new UniverseCollisions ();
			CurrentEntitySpace.CurrentUniverse = this;
			CurrentProcessSpace.CurrentUniverse = this;
			Drawings.CurrentUniverse = this;
			Drawings.EntitySpaceReference = CurrentEntitySpace;
			Collisions.CurrentUniverse = this;
			Collisions.EntitySpaceReference = CurrentEntitySpace;
			Randomness = new System.Random ();
		}

		/// <summary>
		/// Full screen is requested, then the real viewport size is read back, since it can differ
		/// from Width and Height. The view is centred on the origin with half the screen each way:
		/// 1280 by 720 gives 360 up and down and 640 left and right.
		/// </summary>
		public void CreateView(Game CurrentGame, GraphicsDeviceManager graphics, int Width, int Height) {
			graphics.PreferredBackBufferWidth = Width;
			graphics.PreferredBackBufferHeight = Height;
			graphics.IsFullScreen = true;
			graphics.ApplyChanges();
			
			ScreenDimensions.X = graphics.GraphicsDevice.Viewport.Width;
			ScreenDimensions.Y = graphics.GraphicsDevice.Viewport.Height;
			ScreenSafeZone = graphics.GraphicsDevice.Viewport.TitleSafeArea;

			Drawings.ScreenDimensions = ScreenDimensions;
			Drawings.ScreenSafeZone = ScreenSafeZone;
			Drawings.ViewRectangle.Width = ScreenDimensions.X;
			Drawings.ViewRectangle.Height = ScreenDimensions.Y;
			Drawings.ViewRectangle.X = 0;
			Drawings.ViewRectangle.Y = 0;
			Drawings.UpDistance = ScreenDimensions.Y / 2f;
			Drawings.DownDistance = ScreenDimensions.Y / 2f;
			Drawings.RightDistance = ScreenDimensions.X / 2f;
			Drawings.LeftDistance = ScreenDimensions.X / 2f;
			Drawings.CoordinateCenter.X = 0;
			Drawings.CoordinateCenter.Y = 0;
		}

		/// <summary>
		/// Every manager slot must be filled, or the loop fails on null.
		/// </summary>
		public void Reset() {
			for (int i = 0; i < TotalManagers; i++) {
				Managers[i].Reset();
			} 
			CurrentProcessSpace.Reset();
			CurrentEntitySpace.Reset();
			Collisions.Reset();
			Drawings.Reset();
		}

		public void Destroy() {
			// Reset runs first so entities and processes are torn down before their containers are
			// dropped.
			Reset();
			for (int i = 0; i < TotalManagers; i++) {
				Managers[i].Destroy();
				Managers[i] = null;
			} 
			CurrentProcessSpace.Destroy();
			CurrentEntitySpace.Destroy();
			Collisions.Destroy();
			Drawings.Destroy();
			CurrentEntitySpace = null;
			CurrentProcessSpace = null;
			Collisions = null;
			Drawings = null;
		}

		/// <summary>
		/// The sprite batch and screen values are copied at call time, so later changes to them do
		/// not reach the manager; ModelUniverse sets the batch before ModelManagers runs.
		/// </summary>
		protected void AddManager(Manager NewManager) {
			Managers[NewManager.ManagerName] = NewManager;
			NewManager.CurrentUniverse = this;
			NewManager.CurrentEntitySpace = CurrentEntitySpace;
			NewManager.CurrentProcessSpace = CurrentProcessSpace;
			NewManager.Managers = Managers;
			NewManager.spriteBatch = spriteBatch;
			NewManager.ScreenDimensions = ScreenDimensions;
			NewManager.ScreenSafeZone = ScreenSafeZone;
		}

		public virtual void LoadContent(Game CurrentGame) {}

        protected virtual void ModelManagers() {}
		protected virtual void ModelEntities() {}
		protected virtual void ModelProcesses() {}
		protected virtual void ModelCollisions() {}
		protected virtual void ModelDrawings() {}
		/// <summary>
		/// Entities are modelled before collisions, because registering a collision rule looks up
		/// its families in the entity space.
		/// </summary>
		public void ModelUniverse(SpriteBatch spriteBatch) {
			this.spriteBatch = spriteBatch;
			Drawings.spriteBatch = spriteBatch;
			ModelManagers();
			ModelEntities();
			ModelProcesses();
			ModelCollisions();
			ModelDrawings();
		}

		public void UpdateUniverse() {
			for (int i = 0; i < TotalManagers; i++) {
				if (Managers[i].IsActive)
					Managers[i].Update();
			}
			// The collision pass also applies pending entity and process changes, and both steps
			// stop while the process space is inactive.
			if (CurrentProcessSpace.IsActive) {
				Collisions.ManageCollisions();
				CurrentProcessSpace.Update();
			}
		}

		public void DrawUniverse() {
			// In immediate mode each draw call is issued at once, so what managers draw lies
			// beneath the entities.
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
			for (int i = 0; i < TotalManagers; i++) {
				if (Managers[i].IsVisible)
					Managers[i].Draw();
			}
			if (CurrentEntitySpace.IsVisible)
				Drawings.DrawEntities();
			spriteBatch.End();
		}

	}
}
