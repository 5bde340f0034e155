/*
 * Joins one cell, one limb and one plasma bridge into a link. The constructor wires all three to
 * each other and registers the limb and the link in the cell's lists. DestroyProcess removes those
 * references before the base teardown runs. The reach vector holds the limb's offset from the cell
 * at the moment the link is created.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using HiveMind1;
namespace Infection
{
    //Notes:
    //Yo, so this is the link that associates the Cell, Limb, and CellLimbPlasmaBridge.  The Cellular Universe uses these for plasma simulation purposes.
    class CellLimbLink : BinaryLink
    {
        public Vector2 LimbReachVector;
        public Cell Cell1;
        public Limb Limb1;
        public CellLimbPlasmaBridge CellLimbPlasmaBridge1;
        public CellLimbLink(int ProcessFamilyName, Cell Cell1, Limb Limb1, CellLimbPlasmaBridge CellLimbPlasmaBridge1)
            : base(ProcessFamilyName, Cell1, Limb1, CellLimbPlasmaBridge1)
        {
            this.Cell1 = Cell1;
            this.Limb1 = Limb1;
            this.CellLimbPlasmaBridge1 = CellLimbPlasmaBridge1;

            CellLimbPlasmaBridge1.Cell1 = Cell1;
            CellLimbPlasmaBridge1.Limb1 = Limb1;
            CellLimbPlasmaBridge1.CellLimbLink1 = this;

            Limb1.Cell1 = Cell1;
            Limb1.CellLimbPlasmaBridge1 = CellLimbPlasmaBridge1;
            Limb1.CellLimbLink1 = this;

            // Both cell lists gain an entry here and lose it in DestroyProcess, so destroying each
            // link exactly once keeps the lists consistent.
            Cell1.LocalLimbNeighborhood.Add(Limb1);
            Cell1.CellLimbLinkList.Add(this);

            // This is captured only once. A limb at (15,4) and a cell at (10,10) give (5,-6), and
            // nothing here updates it afterwards.
            LimbReachVector.X = Limb1.Position.X - Cell1.Position.X;
            LimbReachVector.Y = Limb1.Position.Y - Cell1.Position.Y;
        }
        public override void DestroyProcess()
        {
            // The bridge's back-reference is cleared first, because once the field is nulled the
            // bridge can no longer be reached from here.
            CellLimbPlasmaBridge1.CellLimbLink1 = null;
            CellLimbPlasmaBridge1 = null;

            Cell1.LocalLimbNeighborhood.Remove(Limb1);
            Cell1.CellLimbLinkList.Remove(this);
            Cell1 = null;

            Limb1.CellLimbLink1 = null;
            Limb1 = null;

            base.DestroyProcess();
        }

    }//end of CellLimbLink
}
