using DynamicalEnvironment;
using HiveMind1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Infection
{
    /// <summary>
    /// CellularBehavior allows a cell to display a certain behavior,
    /// such as moving randomly, chasing another cell, moving along
    /// sinusoidal curves and so on.
    /// </summary>
    class CellularBehavior : Process
    {
        public Cell Cell1;

        public CellularBehavior(int ProcessFamilyName,
            Cell Cell1)
            : base(ProcessFamilyName)
        {
            this.Cell1 = Cell1;
            Cell1.CellularBehavior1 = this;
        }

        public override void DestroyProcess()
        {
            // Clears the cell's link only if it still points here, so a newer behaviour already
            // set on the cell is kept.
            if (Cell1.CellularBehavior1 == this)
            {
                Cell1.CellularBehavior1 = null;
            }
            Cell1 = null;
            base.DestroyProcess();
        }
    }
}
