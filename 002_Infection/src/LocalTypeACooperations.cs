/*
 * Drives each type A local cooperation process through four states: RETRACTING, HUNTING, ATTACKING
 * and RESTING. UpdateProcess loads the process and its infected cell into scratch fields and
 * refreshes the neighborhood. With probability ThinkingChance it calls Think, which may switch
 * state at random. It always calls Behave, which acts on the current state. Think and Behave read
 * the scratch fields, so they only work when UpdateProcess has set them first. Most state changes
 * first retract the cell's limbs and clear both remembered targets, so the new state starts
 * without a stale limb or target.
 */
using System;
using System.Linq;
using HiveMind1;

namespace Infection
{
    class LocalTypeACooperations : ProcessFamily
    {
        // Properties
        private LocalTypeACooperation LocalTypeACooperation1;
        private Cell InfectedCell1;

        /// <summary>
        /// This is a reused buffer for the offset from this cell to a neighbor's healthy target,
        /// measured in HUNTING.
        /// </summary>
        Microsoft.Xna.Framework.Vector2 CellCellVector = Microsoft.Xna.Framework.Vector2.Zero;

        // Constructor
        public LocalTypeACooperations(int ProcessFamilyName, int ProcessFamilySize)
            : base(ProcessFamilyName, ProcessFamilySize)
        {
            this.ProcessFamilyFrequency = 0.3f;
        }

        // Methods
        protected override Process CreateProcess(params object[] Properties)
        {
            // Properties[0] must be the infected Cell. A different type throws
            // InvalidCastException.
            return new LocalTypeACooperation(this.ProcessFamilyName, (Cell)Properties[0]);
        }

        /// <summary>
        /// The order per update is: load the scratch fields, refresh the neighborhood, maybe Think,
        /// then Behave. Any state switch made by Think is therefore acted on in the same update.
        /// </summary>
        protected override void UpdateProcess(Process CurrentProcess)
        {
            this.LocalTypeACooperation1 = (LocalTypeACooperation)CurrentProcess;
            this.InfectedCell1 = this.LocalTypeACooperation1.InfectedCell;

            this.LocalTypeACooperation1.GetLocalNeighborhood();

            // Think
            float RandomNumber = (float)this.CurrentUniverse.Randomness.NextDouble();

            if (RandomNumber < this.LocalTypeACooperation1.ThinkingChance)
            {
                this.Think();
            }

            // Behave
            this.Behave();
        }

        /// <summary>
        /// Geometry and chances are refreshed first, then a single random draw is compared against
        /// two cumulative thresholds that depend on the state. A draw past both thresholds leaves
        /// the state unchanged. AttackingChance is never consulted here, so Think never enters
        /// ATTACKING; only Behave does.
        /// </summary>
        public void Think()
        {
            this.LocalTypeACooperation1.GetGeometry();
            this.LocalTypeACooperation1.GetChances();

            // One draw serves both branches, so the second threshold is the sum of two chances.
            // With RestingChance 0.2 and HuntingChance 0.5, a draw of 0.1 gives RESTING, 0.6 gives
            // HUNTING, and 0.8 keeps RETRACTING.
            float RandomNumber = (float)this.CurrentUniverse.Randomness.NextDouble();

            switch (this.LocalTypeACooperation1.LocalTypeACooperationState)
            {
                case LocalTypeACooperationStates.RETRACTING:
                    // Change state
                    if (RandomNumber < this.LocalTypeACooperation1.RestingChance)
                    {
                        // Limbs are pulled in and both targets forgotten, so the new state starts
                        // its own search.
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RESTING;
                    }
                    else if (RandomNumber < this.LocalTypeACooperation1.RestingChance + this.LocalTypeACooperation1.HuntingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.HUNTING;
                    }
                    break;

                // A hunting cell can drop to RESTING, or with the second threshold to RETRACTING.
                // It never leaves for ATTACKING here.
                case LocalTypeACooperationStates.HUNTING:
                    // Change state
                    if (RandomNumber < this.LocalTypeACooperation1.RestingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RESTING;
                    }
                    else if (RandomNumber < this.LocalTypeACooperation1.RestingChance + this.LocalTypeACooperation1.RetractingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RETRACTING;
                    }
                    break;

                // An attacking cell can fall back to RESTING or HUNTING. Either way it loses its
                // healthy target.
                case LocalTypeACooperationStates.ATTACKING:
                    // Change state
                    if (RandomNumber < this.LocalTypeACooperation1.RestingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RESTING;
                    }
                    else if (RandomNumber < this.LocalTypeACooperation1.RestingChance + this.LocalTypeACooperation1.HuntingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.HUNTING;
                    }
                    break;

                // A resting cell checks RetractingChance first, then the running sum with
                // HuntingChance.
                case LocalTypeACooperationStates.RESTING:
                    // Change state
                    if (RandomNumber < this.LocalTypeACooperation1.RetractingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RETRACTING;
                    }
                    else if (RandomNumber < this.LocalTypeACooperation1.RetractingChance + this.LocalTypeACooperation1.HuntingChance)
                    {
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.HUNTING;
                    }
                    break;
            }

        }

