/*
 * Keeps a fixed-capacity pool of one kind of entity in three arrays: additions wait in a created
 * list, removals wait in a destroyed list, and UpdateFamily applies both to the active list.
 * Outside UpdateFamily, Reset and Destroy, ActiveEntitiesList does not change, and NeedsUpdating
 * tells EntitySpace.Update whether a pass is due. Each active entity stores its slot in
 * ActiveEntityIndex, so removal needs no search. Reset tears every entity down but keeps the
 * arrays, while Destroy also drops them.
 */
using System;

namespace HiveMind1 {
    public class EntityFamily {
        public Universe CurrentUniverse;
        public ProcessSpace CurrentProcessSpace;
        public EntitySpace CurrentEntitySpace;
        public int EntityFamilyName;
        /// <summary>
        /// Size of all three arrays; new entities are refused once active plus pending created ones
        /// reach it.
        /// </summary>
        public int EntityFamilySize;

        internal bool NeedsUpdating;
        internal bool IsVisible;
        public Entity[] ActiveEntitiesList;
        public int ActiveEntitiesCount;
        private Entity[] CreatedEntitiesList;
        private int CreatedEntitiesCount;
        private Entity[] DestroyedEntitiesList;
        private int DestroyedEntitiesCount;

        public EntityFamily(int EntityFamilyName, int EntityFamilySize) {
            this.EntityFamilyName = EntityFamilyName;
            this.EntityFamilySize = EntityFamilySize;
            IsVisible = true;
            NeedsUpdating = false;
            ActiveEntitiesList = new Entity[EntityFamilySize];
            ActiveEntitiesCount = 0;
            CreatedEntitiesList = new Entity[EntityFamilySize];
            CreatedEntitiesCount = 0;
            DestroyedEntitiesList = new Entity[EntityFamilySize];
            DestroyedEntitiesCount = 0;
        }

        public void Reset() {
            for (int i = 0; i < ActiveEntitiesCount; i++) {
                // An entity destroyed but not yet removed is also in the destroyed list, which
                // tears it down once below.
                if (ActiveEntitiesList[i].LifeCycleState != EntityLifeCycleStates.DESTROYED)
                    ActiveEntitiesList[i].DestroyEntity();
                ActiveEntitiesList[i] = null;
            }
            ActiveEntitiesCount = 0;
            for (int i = 0; i < CreatedEntitiesCount; i++) {
                if (CreatedEntitiesList[i].LifeCycleState != EntityLifeCycleStates.DESTROYED)
                    CreatedEntitiesList[i].DestroyEntity();
                CreatedEntitiesList[i] = null;
            }
            CreatedEntitiesCount = 0;
            for (int i = 0; i < DestroyedEntitiesCount; i++) {
                DestroyedEntitiesList[i].DestroyEntity();
                DestroyedEntitiesList[i] = null;
            }
            DestroyedEntitiesCount = 0;
            NeedsUpdating = false;
        }

        /// <summary>
        /// Afterwards the family can hold no entities, since its arrays are gone.
        /// </summary>
        public void Destroy() {
            Reset();
            ActiveEntitiesList = null;
            CreatedEntitiesList = null;
            DestroyedEntitiesList = null;
        }

        /// <summary>
        /// Swap-remove: the last active entity fills the freed slot. With 5 active and index 1
        /// removed, the entity at 4 moves to 1 and the count becomes 4, so active order is not
        /// kept.
        /// </summary>
        private void RemoveEntity(Entity EntityReference) {
            // Decrementing first makes ActiveEntitiesCount the index of the last entity.
            ActiveEntitiesCount--;
            int index = EntityReference.ActiveEntityIndex;
            ActiveEntitiesList[index].DestroyEntity();
            ActiveEntitiesList[index] = null;
            if (index != ActiveEntitiesCount) {
                ActiveEntitiesList[index] = ActiveEntitiesList[ActiveEntitiesCount];
                ActiveEntitiesList[index].ActiveEntityIndex = index;
                ActiveEntitiesList[ActiveEntitiesCount] = null;
            }
            EntityReference.ActiveEntityIndex = -1;
        }

        /// <summary>
        /// Returns null here, and AddNewEntity uses the result without a check, so a family that
        /// creates entities has to override this.
        /// </summary>
        protected virtual Entity CreateEntity(params Object[] Properties) {
            return null;
        }

