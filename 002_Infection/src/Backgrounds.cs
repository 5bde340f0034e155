/*
 * Builds background entities for this family. CreateEntity turns a positional property array into
 * a new Background tagged with the family's name.
 */
namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /* IMPLEMENTATION OF AN ENTITY FAMILY, IN THIS CASE, BACKGROUNDS */

    class Backgrounds : EntityFamily {



        // CONSTRUCTOR METHOD
        public Backgrounds(int EntityFamilyName, int EntityFamilySize) : base(EntityFamilyName, EntityFamilySize) {
        }

        // CREATE ENTITY METHOD
        protected override Entity CreateEntity(params object[] Properties) {
            // The properties must come in this order: a Texture2D, then two boxed floats. Unboxing
            // needs exact types, so an int or double in slots 1 or 2 throws InvalidCastException.
            return new Background(EntityFamilyName, (Texture2D)Properties[0], (float)Properties[1], (float)Properties[2]);
        }
    }
}
