/*
 * A plasma bridge joining two cells. The constructor passes the family, width, end points P1 and
 * P2 and texture straight to PlasmaBridge, and the class adds a bridge type, two cell references
 * and a CellCellLink reference.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HiveMind1;

namespace Infection
{
    internal class CellCellPlasmaBridge : PlasmaBridge
    {
        public CellCellPlasmaBridgeTypes CellCellPlasmaBridgeType;

        public Cell Cell1;
        public Cell Cell2;
        public CellCellLink CellCellLink1;

        public CellCellPlasmaBridge( int EntityFamilyName,
                                     float Width,
                                     Vector2 P1,
                                     Vector2 P2,
                                     Texture2D PlasmaBridgeTexture) : base(  EntityFamilyName,
                                                                               Width,
                                                                               P1,
                                                                               P2,
                                                                               PlasmaBridgeTexture)
        {
        }
        
        /// <summary>
        /// Clears both cell references and the link before the base teardown runs, so a destroyed
        /// bridge no longer holds on to them.
        /// </summary>
        public override void DestroyEntity()
        {
            this.Cell1 = null;
            this.Cell2 = null;
            this.CellCellLink1 = null;
            base.DestroyEntity();
        }
    }
}
