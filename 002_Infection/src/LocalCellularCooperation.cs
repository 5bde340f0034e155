using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using HiveMind1;


namespace Infection
{
    /// <summary>
    /// Cooperation process bound to one cell, which keeps a back reference to it.
    /// </summary>
    class LocalCellularCooperation : Process
    {
        public LocalCellularCooperationTypes LocalCellularCooperationType;
        public Cell LocalCell;

        public LocalCellularCooperation(int ProcessFamilyName, Cell LocalCell)
            : base(ProcessFamilyName)
        {
            this.LocalCell = LocalCell;
            // A cell holds one cooperation at a time; a newer one replaces the old reference.
            LocalCell.LocalCellularCooperation1 = this;
        }

        public override void DestroyProcess()
        {
            // Clears the cell's back reference before the base teardown, so the cell never points
            // to a destroyed process; a newer cooperation that took the cell keeps it.
            if (LocalCell.LocalCellularCooperation1 == this)
            {
                LocalCell.LocalCellularCooperation1 = null;
            }
            LocalCell = null;

            base.DestroyProcess();
        }
    }
}
