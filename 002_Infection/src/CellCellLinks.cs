/*
 * Keeps each link between two cells in step with the simulation on every update of a link process.
 * The update copies the link's cells and plasma bridge into scratch fields and measures the pair
 * with a reused circle-circle geometry. It then moves the bridge endpoints onto the cell centers.
 * After that it either breaks an overstretched bridge or applies the link's enabled effects in a
 * fixed order: absorption, infection, healing, elastic force and hard distance. Killing an
 * absorbed cell or infecting the second cell ends the update before the later effects run.
 */
using System;
using Microsoft.Xna.Framework;
using HiveMind1;
namespace Infection
{
    class CellCellLinks:ProcessFamily
    {
        /// <summary>
        /// Scratch references overwritten at the start of each UpdateProcess call, so they only
        /// describe the link being processed at that moment.
        /// </summary>
        public CellCellLink CellCellLink1;
        public Cell Cell1;
        public Cell Cell2;
        public CellCellPlasmaBridge CellCellPlasmaBridge1;
        /// <summary>
        /// One geometry object, built in the constructor and reused for every link, so its state
        /// only holds for the pair most recently passed to SetReferentialGeometry.
        /// </summary>
        HiveMind1.CircleCircleIntersectionGeometry ProcessGeometry;
        public CellCellLinks(int ProcessFamilyName,int ProcessFamilySize):base(ProcessFamilyName,ProcessFamilySize)
        {
            this.ProcessGeometry=new HiveMind1.CircleCircleIntersectionGeometry();
        }
        protected override Process CreateProcess( params Object[] Properties)
        {
            // Properties must arrive in the order first cell, second cell, plasma bridge; each is
            // cast to that type.
            return new CellCellLink(this.ProcessFamilyName,(Cell)Properties[0],(Cell)Properties[1],(CellCellPlasmaBridge)Properties[2]);
        }
        protected override void UpdateProcess(HiveMind1.Process CurrentProcess)
        {
            this.CellCellLink1=(CellCellLink)CurrentProcess;
            this.Cell1=CellCellLink1.Cell1;
            this.Cell2=CellCellLink1.Cell2;
            this.CellCellPlasmaBridge1=CellCellLink1.CellCellPlasmaBridge1;
            
            // The geometry is computed before any effect because the elastic and hard distance
            // interactions below read it, so it reflects positions as they stood before this
            // update's forces.
            this.ProcessGeometry.SetReferentialGeometry(ref Cell1.Position,ref Cell1.Radius,ref Cell2.Position,ref Cell2.Radius);
            this.ProcessGeometry.ComputeBinaryGeometry();
            
            CellCellPlasmaBridge1.P1.X=Cell1.Position.X;
            CellCellPlasmaBridge1.P1.Y=Cell1.Position.Y;
            CellCellPlasmaBridge1.P2.X=Cell2.Position.X;
            CellCellPlasmaBridge1.P2.Y=Cell2.Position.Y;
            // The slope, and the length read by the break test, are refreshed only after both
            // endpoints are moved, so the test uses the current distance between the centers.
            CellCellPlasmaBridge1.UpdateSlope();
            
            // A bridge breaks when stretched more than 20 percent past its rest distance, e.g.
            // NeutralDistance 50 breaks above a length of 60. HEALTHY_HARD_DISTANCE bridges are
            // exempt. Breaking retracts limbs, destroys the bridge and skips every effect below.
            if(CellCellPlasmaBridge1.Lenght>1.2f*CellCellLink1.NeutralDistance && CellCellPlasmaBridge1.CellCellPlasmaBridgeType!=CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE)
            {
                // The sound plays only when the bridge center lies in the drawn area, so
                // off-screen breaks are silent.
                if(this.CurrentUniverse.Drawings.InsideDrawingZone(ref CellCellPlasmaBridge1.Center))
                {
                    ((CellularUniverse)this.CurrentUniverse).SoundGenerator1.GenerateBreakingSound();
                }
                // Vibration depends only on the first cell being user controlled; a user cell held
                // as the second cell gives no vibration.
                if(this.Cell1.CellType==CellTypes.USER_CONTROLLED_TCELL)
                {
                    ((InputManager)this.CurrentUniverse.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Vibrate(10,0.3f);
                }
                ((CellularUniverse)(this.CurrentUniverse)).LimbGenerator1.RetractLimbs(CellCellPlasmaBridge1);
                ((CellularUniverse)(this.CurrentUniverse)).LinkGenerator1.DestroyBridge(CellCellPlasmaBridge1);
                ((CellularUniverse)(this.CurrentUniverse)).ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellPlasmaBridge1.Center,CellCellPlasmaBridge1.Width*0.5f,4,false);
            }
            else
            {
                // Effects change a radius through its square, so AbsortionSpeed and FeedingSpeed
                // act as area per update rather than length.
                float AreaSliceValue;

                if(CellCellLink1.Absorption)
                {
                    // Cells under radius 5 are killed instead of shrunk, and the return skips
                    // infection, healing and forces for this link.
                    if(Cell2.Radius<5)
                    {
                        if(this.CurrentUniverse.Drawings.InsideDrawingZone(ref Cell2.Position))
                        {
                            ((CellularUniverse)this.CurrentUniverse).SoundGenerator1.GenerateBreakingSound();
                        }
                        ((CellularUniverse)(this.CurrentUniverse)).CellGenerator1.KillCell(Cell2);
                        return;
                    }
                    AreaSliceValue=Cell2.Radius*Cell2.Radius;
                    AreaSliceValue-=CellCellLink1.AbsortionSpeed;
                    // E.g. radius 6 with AbsortionSpeed 11 gives 36 minus 11 = 25, so the new
                    // radius is 5 and a later absorption step shrinks it below 5 and kills it.
                    Cell2.Radius=(float)Math.Sqrt((double)(AreaSliceValue));
                }
                if(CellCellLink1.Infection)
                {
                    // Once the second cell is infected, the link feeds both cells instead of
                    // damaging the second.
                    if(CellCellLink1.Cell2.Infected==true)
                    {
                        AreaSliceValue=0.0f;
                        // The limit of 10 is tested before growth, so one step can push a radius
                        // slightly past 10, e.g. 9.9 with FeedingSpeed 17 gives about 10.78.
                        if(CellCellLink1.Cell1.Radius<10)
                        {
                            AreaSliceValue=CellCellLink1.Cell1.Radius*CellCellLink1.Cell1.Radius;
                            AreaSliceValue+=CellCellLink1.FeedingSpeed;
                            CellCellLink1.Cell1.Radius=(float)Math.Sqrt((double)(AreaSliceValue));
                        }
                        if(CellCellLink1.Cell2.Radius<10)
                        {
                            AreaSliceValue=CellCellLink1.Cell2.Radius*CellCellLink1.Cell2.Radius;
                            AreaSliceValue+=CellCellLink1.FeedingSpeed;
                            CellCellLink1.Cell2.Radius=(float)Math.Sqrt((double)(AreaSliceValue));
                        }

                    }
                    else
                    {
                        // The check comes before the subtraction, so the cell is converted on the
                        // first update that finds its health under 50. It takes the first cell's
                        // cooperation type, and the return skips the remaining effects.
                        if(CellCellLink1.Cell2.Health<50.0f)
                        {
                            if(this.CurrentUniverse.Drawings.InsideDrawingZone(ref Cell2.Position))
                            {
                                ((CellularUniverse)this.CurrentUniverse).SoundGenerator1.GenerateBreakingSound();
                            }
                            ((CellularUniverse)(this.CurrentUniverse)).CellGenerator1.InfectCell(CellCellLink1.Cell2,CellCellLink1.Cell1.LocalCellularCooperation1.LocalCellularCooperationType);
                            return;
                        }
                        CellCellLink1.Cell2.Health-=CellCellLink1.InfectionSpeed;                        
                    }
                }

                if(CellCellLink1.Heal)
                {
                    if(Cell2.Health<255.0f)
                    {
                        Cell2.Health+=CellCellLink1.HealingSpeed;
                        // Health is capped at 255, e.g. 250 plus a HealingSpeed of 10 gives 260,
                        // stored as 255.
                        if(Cell2.Health>=255.0f)
                        {
                            Cell2.Health=255.0f;
                        }
                    }
                }

                if(CellCellLink1.ElasticDistance)
                {
                    if(CellCellLink1.Bidirectional)
                    {
                        // A bidirectional link changes both cells' accelerations relative to
                        // NeutralDistance, using the link's own Elasticity.
                        HiveMind1.Transformations.BinaryElasticInteraction(ProcessGeometry,ref Cell1.Acceleration,ref Cell2.Acceleration,CellCellLink1.Elasticity,CellCellLink1.NeutralDistance);
                       
                        // Confined and accumulator cells have their ConfinedCellBehavior core
                        // reset to their current position, so the confinement anchor follows the
                        // cell as the link moves it. The cast requires these cell types to carry
                        // that behavior.
                        if(CellCellLink1.Cell1.CellType==CellTypes.ACCUMULATOR_HEALTHY_CELL || CellCellLink1.Cell1.CellType==CellTypes.CONFINED_HEALTHY_CELL)
                        {
                            ((ConfinedCellBehavior)CellCellLink1.Cell1.CellularBehavior1).Core.X=CellCellLink1.Cell1.Position.X;
                            ((ConfinedCellBehavior)CellCellLink1.Cell1.CellularBehavior1).Core.Y=CellCellLink1.Cell1.Position.Y;
                        }

                        if(CellCellLink1.Cell2.CellType==CellTypes.ACCUMULATOR_HEALTHY_CELL || CellCellLink1.Cell2.CellType==CellTypes.CONFINED_HEALTHY_CELL)
                        {
                            ((ConfinedCellBehavior)CellCellLink1.Cell2.CellularBehavior1).Core.X=CellCellLink1.Cell2.Position.X;
                            ((ConfinedCellBehavior)CellCellLink1.Cell2.CellularBehavior1).Core.Y=CellCellLink1.Cell2.Position.Y;
                        }

                    }
                    else if(CellCellLink1.Unidirectional)
                    {
                        // Only the second cell is acted on, with a fixed elasticity of 30 rather
                        // than the link's Elasticity value.
                        HiveMind1.Transformations.UnaryElasticInteraction(ProcessGeometry,ref Cell2.Acceleration,30.0f,CellCellLink1.NeutralDistance);

                        if(CellCellLink1.Cell2.CellType==CellTypes.ACCUMULATOR_HEALTHY_CELL || CellCellLink1.Cell2.CellType==CellTypes.CONFINED_HEALTHY_CELL)
                        {
                            ((ConfinedCellBehavior)CellCellLink1.Cell2.CellularBehavior1).Core.X=CellCellLink1.Cell2.Position.X;
                            ((ConfinedCellBehavior)CellCellLink1.Cell2.CellularBehavior1).Core.Y=CellCellLink1.Cell2.Position.Y;
                        }
                    }
                }

                if(CellCellLink1.HardDistance)
                {
                    // Hard distance changes the positions and speeds of both cells as well as
                    // their accelerations, using the geometry computed at the start of this
                    // update.
                    HiveMind1.Transformations.HardDistanceInteraction(ProcessGeometry,ref Cell1.Position,ref Cell1.Speed,ref Cell1.Acceleration,ref Cell2.Position,ref Cell2.Speed,ref Cell2.Acceleration,CellCellLink1.NeutralDistance);
                }

                if(CellCellLink1.ElasticAngle)
                {

                }

                if(CellCellLink1.HardAngle)
                {
                    
                }

            }

        }
    }
}
