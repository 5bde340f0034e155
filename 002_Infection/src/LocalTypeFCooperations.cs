/*
 * Runs a state machine for the Cell wrapped by each LocalTypeFCooperation process, moving it among
 * RESTING, RETRACTING, HUNTING and ATTACKING. On each update the family stores the process and its
 * cell in fields and refreshes the neighborhood. It sometimes lets Think reroll the state from the
 * process's chances, then always runs Behave. Behave steers the cell, grows a limb toward a
 * target, or switches state from neighbor counts and ranges. Think and Behave read only the stored
 * fields, so UpdateProcess must set them for the same process before either is called.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using HiveMind1;
using Microsoft.Xna.Framework.Content;

namespace Infection
{
    /// <summary>
    /// Every process created here is a LocalTypeFCooperation, and UpdateProcess casts to that type,
    /// so a process of any other type would throw InvalidCastException.
    /// </summary>
    class LocalTypeFCooperations : ProcessFamily
    {
        public LocalTypeFCooperations(int ProcessFamilyName, int ProcessFamilySize)
            : base(ProcessFamilyName, ProcessFamilySize)
        {
            ProcessFamilyFrequency = 0.30f;
        }
        protected override Process CreateProcess(params Object[] Properties)
        {
            // Properties[0] must be a Cell and any further properties are ignored; an empty array
            // throws IndexOutOfRangeException before the process is built.
            return new LocalTypeFCooperation(ProcessFamilyName, (Cell)Properties[0]);
        }
        protected override void UpdateProcess(Process CurrentProcess)
        {
            // The process and its cell are stored in fields so that Think and Behave, which take
            // no arguments, work on the same process during this call.
            LocalTypeFCooperation1 = (LocalTypeFCooperation)CurrentProcess;
            InfectedCell1 = LocalTypeFCooperation1.InfectedCell;
            // The neighborhood is refreshed before the thinking roll, and Behave refreshes it
            // again before acting.
            LocalTypeFCooperation1.GetLocalNeighborhood();

            #region Update Loop

            //Should I change behavior?
            float RandomNumber = (float)CurrentUniverse.Randomness.NextDouble();

            // A single roll below ThinkingChance lets Think reconsider the state; otherwise the
            // current state is kept. For example, with ThinkingChance 0.1 about one update in ten
            // rerolls.
            if (RandomNumber < LocalTypeFCooperation1.ThinkingChance)
                Think();

            //What should I do?
            Behave();

            #endregion
        }
        public void Think()
        {
            // Geometry and chances are recomputed first because the branches below compare the
            // roll against RestingChance, HuntingChance and RetractingChance.
            LocalTypeFCooperation1.GetGeometry();
            LocalTypeFCooperation1.GetChances();

            #region Think

            //What should I DO?
            float RandomNumber = (float)CurrentUniverse.Randomness.NextDouble();

            // One roll picks the next state through stacked thresholds. In RETRACTING with
            // RestingChance 0.2 and HuntingChance 0.3, a roll of 0.15 gives RESTING, 0.35 gives
            // HUNTING, and 0.6 leaves the state unchanged. Each switch retracts limbs and clears
            // both targets, so the new state starts without a target. ATTACKING is never chosen
            // here; only Behave enters it.
            switch (LocalTypeFCooperation1.LocalTypeFCooperationState)
            {
                case LocalTypeFCooperationStates.RETRACTING:
                    if (RandomNumber < LocalTypeFCooperation1.RestingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RESTING;
                    }
                    else if (RandomNumber < (LocalTypeFCooperation1.RestingChance + LocalTypeFCooperation1.HuntingChance))
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.HUNTING;
                    }
                    break;
                // From HUNTING the second option is RETRACTING, so its upper bound is
                // RestingChance plus RetractingChance rather than the hunting sum.
                case LocalTypeFCooperationStates.HUNTING:
                    if (RandomNumber < LocalTypeFCooperation1.RestingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RESTING;
                    }
                    else if (RandomNumber < (LocalTypeFCooperation1.RestingChance + LocalTypeFCooperation1.RetractingChance))
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RETRACTING;
                    }
                    break;
                // ATTACKING can only fall back to RESTING or HUNTING; the remainder of the roll
                // keeps it attacking.
                case LocalTypeFCooperationStates.ATTACKING:
                    if (RandomNumber < LocalTypeFCooperation1.RestingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RESTING;
                    }
                    else if (RandomNumber < (LocalTypeFCooperation1.RestingChance + LocalTypeFCooperation1.HuntingChance))
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.HUNTING;
                    }
                    break;
                // RESTING has no resting test, so its thresholds start from RetractingChance.
                case LocalTypeFCooperationStates.RESTING:
                    if (RandomNumber < LocalTypeFCooperation1.RetractingChance)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RETRACTING;
                    }
                    else if (RandomNumber < (LocalTypeFCooperation1.RetractingChance + LocalTypeFCooperation1.HuntingChance))
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.HUNTING;
                    }
                    break;
            }

            #endregion
        }
        public void Behave()
        {
            // The neighborhood is refreshed again so that the neighbor counts and Contains checks
            // below reflect current data.
            LocalTypeFCooperation1.GetLocalNeighborhood();

            #region Behave

            switch (LocalTypeFCooperation1.LocalTypeFCooperationState)
            {
                case LocalTypeFCooperationStates.RETRACTING:
                    // With no target, a cell that has more than MaxNeighbors neighbors gives up
                    // and rests. Otherwise GetClosestInfectedCell picks the cell to pull back
                    // toward.
                    if (LocalTypeFCooperation1.ClosestInfectedCell == null)
                    {
                        if (InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeFCooperation.MaxNeighbors)
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeFCooperation1.ClosestInfectedCell = null;
                            LocalTypeFCooperation1.ClosestHealthyCell = null;
                            LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RESTING;
                        }
                        else
                        {
                            LocalTypeFCooperation1.GetClosestInfectedCell();
                        }
                    }
                    else if ((!LocalTypeFCooperation1.ClosestInfectedCell.Alive) || (InfectedCell1.LocalCellularNeighborhood.Contains(LocalTypeFCooperation1.ClosestInfectedCell)))
                    {
                        // A target that has died or is already a neighbor is finished with. Limbs
                        // are released and the target is cleared so the next Behave call picks a
                        // new one.
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                    }
                    else
                    {
                        // GetGeometry fills CellInfectedCellVector and its normalized form from
                        // the current positions.
                        LocalTypeFCooperation1.GetGeometry();

                        // A limb is grown only when the cell has none and the target is within
                        // RetractingRange; otherwise the cell is pushed toward the target.
                        if ((InfectedCell1.LocalLimbNeighborhood.Count == 0) && (LocalTypeFCooperation1.CellInfectedCellVector.Length() < LocalTypeFCooperation.RetractingRange))
                        {
                            ((CellularUniverse)CurrentUniverse).LimbGenerator1.GrowLimb(InfectedCell1);
                            InfectedCell1.ReachCell(LocalTypeFCooperation1.ClosestInfectedCell);
                        }
                        else
                        {
                            // Speed is tested before the push, so the result can exceed SpeedLimit
                            // by up to one MovingSpeed step. For example, with a limit of 2, a
                            // speed of 1.9 and a step of 0.5 straight at the target, the new speed
                            // is 2.4.
                            if (InfectedCell1.Speed.Length() < LocalTypeFCooperation.SpeedLimit)
                            {
                                InfectedCell1.Speed.X += LocalTypeFCooperation.MovingSpeed * LocalTypeFCooperation1.NormalCellInfectedCellVector.X;
                                InfectedCell1.Speed.Y += LocalTypeFCooperation.MovingSpeed * LocalTypeFCooperation1.NormalCellInfectedCellVector.Y;
                            }
                        }
                    }
                    break;
                case LocalTypeFCooperationStates.HUNTING:
                    // With no prey yet, neighbor counts decide first: below MinNeighbors the cell
                    // retracts, above MaxNeighbors it rests. Only between the two limits does it
                    // look for a target.
                    if (LocalTypeFCooperation1.ClosestHealthyCell == null)
                    {
                        if (InfectedCell1.LocalCellularNeighborhood.Count < LocalTypeFCooperation.MinNeighbors)
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeFCooperation1.ClosestInfectedCell = null;
                            LocalTypeFCooperation1.ClosestHealthyCell = null;
                            LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RETRACTING;
                        }
                        else if (InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeFCooperation.MaxNeighbors)
                        {
                            InfectedCell1.RetractLimbs();
                            LocalTypeFCooperation1.ClosestInfectedCell = null;
                            LocalTypeFCooperation1.ClosestHealthyCell = null;
                            LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RESTING;
                        }
                        else
                        {
                            // Neighbors already ATTACKING share their prey. The first neighbor
                            // whose target lies within HuntingRange of this cell has that target
                            // copied; the state jumps to ATTACKING and Behave returns before
                            // GetClosestHealthyCell runs. Every cell in LocalNeighborhood must
                            // carry a LocalTypeFCooperation, or the cast throws.
                            foreach (Cell TestCellularTarget in LocalTypeFCooperation1.LocalNeighborhood)
                            {
                                if ((((LocalTypeFCooperation)TestCellularTarget.LocalCellularCooperation1).LocalTypeFCooperationState == LocalTypeFCooperationStates.ATTACKING) &&
                                    (((LocalTypeFCooperation)TestCellularTarget.LocalCellularCooperation1).ClosestHealthyCell != null))
                                {
                                    // CellCellVector is a reused field that holds the offset from
                                    // this cell to the neighbor's prey.
                                    CellCellVector.X = ((LocalTypeFCooperation)TestCellularTarget.LocalCellularCooperation1).ClosestHealthyCell.Position.X - InfectedCell1.Position.X;
                                    CellCellVector.Y = ((LocalTypeFCooperation)TestCellularTarget.LocalCellularCooperation1).ClosestHealthyCell.Position.Y - InfectedCell1.Position.Y;

                                    if (CellCellVector.Length() < LocalTypeFCooperation.HuntingRange)
                                    {
                                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.ATTACKING;
                                        LocalTypeFCooperation1.ClosestHealthyCell = ((LocalTypeFCooperation)TestCellularTarget.LocalCellularCooperation1).ClosestHealthyCell;
                                        return;
                                    }
                                }
                            }

                            // No neighbor offered close enough prey, so the cell searches for its
                            // own nearest one.
                            LocalTypeFCooperation1.GetClosestHealthyCell();
                        }
                    }
                    else if ((LocalTypeFCooperation1.ClosestHealthyCell.Infected) || (InfectedCell1.LocalCellularNeighborhood.Contains(LocalTypeFCooperation1.ClosestHealthyCell)))
                    {
                        // Prey that is already infected or already a neighbor is dropped and limbs
                        // are released, so the next call searches again.
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                    }
                    else
                    {
                        LocalTypeFCooperation1.GetGeometry();

                        // Within AttackingRange the state becomes ATTACKING, and that state grows
                        // the limb on a later Behave call.
                        if (LocalTypeFCooperation1.CellHealthyCellVector.Length() < LocalTypeFCooperation.AttackingRange)
                        {
                            LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.ATTACKING;
                        }
                    }
                    break;
                case LocalTypeFCooperationStates.ATTACKING:
                    // ATTACKING without prey falls back to HUNTING. The checks run in order, so
                    // lost or reached prey is handled before the neighbor-count limits.
                    if (LocalTypeFCooperation1.ClosestHealthyCell == null)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.HUNTING;
                    }
                    else if ((LocalTypeFCooperation1.ClosestHealthyCell.Infected) || (InfectedCell1.LocalCellularNeighborhood.Contains(LocalTypeFCooperation1.ClosestHealthyCell)))
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                    }
                    else if (InfectedCell1.LocalCellularNeighborhood.Count < LocalTypeFCooperation.MinNeighbors)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RETRACTING;
                    }
                    else if (InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeFCooperation.MaxNeighbors)
                    {
                        InfectedCell1.RetractLimbs();
                        LocalTypeFCooperation1.ClosestInfectedCell = null;
                        LocalTypeFCooperation1.ClosestHealthyCell = null;
                        LocalTypeFCooperation1.LocalTypeFCooperationState = LocalTypeFCooperationStates.RESTING;
                    }
                    else
                    {
                        // While a limb exists nothing more happens here. A limbless cell either
                        // reaches for prey within AttackingRange or moves toward it while under
                        // SpeedLimit.
                        if (InfectedCell1.LocalLimbNeighborhood.Count == 0)
                        {
                            LocalTypeFCooperation1.GetGeometry();
                            if (LocalTypeFCooperation1.CellHealthyCellVector.Length() < LocalTypeFCooperation.AttackingRange)
                            {
                                ((CellularUniverse)CurrentUniverse).LimbGenerator1.GrowLimb(InfectedCell1);
                                InfectedCell1.ReachCell(LocalTypeFCooperation1.ClosestHealthyCell);
                            }
                            else
                            {
                                if (InfectedCell1.Speed.Length() < LocalTypeFCooperation.SpeedLimit)
                                {
                                    InfectedCell1.Speed.X += LocalTypeFCooperation.MovingSpeed * LocalTypeFCooperation1.NormalCellHealthyCellVector.X;
                                    InfectedCell1.Speed.Y += LocalTypeFCooperation.MovingSpeed * LocalTypeFCooperation1.NormalCellHealthyCellVector.Y;
                                }
                            }
                        }
                    }
                    break;
                case LocalTypeFCooperationStates.RESTING:
                    // RESTING does nothing in Behave; the cell leaves it only through Think.
                    break;
            }

            #endregion
        }
        /// <summary>
        /// UpdateProcess overwrites these for every process, and Think and Behave share them during
        /// that call.
        /// </summary>
        private LocalTypeFCooperation LocalTypeFCooperation1;
        private Cell InfectedCell1;
        private Vector2 CellCellVector = Vector2.Zero;
    }
}
