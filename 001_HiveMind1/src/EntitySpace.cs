/*
 * Holds one EntityFamily per integer name, at the array index equal to that name, and forwards
 * entity creation, adding and destruction to the family each call names. Update runs a family's
 * pending changes only when it reports NeedsUpdating.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HiveMind1 {
	public class EntitySpace
	{
		internal Universe CurrentUniverse;
		public int TotalEntityFamilies;
		public EntityFamily[] EntityFamilies;
		public bool IsVisible;

		public EntitySpace(int TotalEntityFamilies) {
			this.TotalEntityFamilies = TotalEntityFamilies;
			IsVisible = true;
			EntityFamilies = new EntityFamily[TotalEntityFamilies];
		}

		/// <summary>
		/// Every slot must hold a family, or Reset, Destroy and Update fail on null.
		/// </summary>
		public void Reset() {
			for (int i = 0; i < TotalEntityFamilies; i++) {
				EntityFamilies[i].Reset();
			}
		}
		internal void Destroy() {
			for (int i = 0; i < TotalEntityFamilies; i++) {
				EntityFamilies[i].Destroy();
				EntityFamilies[i] = null;
			}
			EntityFamilies = null;
		}

		/// <summary>
		/// The family's name must be below TotalEntityFamilies. CurrentUniverse must already be
		/// set, as the universe constructor does, since its process space is read here.
		/// </summary>
		public void AddFamily(EntityFamily Family) {
			EntityFamilies[Family.EntityFamilyName] = Family;
			Family.CurrentUniverse = CurrentUniverse;
			Family.CurrentEntitySpace = this;
			Family.CurrentProcessSpace = CurrentUniverse.CurrentProcessSpace;
		}

		public Entity CreateEntity(int EntityFamilyName, params Object[] Properties) {
			return EntityFamilies[EntityFamilyName].AddNewEntity(Properties);
		}

		public bool AddEntity(Entity NewEntity) {
			return EntityFamilies[NewEntity.EntityFamilyName].AddExistingEntity(NewEntity);
		}

		public void DestroyEntity(Entity CurrentEntity) {
			EntityFamilies[CurrentEntity.EntityFamilyName].DestroyEntity(CurrentEntity);
		}

		internal void Update() {
			for (int i = 0; i < TotalEntityFamilies; i++) {
				if (EntityFamilies[i].NeedsUpdating)
					EntityFamilies[i].UpdateFamily();
			}
		}
		
		
	}
}
