/*
 * Drives each infected cell through a four-state machine: RETRACTING, HUNTING, ATTACKING and
 * RESTING. UpdateProcess stores the current process and its cell in shared fields, refreshes the
 * neighborhood, may call Think with probability ThinkingChance, and then always calls Behave.
 * Think makes random state switches weighted by the process's chances. Behave acts on the current
 * state and switches state on conditions such as neighbor count, target loss or range. Nearly
 * every transition retracts limbs and clears both targets, so the new state starts without old
 * targets. Think and Behave read the shared fields, so they are only valid after UpdateProcess has
 * set them.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using HiveMind1;

namespace Infection
{
    class LocalTypeECooperations : ProcessFamily
    {
        /// <summary>
        /// These are overwritten for each process updated. Think and Behave read them instead of
        /// taking parameters.
        /// </summary>
        private LocalTypeECooperation LocalTypeECooperation1;
        private Cell InfectedCell1;
        /// <summary>
        /// A scratch vector reused by the target-sharing check in HUNTING.
        /// </summary>
        private Vector2 CellCellVector = Vector2.Zero;

        public LocalTypeECooperations(int ProcessFamilyName, int ProcessFamilySize)
            : base(ProcessFamilyName, ProcessFamilySize)
        {
            ProcessFamilyFrequency = 0.3f;
        }

        protected override Process CreateProcess(params Object[] Properties)
        {
            // Properties[0] must be the Cell the process will control.
            return new LocalTypeECooperation(ProcessFamilyName, (Cell)Properties[0]);
        }

        /// <summary>
        /// The order matters: the neighborhood is read before the random think step, and Behave
        /// acts on whatever state Think left.
        /// </summary>
        protected override void UpdateProcess(Process CurrentProcess)
        {
            LocalTypeECooperation1 = (LocalTypeECooperation)CurrentProcess;
            InfectedCell1 = LocalTypeECooperation1.InfectedCell;
            LocalTypeECooperation1.GetLocalNeighborhood();
            float SomeRandomNumber = (float)CurrentUniverse.Randomness.NextDouble();
            if (SomeRandomNumber < LocalTypeECooperation1.ThinkingChance)
            {
                Think();
            }
            Behave();
        }

        public void Think()
        {
            // Geometry and chances are refreshed first, so the thresholds below use current
            // values.
            LocalTypeECooperation1.GetGeometry();
            LocalTypeECooperation1.GetChances();
            // A single draw is compared against cumulative thresholds. Example in HUNTING with
            // RestingChance 0.1 and RetractingChance 0.2: 0.05 goes to RESTING, 0.25 goes to
            // RETRACTING, and 0.5 stays in HUNTING.
            float SomeRandomNumber = (float)CurrentUniverse.Randomness.NextDouble();

            switch (LocalTypeECooperation1.LocalTypeECooperationState)
            {
                // RETRACTING is left only through Behave.
                case LocalTypeECooperationStates.RETRACTING:
                    //Once at RETRACTING you can't stop
                    break;
                case LocalTypeECooperationStates.HUNTING:
                    if (SomeRandomNumber < LocalTypeECooperation1.RestingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RESTING;
                    }
                    else if (SomeRandomNumber < LocalTypeECooperation1.RestingChance
                        + LocalTypeECooperation1.RetractingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RETRACTING;
                    }
                    break;
                case LocalTypeECooperationStates.ATTACKING:
                    // ATTACKING can switch to RESTING, or to HUNTING on the next band of the draw,
                    // but never straight to RETRACTING here.
                    if (SomeRandomNumber < LocalTypeECooperation1.RestingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RESTING;
                    }
                    else if (SomeRandomNumber < LocalTypeECooperation1.RestingChance
                        + LocalTypeECooperation1.HuntingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.HUNTING;
                    }
                    break;
                case LocalTypeECooperationStates.RESTING:
                    // RESTING can switch to HUNTING first, or to RETRACTING on the next band of
                    // the draw.
                    if (SomeRandomNumber < LocalTypeECooperation1.HuntingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.HUNTING;
                    }
                    else if (SomeRandomNumber < LocalTypeECooperation1.HuntingChance
                        + LocalTypeECooperation1.RetractingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RETRACTING;
                    }
                    break;
            }
        }

        public void Behave()
        {
            // The neighborhood is read again because Think may have changed state and cleared
            // targets.
            LocalTypeECooperation1.GetLocalNeighborhood();
 
            switch (LocalTypeECooperation1.LocalTypeECooperationState)
            {
                case LocalTypeECooperationStates.RETRACTING:
                    // With no infected target yet: having any cell neighbors ends the retreat in
                    // RESTING, and otherwise the closest infected cell becomes the target.
                    if (LocalTypeECooperation1.ClosestInfectedCell == null)
                    {
                        if (InfectedCell1.LocalCellularNeighborhood.Count != 0)
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeECooperation1.ClosestInfectedCell = null;
                            LocalTypeECooperation1.ClosestHealthyCell = null;
                            LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RESTING;
                        }
                        else
                        {
                            LocalTypeECooperation1.GetClosestInfectedCell();
                        }
                    }
                    else
                    {
                        // If the target died or is already a neighbor, it is dropped. If it became
                        // a neighbor, the next Behave sees a non-empty neighborhood and switches
                        // to RESTING.
                        if (LocalTypeECooperation1.ClosestInfectedCell.Alive == false ||
                                InfectedCell1.LocalCellularNeighborhood.Contains(
                                LocalTypeECooperation1.ClosestInfectedCell))
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeECooperation1.ClosestInfectedCell = null;
                        }
                        else
                        {
                            LocalTypeECooperation1.GetGeometry();
                            // A cell with no limbs that is within RetractingRange of the target
                            // grows a limb and reaches for it. Otherwise it accelerates toward the
                            // target.
                            if (InfectedCell1.LocalLimbNeighborhood.Count == 0 &&
                                LocalTypeECooperation1.CellInfectedCellVector.Length() < LocalTypeECooperation.RetractingRange)//Limbless and alone
                            {
                                ((CellularUniverse)CurrentUniverse).LimbGenerator1.GrowLimb(InfectedCell1);
                                InfectedCell1.ReachCell(LocalTypeECooperation1.ClosestInfectedCell);
                            }
                            else
                            {
                                // Thrust is added only while speed is under SpeedLimit. Speed can
                                // still end up above the limit by at most MovingSpeed in one step.
                                if (InfectedCell1.Speed.Length() < LocalTypeECooperation.SpeedLimit)//Keeps the thing under control
                                {
                                    InfectedCell1.Speed.X += LocalTypeECooperation.MovingSpeed * LocalTypeECooperation1.NormalCellInfectedCellVector.X;
                                    InfectedCell1.Speed.Y += LocalTypeECooperation.MovingSpeed * LocalTypeECooperation1.NormalCellInfectedCellVector.Y;
                                }
                            }
                        }
                    }
                    break;
                case LocalTypeECooperationStates.HUNTING:
                    // With no healthy target, the neighbor count is checked first. No neighbors
                    // sends the cell to RETRACTING, and more than MaxNeighbors sends it to
                    // RESTING.
                    if (LocalTypeECooperation1.ClosestHealthyCell == null)
                    {
                        if (InfectedCell1.LocalCellularNeighborhood.Count == 0)
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeECooperation1.ClosestInfectedCell = null;
                            LocalTypeECooperation1.ClosestHealthyCell = null;
                            LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RETRACTING;
                        }
                        else if (InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeECooperation.MaxNeighbors)
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeECooperation1.ClosestInfectedCell = null;
                            LocalTypeECooperation1.ClosestHealthyCell = null;
                            LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RESTING;
                        }
                        else
                        {
                            // Targets are shared before searching: the first neighbor that is
                            // ATTACKING a healthy cell within HuntingRange of this cell gives its
                            // target. This cell then jumps straight to ATTACKING and skips
                            // GetClosestHealthyCell. Every neighbor's LocalCellularCooperation1
                            // must be a LocalTypeECooperation for these casts to succeed.
                            foreach (Cell InfectedCell in LocalTypeECooperation1.LocalNeighborhood)
                            {
                                if (((LocalTypeECooperation)InfectedCell.LocalCellularCooperation1).LocalTypeECooperationState == LocalTypeECooperationStates.ATTACKING &&
                                    ((LocalTypeECooperation)InfectedCell.LocalCellularCooperation1).ClosestHealthyCell != null)
                                {
                                    CellCellVector.X = ((LocalTypeECooperation)InfectedCell.LocalCellularCooperation1).ClosestHealthyCell.Position.X -
                                        InfectedCell1.Position.X;
                                    CellCellVector.Y = ((LocalTypeECooperation)InfectedCell.LocalCellularCooperation1).ClosestHealthyCell.Position.Y -
                                        InfectedCell1.Position.Y;
                                    if (CellCellVector.Length() < LocalTypeECooperation.HuntingRange)
                                    {
                                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.ATTACKING;
                                        LocalTypeECooperation1.ClosestHealthyCell =
                                            ((LocalTypeECooperation)InfectedCell.LocalCellularCooperation1).ClosestHealthyCell;
                                        return;
                                    }
                                }
                            }
                            LocalTypeECooperation1.GetClosestHealthyCell();
                        }
                    }
                    else
                    {
                        // A target that is already infected or already a neighbor is dropped. The
                        // state stays HUNTING, so a new target is sought on a later Behave.
                        if (LocalTypeECooperation1.ClosestHealthyCell.Infected ||
                                InfectedCell1.LocalCellularNeighborhood.Contains(
                                    LocalTypeECooperation1.ClosestHealthyCell))
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeECooperation1.ClosestHealthyCell = null;
                        }
                        else
                        {
                            LocalTypeECooperation1.GetGeometry();
                            // Closing within AttackingRange moves to ATTACKING with the same
                            // target.
                            if (LocalTypeECooperation1.CellHealthyCellVector.Length() < LocalTypeECooperation.AttackingRange)
                            {
                                LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.ATTACKING;
                            }
                        }
                    }
                    break;
                case LocalTypeECooperationStates.ATTACKING:
                    // The checks run in order, and the first match wins. With no target the cell
                    // goes back to HUNTING. A lost target is dropped. No neighbors sends it to
                    // RETRACTING, and more than MaxNeighbors sends it to RESTING.
                    if (LocalTypeECooperation1.ClosestHealthyCell == null)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.HUNTING;
                    }
                    else if (LocalTypeECooperation1.ClosestHealthyCell.Infected ||
                                InfectedCell1.LocalCellularNeighborhood.Contains(
                                    LocalTypeECooperation1.ClosestHealthyCell))
                    {
                        InfectedCell1.RetractLimbs();
                        // The state stays ATTACKING, so the next Behave finds no target and
                        // returns to HUNTING.
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                    }
                    else if (InfectedCell1.LocalCellularNeighborhood.Count == 0)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RETRACTING;
                    }
                    else if (InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeECooperation.MaxNeighbors)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeECooperation1.ClosestInfectedCell = null;
                        LocalTypeECooperation1.ClosestHealthyCell = null;
                        LocalTypeECooperation1.LocalTypeECooperationState = LocalTypeECooperationStates.RESTING;
                    }                    
                    else
                    {
                        // A cell that already has limbs does nothing more here. A limbless cell in
                        // AttackingRange grows a limb and reaches for the target, and one farther
                        // away moves toward it under the same speed cap.
                        if (InfectedCell1.LocalLimbNeighborhood.Count == 0)
                        {
                            LocalTypeECooperation1.GetGeometry();
                            if (LocalTypeECooperation1.CellHealthyCellVector.Length() < LocalTypeECooperation.AttackingRange)
                            {
                                ((CellularUniverse)CurrentUniverse).LimbGenerator1.GrowLimb(InfectedCell1);
                                InfectedCell1.ReachCell(LocalTypeECooperation1.ClosestHealthyCell);  
                            }
                            else
                            {
                                if (InfectedCell1.Speed.Length() < LocalTypeECooperation.SpeedLimit)//Keeps the thing under control
                                {
                                    InfectedCell1.Speed.X += LocalTypeECooperation.MovingSpeed *
                                        LocalTypeECooperation1.NormalCellHealthyCellVector.X;
                                    InfectedCell1.Speed.Y += LocalTypeECooperation.MovingSpeed *
                                        LocalTypeECooperation1.NormalCellHealthyCellVector.Y;
                                }
                            }                            
                        }
                    }
                    break;
                // RESTING takes no action. It is left only through Think.
                case LocalTypeECooperationStates.RESTING:
                    break;
            }
        }
    }
}
