namespace Infection
{
    //The atomic infected cells team up to try and get the maximum of healthy cells available.
    //Besides that, do not create connections. Choose the most isolated atomic cell and grow a limb
    //to apprehend closest healthy cells.
    class LocalTypeCCooperations : HiveMind1.ProcessFamily
    {
        //Local variables used to keep the list and to represent all data local to each LocalCellularCooperation.
        LocalTypeCCooperation LocalTypeCCooperation1;
        Cell InfectedCell1;
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //The default constructor of the LocalCellularCooperation in the specific game implementation.
        public LocalTypeCCooperations(int ProcessFamilyName, int ProcessFamilySize)
            : base(ProcessFamilyName, ProcessFamilySize)
        {
            //The default value for this cooperation. When the manager updates, this should be the chance 
            //that at least one LocalCellularCooperation will be updated. Update means processing.
            ProcessFamilyFrequency = 0.3f;
        }

        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------

        //This function is called by the Process Manager of this family. It must be explicitly 
        //called for this kind of process because each one requires different constructor properties.
        protected override HiveMind1.Process CreateProcess(params object[] Properties)
        {
            // Properties[0] must be the infected cell that owns this cooperation; any other first
            // argument fails the cast.
            return new LocalTypeCCooperation(ProcessFamilyName, (Cell)Properties[0]);
        }

        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------

        //This function is called by the manager, it commands all local cell-cell cooperations
        //to perform their funcions.
        //If any data must be loaded, or any special property must be changed while processing,
        //enter here as uploading each process data local variable.
        protected override void UpdateProcess(HiveMind1.Process CurrentProcess)
        {
            //This routine must be copied, changing just the type of the cooperation.
            LocalTypeCCooperation1 = (LocalTypeCCooperation)CurrentProcess;
            // The process and its cell are cached in fields so Behave can work on them without
            // parameters; Behave only acts on whichever process was loaded last.
            InfectedCell1 = LocalTypeCCooperation1.InfectedCell;
            // The neighbourhood is refreshed here and again at the top of Behave, so Behave stays
            // correct when it is called on its own.
            LocalTypeCCooperation1.GetLocalNeighborhood();
            //Call LocalCellularCooperation routine behavior.
            Behave();
        }

        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------

        //This function describes the LocalCellularCooperations behavior for each loaded cell.
        public void Behave()
        {
            LocalTypeCCooperation1.GetLocalNeighborhood();
            //If this cell is the head cell...
            if (LocalTypeCCooperation1.IsHead)
            {
                // A head with no target spends this update only on searching; it starts to act on
                // the target from the next update.
                if (LocalTypeCCooperation1.ClosestHealthyCell == null)
                {
                    LocalTypeCCooperation1.GetClosestHealthyCell();
                }
                else
                {
                    // The vector is recomputed before the checks below, because either cell may
                    // have moved since the last update.
                    LocalTypeCCooperation1.GetGeometry();
                    // The target is dropped if it is already infected, already linked as a
                    // neighbour, or more than 530 units away, and the limbs are pulled back so
                    // they stop reaching for it.
                    if (LocalTypeCCooperation1.ClosestHealthyCell.Infected ||
                        InfectedCell1.LocalCellularNeighborhood.Contains(LocalTypeCCooperation1.ClosestHealthyCell) ||
                        LocalTypeCCooperation1.CellHealthyCellVector.Length() > LocalTypeCCooperation.HuntingRange)
                    {
                        // Clearing the target makes the next update search again.
                        LocalTypeCCooperation1.ClosestHealthyCell = null;
                        InfectedCell1.RetractLimbs();
                    }
                    else
                    { 
                        //If the cell has no cell-cell neighbors...
                        if (InfectedCell1.LocalLimbNeighborhood.Count == 0 &&
                            InfectedCell1.LocalCellularNeighborhood.Count < 2)
                        {
                            // Only a cell with no limbs and fewer than two cell neighbours grows a
                            // limb or moves, so a cell that already reaches out does not grow
                            // another limb.
                            LocalTypeCCooperation1.GetGeometry();
                            // Within 230 units the cell grows a limb and reaches; from 230 to 530
                            // it crawls toward the target instead.
                            if (LocalTypeCCooperation1.CellHealthyCellVector.Length() < 230f)
                            {
                                ((CellularUniverse)CurrentUniverse).LimbGenerator1.GrowLimb(InfectedCell1);
                                // ReachCell returns at once if no limb exists, so this relies on
                                // GrowLimb having added one to LocalLimbNeighborhood.
                                InfectedCell1.ReachCell(LocalTypeCCooperation1.ClosestHealthyCell);
                            }
                            else
                            {
                                // The step is 3 units along the unit vector, so a target straight
                                // along X moves the cell by (3, 0) each update.
                                InfectedCell1.Position.X += LocalTypeCCooperation.MovingSpeed * LocalTypeCCooperation1.NormalCellHealthyCellVector.X;
                                InfectedCell1.Position.Y += LocalTypeCCooperation.MovingSpeed * LocalTypeCCooperation1.NormalCellHealthyCellVector.Y;
                            }
                        }
                    }
                }
            }
            //Else, just be neighbor.
            else
            {
                // A non-head cell with at most one neighbour is treated as isolated and becomes a
                // head; heads never return to non-head here.
                if (InfectedCell1.LocalCellularNeighborhood.Count == 0 ||
                    InfectedCell1.LocalCellularNeighborhood.Count == 1)
                {
                    //This cell will become the head cell.
                    LocalTypeCCooperation1.IsHead = true;
                }
            }
        }
    }
}
