/*
 * A textured segment with a width and an Alive flag, built from two endpoints, that also holds a
 * binary link. Destroying it drops the texture and the link.
 */
using Infection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DynamicalEnvironment;

namespace Infection {
    class PlasmaBridge : DynamicalSegment {
        public Texture2D PlasmaBridgeTexture;
        public bool Alive;
        public BinaryLink BinaryLink1;

        public PlasmaBridge(int EntityFamilyName, float Width, Vector2 P1, Vector2 P2, Texture2D PlasmaBridgeTexture) : base(EntityFamilyName) {
            this.Width = Width;
            this.P1 = P1;
            this.P2 = P2;
            this.PlasmaBridgeTexture = PlasmaBridgeTexture;
            // Computes slope and center from the given endpoints so that Lenght and Center are
            // valid from construction.
            UpdateSlope();
            Alive = true;
        }

        public override void DestroyEntity() {
            PlasmaBridgeTexture = null;
            BinaryLink1 = null;
            base.DestroyEntity();
        }
    }
}
