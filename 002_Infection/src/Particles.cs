/*
 * Defines a particle entity family. Its CreateEntity builds each Particle from a position, a float
 * and a texture, read in that order from the property array; a short array or wrongly typed values
 * throw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

using HiveMind1;


namespace Infection
{
    #region Particles
    class Particles : EntityFamily
    {
        public Particles(int EntityFamilyName, int EntityFamilySize)
            : base(EntityFamilyName, EntityFamilySize)
        {
        }

        #region CreateEntity(params object[] Properties)
        protected override Entity CreateEntity(params object[] Properties)
        {
            return new Particle(EntityFamilyName, (Vector2)Properties[0],
                (float)Properties[1], (Texture2D)Properties[2]);
        }
        #endregion
    }
    #endregion
}
