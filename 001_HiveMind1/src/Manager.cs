/*
 * Base for game subsystems that the universe stores by ManagerName and wires to its shared spaces
 * and screen data. Each frame it calls Update while IsActive and Draw while IsVisible, and these
 * hooks do nothing here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HiveMind1
{
	public class Manager
	{
		public Universe CurrentUniverse;
		public ProcessSpace CurrentProcessSpace;
		public EntitySpace CurrentEntitySpace;
		public Manager[] Managers;
		public Point ScreenDimensions;
		public Rectangle ScreenSafeZone;
		public SpriteBatch spriteBatch;
		public int ManagerName;

		public bool IsActive;
		public bool IsVisible;

		public Manager (int ManagerName)
		{
			this.ManagerName = ManagerName;
			IsActive = true;
			IsVisible = true;
		}

     	public virtual void Reset(){}
     	public virtual void Update(){}
        public virtual void Draw() {}
		public virtual void Destroy(){}

    }
}
