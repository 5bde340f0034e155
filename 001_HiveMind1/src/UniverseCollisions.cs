/*
 * Stores the registered collision rules and runs them once per update, single-family rules first
 * and two-family rules after. After each group it applies pending process and entity changes. This
 * way, whatever the unary rules create or destroy is settled in the family lists before the binary
 * rules run.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace HiveMind1
{
	public class UniverseCollisions
	{
		internal Universe CurrentUniverse;
		internal EntitySpace EntitySpaceReference;
		private List<BinaryCollisionModel> BinaryCollisions;
		private List<UnaryCollisionModel> UnaryCollisions;

		public UniverseCollisions() {
			BinaryCollisions = new List<BinaryCollisionModel>();
			UnaryCollisions = new List<UnaryCollisionModel>();
		}

		/// <summary>
		/// Reset drops every rule, so rules have to be registered again before collisions do
		/// anything.
		/// </summary>
		public void Reset() {
			BinaryCollisions.Clear();
			UnaryCollisions.Clear();
		}

		/// <summary>
		/// Afterwards the lists are null, so ManageCollisions and the add methods can no longer be
		/// used.
		/// </summary>
		public void Destroy() {
			BinaryCollisions.Clear();
			UnaryCollisions.Clear();
			BinaryCollisions = null;
			UnaryCollisions = null;
		}

		/// <summary>
		/// Families are looked up once here by name, so each must already be in the entity space
		/// and stay there.
		/// </summary>
		public void AddBinaryCollision(BinaryCollisionModel BinaryCollision){
			BinaryCollision.CurrentUniverse = CurrentUniverse;
			BinaryCollision.EntitySpaceReference = EntitySpaceReference;
			BinaryCollision.EntityFamily1Reference = EntitySpaceReference.EntityFamilies[BinaryCollision.EntityFamily1Name];
			BinaryCollision.EntityFamily2Reference = EntitySpaceReference.EntityFamilies[BinaryCollision.EntityFamily2Name];
			BinaryCollisions.Add(BinaryCollision);
		}

		public void AddUnaryCollision(UnaryCollisionModel UnaryCollision) {
			UnaryCollision.CurrentUniverse = CurrentUniverse;
			UnaryCollision.EntitySpaceReference = EntitySpaceReference;
			UnaryCollision.EntityFamily1Reference = EntitySpaceReference.EntityFamilies[UnaryCollision.EntityFamily1Name];
			UnaryCollisions.Add(UnaryCollision);
		}

		public void ManageCollisions() {
			foreach (UnaryCollisionModel Collision in UnaryCollisions) {
				Collision.ManageCollisions();
			}
			CurrentUniverse.CurrentProcessSpace.UpdateProcessFamilies();
			CurrentUniverse.CurrentEntitySpace.Update();
			foreach (BinaryCollisionModel Collision in BinaryCollisions) {
				Collision.ManageCollisions();
			}
			CurrentUniverse.CurrentProcessSpace.UpdateProcessFamilies();
			CurrentUniverse.CurrentEntitySpace.Update();
		}

	}
}
