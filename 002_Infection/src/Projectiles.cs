/*
 * Entity family that builds Projectile entities from the property array passed to creation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace Infection
{
    using HiveMind1;
    using DynamicalEnvironment;
    
    
    internal class Projectiles : EntityFamily
    {
        public Projectiles(int EntityFamilyName, int EntityFamilySize) : base(EntityFamilyName, EntityFamilySize)
        {
        }
        protected override Entity CreateEntity(params object[] Properties)
        {
            // Properties must hold a Vector2, a float and a Texture2D in that order; any other
            // type in a slot fails its cast.
            return new Projectile(EntityFamilyName, 
                (Vector2)Properties[0], 
                (float)Properties[1],
                (Microsoft.Xna.Framework.Graphics.Texture2D)Properties[2]);
        }
    }
}
