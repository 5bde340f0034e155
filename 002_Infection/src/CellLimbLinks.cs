/*
 * Keeps each limb attached to its cell. Every update, the link's reach vector takes on the limb's
 * speed, and the limb is placed at the cell position plus that reach. The plasma bridge is then
 * stretched from the cell to the limb and its slope is recomputed. Because limb position is
 * rebuilt from the cell each update, the limb follows the cell while its own speed only changes
 * the offset.
 */
#region Using Directives


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using HiveMind1;

#endregion

namespace Infection
{
	class CellLimbLinks : ProcessFamily
	{	
		#region Properties

		// Assigned
		public CellLimbLink CellLimbLink1;	
        public Cell Cell1;
        public Limb Limb1;
        public CellLimbPlasmaBridge CellLimbPlasmaBridge1;

		#endregion

        #region Constructors

        public CellLimbLinks(int ProcessFamilyName, int ProcessFamilySize)  
			: base(ProcessFamilyName, ProcessFamilySize)
		{			
		}

		#endregion
		
		#region Abstract Methods

		protected override Process CreateProcess(params object[] Properties)
		{
			// Properties must arrive in the order Cell, Limb, CellLimbPlasmaBridge; a wrong order
			// or type makes a cast throw.
			return new CellLimbLink(ProcessFamilyName, (Cell)Properties[0], (Limb)Properties[1],
                                    (CellLimbPlasmaBridge)Properties[2]);
		}		
		
		protected override void UpdateProcess(Process CurrentProcess)
		{
			CellLimbLink1 = (CellLimbLink)CurrentProcess;

            Cell1 = CellLimbLink1.Cell1;
            Limb1 = CellLimbLink1.Limb1;
            CellLimbPlasmaBridge1 = CellLimbLink1.CellLimbPlasmaBridge1;
            
            // For example, reach (10,0) plus limb speed (1,2) gives (11,2), so a cell at (100,50)
            // places the limb at (111,52).
            CellLimbLink1.LimbReachVector.X += Limb1.Speed.X;
            CellLimbLink1.LimbReachVector.Y += Limb1.Speed.Y;

            Limb1.Position.X = Cell1.Position.X + CellLimbLink1.LimbReachVector.X;
            Limb1.Position.Y = Cell1.Position.Y + CellLimbLink1.LimbReachVector.Y;

            // The endpoints are set after the limb moves so that P2 uses this update's limb
            // position. UpdateSlope must come after both endpoints are written.
            CellLimbPlasmaBridge1.P1.X = Cell1.Position.X;
            CellLimbPlasmaBridge1.P1.Y = Cell1.Position.Y;

            CellLimbPlasmaBridge1.P2.X = Limb1.Position.X;
            CellLimbPlasmaBridge1.P2.Y = Limb1.Position.Y;

            CellLimbPlasmaBridge1.UpdateSlope();
		}
        #endregion
	}
}
