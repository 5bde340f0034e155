/*
 * Base types for collision rules between two entity families or within one, named by family index.
 * UniverseCollisions fills in the universe, space and family references when a rule is registered,
 * then calls ManageCollisions on each update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HiveMind1
{
	public class BinaryCollisionModel
	{
		public Universe CurrentUniverse;
		public EntitySpace EntitySpaceReference;
		public EntityFamily EntityFamily1Reference;
		public EntityFamily EntityFamily2Reference;
		public int EntityFamily1Name;
		public int EntityFamily2Name;

		public BinaryCollisionModel(int EntityFamily1Name, int EntityFamily2Name) {
			this.EntityFamily1Name = EntityFamily1Name;
			this.EntityFamily2Name = EntityFamily2Name;
		}

		/// <summary>
		/// Empty here, so a rule does nothing unless this is overridden.
		/// </summary>
		public virtual void ManageCollisions() {}
	}

	public class UnaryCollisionModel
	{
		public Universe CurrentUniverse;
		public EntitySpace EntitySpaceReference;
		public EntityFamily EntityFamily1Reference;
        public int EntityFamily1Name;

		public UnaryCollisionModel(int EntityFamily1Name) {
			this.EntityFamily1Name = EntityFamily1Name;
		}

		public virtual void ManageCollisions() {}
	}
}
