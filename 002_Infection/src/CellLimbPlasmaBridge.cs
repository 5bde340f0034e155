/*
 * A plasma bridge segment that also holds the cell, limb and cell-limb link it belongs to.
 * Destroying it clears those references before the base plasma bridge teardown runs.
 */
using Infection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infection {
    class CellLimbPlasmaBridge : PlasmaBridge {
        public Cell Cell1;
        public Limb Limb1;
        public CellLimbLink CellLimbLink1;

        public CellLimbPlasmaBridge(int EntityFamilyName, float Width, Vector2 P1, Vector2 P2, Texture2D PlasmaBridgeTexture) : base(EntityFamilyName, Width, P1, P2, PlasmaBridgeTexture) {
        }

        public override void DestroyEntity() {
            Cell1 = null;
            Limb1 = null;
            CellLimbLink1 = null;
            base.DestroyEntity();
        }
    }
}
