/*
 * Builds plasma-bridge entities for this family. CreateEntity unpacks a positional property array
 * into a new CellLimbPlasmaBridge tagged with the family's name.
 */
namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /* IMPLEMENTATION OF AN ENTITY FAMILY, IN THIS CASE, CELLLIMBPLASMABRIDGES */

    class CellLimbPlasmaBridges : EntityFamily {



        // CONSTRUCTOR METHOD
        public CellLimbPlasmaBridges(int EntityFamilyName, int EntityFamilySize) : base(EntityFamilyName, EntityFamilySize) {
        }

        // CREATE ENTITY METHOD
        protected override Entity CreateEntity(params object[] Properties) {
            // The expected order is a float, two Vector2 values, then a Texture2D. Each slot is
            // unboxed to its exact type, so a boxed double or a missing slot throws instead of
            // converting.
            return new CellLimbPlasmaBridge(EntityFamilyName, (float)Properties[0], (Vector2)Properties[1], (Vector2)Properties[2], (Texture2D)Properties[3]);
        }

    }
}