        /// <summary>
        /// The entity is queued as ADDED and joins the active list at the next UpdateFamily; when
        /// the family is full, CreateEntity is not called and null is returned.
        /// </summary>
        public Entity AddNewEntity(params Object[] Properties) {
            if (ActiveEntitiesCount + CreatedEntitiesCount < EntityFamilySize) {
                Entity NewEntity = CreateEntity(Properties);
                NewEntity.LifeCycleState = EntityLifeCycleStates.ADDED;
                NewEntity.CurrentUniverse = CurrentUniverse;
                CreatedEntitiesList[CreatedEntitiesCount] = NewEntity;
                CreatedEntitiesCount++;
                NeedsUpdating = true;
                return NewEntity;
            } else
                return null;
        }

        /// <summary>
        /// Only an entity still in the CREATED state is queued, under the same capacity check; any
        /// other state or a full family gives false.
        /// </summary>
        public bool AddExistingEntity(Entity NewEntity) {
            if (NewEntity.LifeCycleState == EntityLifeCycleStates.DESTROYED) {
                DestroyEntity(NewEntity);
                return false;
            }
            if (NewEntity.LifeCycleState == EntityLifeCycleStates.CREATED && ActiveEntitiesCount + CreatedEntitiesCount < EntityFamilySize) {
                NewEntity.LifeCycleState = EntityLifeCycleStates.ADDED;
                NewEntity.CurrentUniverse = CurrentUniverse;
                CreatedEntitiesList[CreatedEntitiesCount] = NewEntity;
                CreatedEntitiesCount++;
                NeedsUpdating = true;
                return true;
            } else return false;
        }

        /// <summary>
        /// Marks the entity DESTROYED and queues it, and the real removal waits for UpdateFamily.
        /// An entity already DESTROYED matches no branch, so it is never queued twice. CREATED and
        /// ADDED entities get index -1 because they hold no active slot, while an ACTIVE one keeps
        /// its index for the swap-remove.
        /// </summary>
        public void DestroyEntity(Entity EntityReference) {
            if (EntityReference.LifeCycleState == EntityLifeCycleStates.CREATED) {
                DestroyedEntitiesList[DestroyedEntitiesCount] = EntityReference;
                EntityReference.LifeCycleState = EntityLifeCycleStates.DESTROYED;
                EntityReference.ActiveEntityIndex = -1;
                DestroyedEntitiesCount++;
                NeedsUpdating = true;
            }
            else if (EntityReference.LifeCycleState == EntityLifeCycleStates.ADDED) {
                DestroyedEntitiesList[DestroyedEntitiesCount] = EntityReference;
                EntityReference.LifeCycleState = EntityLifeCycleStates.DESTROYED;
                EntityReference.ActiveEntityIndex = -1;
                DestroyedEntitiesCount++;
                NeedsUpdating = true;
            }
            else if (EntityReference.LifeCycleState == EntityLifeCycleStates.ACTIVE) {
                DestroyedEntitiesList[DestroyedEntitiesCount] = EntityReference;
                EntityReference.LifeCycleState = EntityLifeCycleStates.DESTROYED;
                DestroyedEntitiesCount++;
                NeedsUpdating = true;
            }
        }

        /// <summary>
        /// Removals run before additions, so freed slots are filled by the newly added entities and
        /// the capacity check made when they were queued still holds.
        /// </summary>
        internal void UpdateFamily() {
            for (int i = 0; i < DestroyedEntitiesCount; i++) {
                // -1 marks an entity that never reached the active list, so it is only torn down.
                if (DestroyedEntitiesList[i].ActiveEntityIndex == -1) {
                    DestroyedEntitiesList[i].DestroyEntity();
                    DestroyedEntitiesList[i] = null;
                } else
                    RemoveEntity(DestroyedEntitiesList[i]);
            }
            DestroyedEntitiesCount = 0;
            for (int i = 0; i < CreatedEntitiesCount; i++) {
                // An entity destroyed while still pending was already torn down by the loop above
                // and is just dropped.
                if (CreatedEntitiesList[i].LifeCycleState == EntityLifeCycleStates.DESTROYED) {
                    CreatedEntitiesList[i] = null;
                } else {
                    ActiveEntitiesList[ActiveEntitiesCount] = CreatedEntitiesList[i];
                    ActiveEntitiesList[ActiveEntitiesCount].ActiveEntityIndex = ActiveEntitiesCount;
                    ActiveEntitiesList[ActiveEntitiesCount].LifeCycleState = EntityLifeCycleStates.ACTIVE;
                    ActiveEntitiesCount++;
                    CreatedEntitiesList[i] = null;
                }
            }
            CreatedEntitiesCount = 0;
            NeedsUpdating = false;
        }
    }
}