        /// <summary>
        /// The neighborhood is refreshed again before acting, so the counts reflect any cells that
        /// changed since UpdateProcess. Each state either moves toward its target, grows a limb,
        /// searches, or changes state. RESTING does nothing here, so only Think can leave it.
        /// </summary>
        public void Behave()
        {
            this.LocalTypeACooperation1.GetLocalNeighborhood();

            switch (this.LocalTypeACooperation1.LocalTypeACooperationState)
            {
                case LocalTypeACooperationStates.RETRACTING:
                    // Has no closest infected cell
                    if (this.LocalTypeACooperation1.ClosestInfectedCell == null)
                    {
                        // A cell with more than MaxNeighbors neighbors stops looking for a partner
                        // and rests.
                        if (this.InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeACooperation.MaxNeighbors)
                        {
                            this.InfectedCell1.RetractLimbs();
                            this.LocalTypeACooperation1.ClosestInfectedCell = null;
                            this.LocalTypeACooperation1.ClosestHealthyCell = null;
                            this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RESTING;
                        }
                        else
                        {
                            // The search result is first used on the next update, when the target
                            // is no longer null.
                            this.LocalTypeACooperation1.GetClosestInfectedCell();
                        }
                    }
                    // Has closest infected cell
                    else
                    {
                        // Needs to forget
                        if (this.LocalTypeACooperation1.ClosestInfectedCell.Alive == false || this.InfectedCell1.LocalCellularNeighborhood.Contains(this.LocalTypeACooperation1.ClosestInfectedCell) == true)
                        {
                            // A target that has died, or that is already in the neighborhood, is
                            // forgotten. The state stays RETRACTING, so the next update searches
                            // again.
                            this.InfectedCell1.RetractLimbs();
                            this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        }
                        // Does not need to forget
                        else
                        {
                            // The vectors are recomputed here because a non-null target is now
                            // known.
                            this.LocalTypeACooperation1.GetGeometry();

                            // Growing a limb
                            if (this.InfectedCell1.LocalLimbNeighborhood.Count == 0 && this.LocalTypeACooperation1.CellInfectedCellVector.Length() < LocalTypeACooperation.RetractingRange)
                            {
                                ((CellularUniverse)this.CurrentUniverse).LimbGenerator1.GrowLimb(this.InfectedCell1);
                                // A limb is grown only when the cell has none out and the partner
                                // is nearer than RetractingRange. ReachCell is called right after
                                // GrowLimb, pointing at that partner.
                                this.InfectedCell1.ReachCell(this.LocalTypeACooperation1.ClosestInfectedCell);
                            }
                            // Already growing a limb
                            else
                            {
                                // If a limb is already out or the partner is still far away, the
                                // cell is pushed toward it instead. A push of MovingSpeed is added
                                // only while speed is below SpeedLimit, so one push can carry the
                                // speed past the limit. If both were 2, a speed of 1.5 could reach
                                // 3.5.
                                if (this.InfectedCell1.Speed.Length() < LocalTypeACooperation.SpeedLimit)
                                {
                                    this.InfectedCell1.Speed.X += LocalTypeACooperation.MovingSpeed * this.LocalTypeACooperation1.NormalCellInfectedCellVector.X;
                                    this.InfectedCell1.Speed.Y += LocalTypeACooperation.MovingSpeed * this.LocalTypeACooperation1.NormalCellInfectedCellVector.Y;
                                }
                            }
                        }
                    }
                    break;

                case LocalTypeACooperationStates.HUNTING:
                    // Has no closest healthy cell
                    if (this.LocalTypeACooperation1.ClosestHealthyCell == null)
                    {
                        // Too few neighbors sends the cell to RETRACTING, and too many sends it to
                        // RESTING. Only a count within [MinNeighbors, MaxNeighbors] goes on to
                        // hunt.
                        if (this.InfectedCell1.LocalCellularNeighborhood.Count < LocalTypeACooperation.MinNeighbors)
                        {
                            this.InfectedCell1.RetractLimbs();
                            this.LocalTypeACooperation1.ClosestInfectedCell = null;
                            this.LocalTypeACooperation1.ClosestHealthyCell = null;
                            this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RETRACTING;
                        }
                        else if (this.InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeACooperation.MaxNeighbors)
                        {
                            this.InfectedCell1.RetractLimbs();
                            this.LocalTypeACooperation1.ClosestInfectedCell = null;
                            this.LocalTypeACooperation1.ClosestHealthyCell = null;
                            this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RESTING;
                        }
                        else
                        {
                            // The cell first tries to join an attacking neighbor's target that
                            // lies within HuntingRange of this cell. The first match wins and the
                            // method returns, skipping the cell's own search. Each neighbor's
                            // LocalCellularCooperation1 must be a LocalTypeACooperation. A
                            // neighbor of another type throws on the cast, and a null one throws
                            // on the field access.
                            foreach (Cell Cell1 in this.LocalTypeACooperation1.LocalNeighborhood)
                            {
                                if (((LocalTypeACooperation)Cell1.LocalCellularCooperation1).LocalTypeACooperationState == LocalTypeACooperationStates.ATTACKING && ((LocalTypeACooperation)Cell1.LocalCellularCooperation1).ClosestHealthyCell != null)
                                {
                                    // The distance is measured from this cell, not from the
                                    // neighbor. An offset of (300, 400) has length 500, and the
                                    // strict < rejects it when HuntingRange is 500.
                                    this.CellCellVector.X = ((LocalTypeACooperation)Cell1.LocalCellularCooperation1).ClosestHealthyCell.Position.X - this.InfectedCell1.Position.X;
                                    this.CellCellVector.Y = ((LocalTypeACooperation)Cell1.LocalCellularCooperation1).ClosestHealthyCell.Position.Y - this.InfectedCell1.Position.Y;

                                    // Changing to attacking state
                                    if (this.CellCellVector.Length() < LocalTypeACooperation.HuntingRange)
                                    {
                                        // Joining an attack keeps the current limbs and takes the
                                        // neighbor's target as this cell's own.
                                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.ATTACKING;
                                        this.LocalTypeACooperation1.ClosestHealthyCell = ((LocalTypeACooperation)Cell1.LocalCellularCooperation1).ClosestHealthyCell;
                                        return;
                                    }
                                }
                            }
                            
                            // No neighbor qualified, so the cell looks for its own nearest healthy
                            // cell. The result is acted on in the next update.
                            this.LocalTypeACooperation1.GetClosestHealthyCell();
                        }
                    }
                    // Has closest healthy cell
                    else
                    {
                        // Needs to forget
                        if (this.LocalTypeACooperation1.ClosestHealthyCell.Infected == true || this.InfectedCell1.LocalCellularNeighborhood.Contains(this.LocalTypeACooperation1.ClosestHealthyCell) == true)
                        {
                            // A target that is already infected, or that is already in the
                            // neighborhood, is dropped. The state stays HUNTING, so the next
                            // update searches again.
                            this.InfectedCell1.RetractLimbs();
                            this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        }
                        // Does not need to forget
                        else
                        {
                            this.LocalTypeACooperation1.GetGeometry();

                            // Attack-ready state
                            if (this.LocalTypeACooperation1.CellHealthyCellVector.Length() < LocalTypeACooperation.AttackingRange)
                            {
                                // Within AttackingRange the cell switches to ATTACKING and keeps
                                // its target. Beyond that range nothing happens this update.
                                this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.ATTACKING;
                            }
                            // Approaching healthy cell
                            else
                            {
                                
                            }
                        }
                    }
                    break;

                case LocalTypeACooperationStates.ATTACKING:
                                        
                    // Has no closest healthy cell - Go back to hunting
                    if (this.LocalTypeACooperation1.ClosestHealthyCell == null)
                    {
                        // Without a target the cell retracts and goes back to HUNTING to find a
                        // new one.
                        this.InfectedCell1.RetractLimbs();
                        this.LocalTypeACooperation1.ClosestInfectedCell = null;
                        this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.HUNTING;
                    }
                    // Has closest healthy cell
                    else
                    {
                        // Needs to forget
                        if (this.LocalTypeACooperation1.ClosestHealthyCell.Infected == true || this.InfectedCell1.LocalCellularNeighborhood.Contains(this.LocalTypeACooperation1.ClosestHealthyCell) == true)
                        {
                            // Forgetting leaves the state at ATTACKING with a null target. The
                            // next update then takes the null branch above and returns the cell to
                            // HUNTING.
                            this.InfectedCell1.RetractLimbs();
                            this.LocalTypeACooperation1.ClosestHealthyCell = null;
                        }
                        // Does not need to forget
                        else
                        {
                            // Not enough neighborhood - Go back to retracting
                            if (this.InfectedCell1.LocalCellularNeighborhood.Count < LocalTypeACooperation.MinNeighbors)
                            {
                                // The neighbor count is checked only after the target proves
                                // valid. Fewer than MinNeighbors sends the cell to RETRACTING.
                                this.InfectedCell1.RetractLimbs();
                                this.LocalTypeACooperation1.ClosestInfectedCell = null;
                                this.LocalTypeACooperation1.ClosestHealthyCell = null;
                                this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RETRACTING;
                            }
                            // Too many neighbors - Go back to resting
                            else if (this.InfectedCell1.LocalCellularNeighborhood.Count > LocalTypeACooperation.MaxNeighbors)
                            {
                                this.InfectedCell1.RetractLimbs();
                                this.LocalTypeACooperation1.ClosestInfectedCell = null;
                                this.LocalTypeACooperation1.ClosestHealthyCell = null;
                                this.LocalTypeACooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RESTING;
                            }
                            // Good amount of neighbors
                            else
                            {
                                // No limb on the air
                                if (this.InfectedCell1.LocalLimbNeighborhood.Count == 0)
                                {
                                    // A cell acts only with no limb out. While a limb is extended,
                                    // this branch does nothing.
                                    this.LocalTypeACooperation1.GetGeometry();

                                    // Ready to attack
                                    if (this.LocalTypeACooperation1.CellHealthyCellVector.Length() < LocalTypeACooperation.AttackingRange)
                                    {
                                        ((CellularUniverse)this.CurrentUniverse).LimbGenerator1.GrowLimb(this.InfectedCell1);
                                        // Within AttackingRange a limb is grown and aimed at the
                                        // healthy cell.
                                        this.InfectedCell1.ReachCell(this.LocalTypeACooperation1.ClosestHealthyCell);
                                    }
                                    // Closing in
                                    else
                                    {
                                        // Beyond AttackingRange the cell closes in, using the same
                                        // speed-capped push as in RETRACTING.
                                        if (this.InfectedCell1.Speed.Length() < LocalTypeACooperation.SpeedLimit)
                                        {
                                            this.InfectedCell1.Speed.X += LocalTypeACooperation.MovingSpeed * this.LocalTypeACooperation1.NormalCellHealthyCellVector.X;
                                            this.InfectedCell1.Speed.Y += LocalTypeACooperation.MovingSpeed * this.LocalTypeACooperation1.NormalCellHealthyCellVector.Y;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                case LocalTypeACooperationStates.RESTING:
                    break;
            }
        }
    }
}
