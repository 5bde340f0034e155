/*
 * Entity family whose factory builds each Limb from a Vector2 given as the first creation
 * property.
 */
using System;
using Microsoft.Xna.Framework;
namespace Infection
{
    class Limbs : HiveMind1.EntityFamily
    {
        public Limbs(int EntityFamilyName, int EntityFamilySize):base(EntityFamilyName,EntityFamilySize)
        {

        }
        protected override HiveMind1.Entity CreateEntity( params Object[] Properties)
        {
            return new Limb(this.EntityFamilyName,(Vector2)Properties[0]);
        }

    }

}
