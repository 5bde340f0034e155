/*
 * Drives infected cells with a four-state machine: RETRACTING, HUNTING, ATTACKING and RESTING.
 * Each update refreshes the cooperation's local neighborhood, runs Think with probability
 * ThinkingChance to make random state jumps, then always runs Behave. Behave acts on the current
 * state and also switches state when targets disappear or the neighbor count leaves its range.
 * Nearly every state change retracts the cell's limbs and clears both target fields, so the new
 * state starts its search from scratch. The exception is HUNTING moving to ATTACKING, which keeps
 * the chosen healthy target.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using HiveMind1;
namespace Infection
{
    class LocalTypeBCooperations:ProcessFamily
    {
        public LocalTypeBCooperations(int ProcessFamilyName,int ProcessFamilySize):base(ProcessFamilyName,ProcessFamilySize)
        {
            this.ProcessFamilyFrequency=0.3f;
        }
        protected override Process CreateProcess( params Object[] Properties)
        {
            // Each cooperation is built around the single infected cell passed as the first
            // property.
            return new LocalTypeBCooperation(this.ProcessFamilyName,(Cell)Properties[0]);
        }
        /// <summary>
        /// Scratch fields overwritten on every UpdateProcess call; they only describe the process
        /// currently being updated.
        /// </summary>
        LocalTypeBCooperation LocalTypeBCooperation1;
        Cell InfectedCell1;
        /// <summary>
        /// Reused scratch vector holding the offset from this cell to another cooperation's target
        /// during the HUNTING neighbor scan.
        /// </summary>
        Vector2 CellCellVector=Vector2.Zero;
        protected override void UpdateProcess(Process CurrentProcess)
        {
            this.LocalTypeBCooperation1=(LocalTypeBCooperation)CurrentProcess;
            this.InfectedCell1=this.LocalTypeBCooperation1.InfectedCell;
            
            // The neighborhood is refreshed before Think so its chance and geometry computations
            // see current neighbors; Behave refreshes it once more.
            LocalTypeBCooperation1.GetLocalNeighborhood();
            
            float ArbitrarySample=(float)(CurrentUniverse.Randomness.NextDouble());
            // E.g. a ThinkingChance of 0.2 lets about one update in five attempt a random state
            // change, while Behave runs on every update.
            if(ArbitrarySample<LocalTypeBCooperation1.ThinkingChance)
            {
                Think();
            }
            Behave();
        }
        public void Think()
        {
            // Geometry and chances are recomputed first because the transition thresholds below
            // read the chances fresh.
            LocalTypeBCooperation1.GetGeometry();
            LocalTypeBCooperation1.GetChances();
            float ArbitrarySample;
            // A single sample is compared against running sums of chances, so at most one
            // transition fires and the leftover probability keeps the current state.
            ArbitrarySample=(float)CurrentUniverse.Randomness.NextDouble();
            switch(LocalTypeBCooperation1.LocalTypeBCooperationState)
            {
                // RETRACTING is never left by chance; only Behave moves it on, to RESTING, once
                // the cell has cellular neighbors.
                case LocalTypeBCooperationStates.RETRACTING:
                break;
                case LocalTypeBCooperationStates.HUNTING:

                    // E.g. with RestingChance 0.1 and RetractingChance 0.2, a sample of 0.05
                    // rests, 0.25 retracts and 0.35 stays hunting.
                    if(ArbitrarySample<LocalTypeBCooperation1.RestingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        LocalTypeBCooperation1.ClosestInfectedCell=null;
                        LocalTypeBCooperation1.ClosestHealthyCell=null;
                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RESTING;
                    }
                    else if(ArbitrarySample<LocalTypeBCooperation1.RestingChance+LocalTypeBCooperation1.RetractingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        LocalTypeBCooperation1.ClosestInfectedCell=null;
                        LocalTypeBCooperation1.ClosestHealthyCell=null;
                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RETRACTING;
                    }

                break;
                case LocalTypeBCooperationStates.ATTACKING:
                    // An attacking cell can give up and rest or fall back to hunting, and either
                    // way it loses its current target.
                    if(ArbitrarySample<LocalTypeBCooperation1.RestingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        LocalTypeBCooperation1.ClosestInfectedCell=null;
                        LocalTypeBCooperation1.ClosestHealthyCell=null;
                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RESTING;
                    }
                    else if(ArbitrarySample<LocalTypeBCooperation1.RestingChance+LocalTypeBCooperation1.HuntingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        LocalTypeBCooperation1.ClosestInfectedCell=null;
                        LocalTypeBCooperation1.ClosestHealthyCell=null;
                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.HUNTING;
                    }
                break;
                case LocalTypeBCooperationStates.RESTING:
                    // A resting cell tests HuntingChance first, then HuntingChance plus
                    // RetractingChance, so it can resume hunting or go looking for other infected
                    // cells.
                    if(ArbitrarySample<LocalTypeBCooperation1.HuntingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        LocalTypeBCooperation1.ClosestInfectedCell=null;
                        LocalTypeBCooperation1.ClosestHealthyCell=null;
                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.HUNTING;
                    }
                    else if(ArbitrarySample<LocalTypeBCooperation1.HuntingChance+LocalTypeBCooperation1.RetractingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        LocalTypeBCooperation1.ClosestInfectedCell=null;
                        LocalTypeBCooperation1.ClosestHealthyCell=null;
                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RETRACTING;
                    }
                break;
            }
        }
        public void Behave()
        {
            LocalTypeBCooperation1.GetLocalNeighborhood();
            switch(LocalTypeBCooperation1.LocalTypeBCooperationState)
            {
                case LocalTypeBCooperationStates.RETRACTING:
                    // With no target, a cell that already has cellular neighbors stops retracting
                    // and rests. Only an isolated cell searches for the closest infected cell, and
                    // it acts on that target from the next update.
                    if(LocalTypeBCooperation1.ClosestInfectedCell==null)
                    {
                        if(this.InfectedCell1.LocalCellularNeighborhood.Count!=0)
                        {
                            this.InfectedCell1.RetractLimbs();
                            LocalTypeBCooperation1.ClosestInfectedCell=null;
                            LocalTypeBCooperation1.ClosestHealthyCell=null;
                            LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RESTING;
                        }
                        else
                        {
                            LocalTypeBCooperation1.GetClosestInfectedCell();
                        }
                    }
                    else
                    {
                        // The target is dropped when it dies or has already become a neighbor.
                        // With the target cleared, the next update rests if a neighbor is present,
                        // or searches again otherwise.
                        if(LocalTypeBCooperation1.ClosestInfectedCell.Alive==false || this.InfectedCell1.LocalCellularNeighborhood.Contains(LocalTypeBCooperation1.ClosestInfectedCell))
                        {
                            this.InfectedCell1.RetractLimbs();
                            LocalTypeBCooperation1.ClosestInfectedCell=null;
                        }
                        else
                        {

                            // Geometry is refreshed so the distance and unit direction to the
                            // target match current positions.
                            LocalTypeBCooperation1.GetGeometry();
                            // The cell reaches toward an infected cell within RetractingRange.
                            // A limb grows only if the cell has no limb yet.
                            if(this.InfectedCell1.LocalLimbNeighborhood.Count==0 && LocalTypeBCooperation1.CellInfectedCellVector.Length()<LocalTypeBCooperation.RetractingRange)
                            {
                                ((CellularUniverse)this.CurrentUniverse).LimbGenerator1.GrowLimb(this.InfectedCell1);
                                this.InfectedCell1.ReachCell(LocalTypeBCooperation1.ClosestInfectedCell);
                            }
                            else
                            {
                                // This branch runs when the target is out of RetractingRange or a
                                // limb already exists. Speed is increased only while under
                                // SpeedLimit, so a single step can still exceed the limit by up to
                                // MovingSpeed.
                                if(this.InfectedCell1.Speed.Length()<LocalTypeBCooperation.SpeedLimit)
                                {
                                    this.InfectedCell1.Speed.X+=LocalTypeBCooperation.MovingSpeed*LocalTypeBCooperation1.NormalCellInfectedCellVector.X;
                                    this.InfectedCell1.Speed.Y+=LocalTypeBCooperation.MovingSpeed*LocalTypeBCooperation1.NormalCellInfectedCellVector.Y;
                                }
                            }
                        }
                    }
                break;
                case LocalTypeBCooperationStates.HUNTING:
                    if(LocalTypeBCooperation1.ClosestHealthyCell==null)
                    {
                        // Hunting needs a group of neighbors. An isolated cell returns to
                        // retracting toward other infected cells, and one with more than
                        // MaxNeighbors neighbors rests.
                        if(this.InfectedCell1.LocalCellularNeighborhood.Count==0)
                        {
                             this.InfectedCell1.RetractLimbs();
                            LocalTypeBCooperation1.ClosestInfectedCell=null;
                            LocalTypeBCooperation1.ClosestHealthyCell=null;
                            LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RETRACTING;
                        }
                        else if(this.InfectedCell1.LocalCellularNeighborhood.Count>LocalTypeBCooperation.MaxNeighbors)
                        {
                            this.InfectedCell1.RetractLimbs();
                            LocalTypeBCooperation1.ClosestInfectedCell=null;
                            LocalTypeBCooperation1.ClosestHealthyCell=null;
                            LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RESTING;
                        }
                        else
                        {
                            // Before searching alone, the cell joins the first cooperation in
                            // LocalNeighborhood that is attacking a target within HuntingRange of
                            // this cell. It copies that target and switches straight to ATTACKING
                            // without retracting. Each neighbor's cooperation is cast to
                            // LocalTypeBCooperation, so this neighborhood must hold only cells
                            // using that cooperation.
                            foreach(Cell LocalCell in LocalTypeBCooperation1.LocalNeighborhood)
                            {
                                if(((LocalTypeBCooperation)LocalCell.LocalCellularCooperation1).LocalTypeBCooperationState==LocalTypeBCooperationStates.ATTACKING &&  ((LocalTypeBCooperation)LocalCell.LocalCellularCooperation1).ClosestHealthyCell!=null)
                                {
                                    CellCellVector.X = ((LocalTypeBCooperation)LocalCell.LocalCellularCooperation1).ClosestHealthyCell.Position.X-this.InfectedCell1.Position.X;
                                    CellCellVector.Y = ((LocalTypeBCooperation)LocalCell.LocalCellularCooperation1).ClosestHealthyCell.Position.Y-this.InfectedCell1.Position.Y;
                                    if (CellCellVector.Length()<LocalTypeBCooperation.HuntingRange)
                                    {
                                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.ATTACKING;
                                        LocalTypeBCooperation1.ClosestHealthyCell=((LocalTypeBCooperation)LocalCell.LocalCellularCooperation1).ClosestHealthyCell;
                                        return;
                                    }
                                }
                            }
                            // No attacking neighbor qualified, so the cell picks its own nearest
                            // healthy cell as the target.
                            LocalTypeBCooperation1.GetClosestHealthyCell();
                        }                  
                    }
                    else
                    {
                        // The target is dropped once it is infected or has become a neighbor, and
                        // the next update searches again.
                        if(LocalTypeBCooperation1.ClosestHealthyCell.Infected==true || this.InfectedCell1.LocalCellularNeighborhood.Contains(LocalTypeBCooperation1.ClosestHealthyCell))
                        {
                            this.InfectedCell1.RetractLimbs();
                            LocalTypeBCooperation1.ClosestHealthyCell=null;
                        }
                        else
                        {
                            LocalTypeBCooperation1.GetGeometry();
                            // A hunting cell does not move toward its target; it only switches to
                            // ATTACKING once within AttackingRange, and movement is left to that
                            // state.
                            if(LocalTypeBCooperation1.CellHealthyCellVector.Length()<LocalTypeBCooperation.AttackingRange)
                            {
                                LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.ATTACKING;
                            }
                            
                        }
                    }
                    break;
                case LocalTypeBCooperationStates.ATTACKING:
                    // An attacker without a target returns to hunting, so a dropped target leads
                    // back to a fresh search.
                    if(LocalTypeBCooperation1.ClosestHealthyCell==null)
                    {
                        this.InfectedCell1.RetractLimbs();
                        LocalTypeBCooperation1.ClosestInfectedCell=null;
                        LocalTypeBCooperation1.ClosestHealthyCell=null;
                        LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.HUNTING;
                    }
                    else
                    {
                        // Dropping the target here leaves the state as ATTACKING, so the next
                        // update takes the branch above and returns to HUNTING.
                        if(LocalTypeBCooperation1.ClosestHealthyCell.Infected==true || this.InfectedCell1.LocalCellularNeighborhood.Contains(LocalTypeBCooperation1.ClosestHealthyCell))
                        {
                            this.InfectedCell1.RetractLimbs();
                            LocalTypeBCooperation1.ClosestHealthyCell=null;
                        }
                        else
                        {

                            // The neighbor-count rules from HUNTING apply again, but only while a
                            // valid target is held.
                            if(this.InfectedCell1.LocalCellularNeighborhood.Count==0)
                            {
                                this.InfectedCell1.RetractLimbs();
                                LocalTypeBCooperation1.ClosestInfectedCell=null;
                                LocalTypeBCooperation1.ClosestHealthyCell=null;
                                LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RETRACTING;
                            }
                            else if(this.InfectedCell1.LocalCellularNeighborhood.Count>LocalTypeBCooperation.MaxNeighbors)
                            {
                                this.InfectedCell1.RetractLimbs();
                                LocalTypeBCooperation1.ClosestInfectedCell=null;
                                LocalTypeBCooperation1.ClosestHealthyCell=null;
                                LocalTypeBCooperation1.LocalTypeBCooperationState=LocalTypeBCooperationStates.RESTING;
                            }
                            else
                            {
                                // The cell grows one limb at a time. A new limb reaches for the
                                // target only when the cell has none and the target is within
                                // AttackingRange. Otherwise the cell accelerates along the unit
                                // direction to the target while under SpeedLimit.
                                if(this.InfectedCell1.LocalLimbNeighborhood.Count==0)
                                {
                                    LocalTypeBCooperation1.GetGeometry();
                                    if(LocalTypeBCooperation1.CellHealthyCellVector.Length()<LocalTypeBCooperation.AttackingRange)
                                    {
                                        ((CellularUniverse)this.CurrentUniverse).LimbGenerator1.GrowLimb(this.InfectedCell1);
                                        this.InfectedCell1.ReachCell(LocalTypeBCooperation1.ClosestHealthyCell);           
                                    }
                                    else
                                    {
                                        if(this.InfectedCell1.Speed.Length()<LocalTypeBCooperation.SpeedLimit)
                                        {
                                            this.InfectedCell1.Speed.X+=LocalTypeBCooperation.MovingSpeed*LocalTypeBCooperation1.NormalCellHealthyCellVector.X;
                                            this.InfectedCell1.Speed.Y+=LocalTypeBCooperation.MovingSpeed*LocalTypeBCooperation1.NormalCellHealthyCellVector.Y;
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                    break;
                // Resting does nothing in Behave; the cell leaves this state only through Think's
                // chance rolls.
                case LocalTypeBCooperationStates.RESTING:
                break;
            }
        }

    
    }
}
