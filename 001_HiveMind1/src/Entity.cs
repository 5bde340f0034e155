/*
 * Holds an entity's family number, owning universe and lifecycle state. Die hands the entity to
 * the family named by EntityFamilyName in the universe's entity space for removal, and
 * DestroyEntity clears the universe link.
 */
namespace HiveMind1
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Entity
    {
        public Universe CurrentUniverse;
        public int EntityFamilyName;
        internal int ActiveEntityIndex;
        internal EntityLifeCycleStates LifeCycleState;

        public Entity(
            int EntityFamilyName
        )
        {
            this.EntityFamilyName = EntityFamilyName;
            LifeCycleState = EntityLifeCycleStates.CREATED;
            ActiveEntityIndex = -1;
        }

        public void Die()
        {
            CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName]
                .DestroyEntity( this );
        }

        public virtual void DestroyEntity()
        {
            CurrentUniverse = null;
        }
    }
}
