/*
 * Each collision pass pairs every active limb with every active cell. It acts in just two cases: a
 * reaching limb touching the cell it targets, or a retracting limb touching its own parent cell. A
 * cheap axis-aligned box test filters out pairs before the shared circle geometry is computed. On
 * a reach, the owner cell's type and the target's type decide what happens: a plasma bridge is
 * built and the limb killed, a bomb cell is burst while the limb keeps searching, or the limb
 * gives up. A retracting limb that touches its parent is killed.
 */
using System;
namespace Infection
{
    class LimbCellCollisions : HiveMind1.BinaryCollisionModel
    {
        /// <summary>
        /// These are scratch references for the pair under test. They are overwritten on every
        /// iteration and carry no meaning between calls.
        /// </summary>
        Limb Limb1;
        Cell Cell1;
        /// <summary>
        /// A single geometry object is reused for every tested pair instead of being allocated per
        /// pair.
        /// </summary>
        HiveMind1.CircleCircleIntersectionGeometry CollisionGeometry;

        /// <summary>
        /// The family order matters: limbs become family 1 and cells family 2, and the casts in
        /// ManageCollisions depend on that order.
        /// </summary>
        public LimbCellCollisions()
            : base((int)Cellular_Universe_Entities.LIMBS, (int)Cellular_Universe_Entities.CELLS)
        {
            this.CollisionGeometry = new HiveMind1.CircleCircleIntersectionGeometry();
        }
        public override void ManageCollisions()
        {
            // With no active limbs or no active cells there are no pairs, so the pass returns at
            // once.
            if ((this.EntityFamily1Reference.ActiveEntitiesCount == 0) || (this.EntityFamily2Reference.ActiveEntitiesCount == 0)) { return; }
            for (int i = 0; i < this.EntityFamily1Reference.ActiveEntitiesCount; i++)
            {
                // Each limb is read by index from the active list.
                Limb1 = (Limb)this.EntityFamily1Reference.ActiveEntitiesList[i];
                for (int k = 0; k < this.EntityFamily2Reference.ActiveEntitiesCount; k++)
                {
                    // The inner loop visits every active cell for each limb, so one pass performs
                    // limbs-times-cells box tests.
                    Cell1 = (Cell)this.EntityFamily2Reference.ActiveEntitiesList[k];
                    // Box rejection skips a pair when the gap on either axis exceeds the radius
                    // sum. Example: a cell at (0,0) with radius 10 and a limb with radius 5 give a
                    // sum of 15. A limb at (25,3) fails on X and is skipped. A limb at (12,9)
                    // passes both axes and goes on to the circle test, since the box still admits
                    // corners that the circles do not touch.
                    if ((Math.Abs(Cell1.Position.X - Limb1.Position.X) > (Cell1.Radius + Limb1.Radius)) || (Math.Abs(Cell1.Position.Y - Limb1.Position.Y) > (Cell1.Radius + Limb1.Radius)))
                    {
                        continue;
                    }
                    // Only the limb's own destination cell counts. Touching any other cell while
                    // reaching does nothing here.
                    if ((Limb1.LimbBehavior1.LimbBehaviorState == LimbBehaviorStates.REACHING) && (Limb1.LimbBehavior1.DestinationCell == Cell1))
                    {
                        //Yo, here's the thing.  This extra condition prevents the limbs from continuing to reach out for a cell
                        //after the cell dies.
                        if (Cell1.Alive == false)
                        {
                            // If the target has died, limbs owned by user-controlled or mover
                            // cells go back to searching at searching speed and keep their
                            // destination reference. Limbs of every other owner type retract and
                            // drop the destination.
                            if ((Limb1.Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL) || (Limb1.Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL))
                            {
                                Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                                // The speed is read from the searching property table at the
                                // MOVE_SPEED index.
                                Limb1.MovementSpeed = Limb1.LimbBehavior1.SearchingLimbInteractionTypes[(int)LimbInteractionPropertyTypes.MOVE_SPEED];
                            }
                            else
                            {
                                // The retracting speed comes from the retracting table in the same
                                // way.
                                Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                                Limb1.MovementSpeed = Limb1.LimbBehavior1.RetractingLimbInteractionTypes[(int)LimbInteractionPropertyTypes.MOVE_SPEED];
                                Limb1.LimbBehavior1.DestinationCell = null;
                            }
                            // A dead target gets no geometry test and no bridge, and the pass
                            // moves on to the next cell.
                            continue;
                        }
                        // The limb is passed first and the cell second. The outcome is read
                        // through RadialDistance and RadiusSum just below.
                        this.CollisionGeometry.SetReferentialGeometry(ref Limb1.Position, ref Limb1.Radius, ref Cell1.Position, ref Cell1.Radius);
                        this.CollisionGeometry.ComputeBinaryGeometry();
                        // The comparison is strictly less than, so a pair whose distance exactly
                        // equals the radius sum does not count as contact.
                        if (this.CollisionGeometry.RadialDistance < this.CollisionGeometry.RadiusSum)
                        {
                            // The grab goes ahead only when the target is not already in the
                            // owner's cellular neighborhood. Otherwise the else branch further
                            // down makes the limb give up.
                            if (Limb1.CellLimbPlasmaBridge1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false)
                            {
                                // The sound plays only for limbs inside the drawing zone, but the
                                // bridge logic below runs either way.
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Limb1.Position))
                                {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateGrabbingSound();
                                }
                                // Only a limb owned by the user-controlled cell triggers the
                                // controller vibration.
                                if (Limb1.Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL)
                                {
                                    ((InputManager)CurrentUniverse.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Vibrate(15, .2f);
                                }
                                // For healthy owners, a plain infected target is absorbed through
                                // a bridge and the limb is consumed. A bomb-infected target
                                // releases ten projectiles of its virus type plus two sets of six
                                // particles, is killed, and the limb survives. The particle
                                // argument is the cell radius divided by 2.7, so a radius of 27
                                // passes 10. Any other target type gets a unidirectional
                                // attraction bridge.
                                if ((Limb1.Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL) || (Limb1.Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL))
                                {
                                    if (Cell1.CellType == CellTypes.TYPE_A_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_A_BOMB_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_A_VIRUS, Cell1.Position, 10);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                                        // The limb is not killed in this branch, so it outlives
                                        // the bomb cell and returns to searching. Its
                                        // MovementSpeed is left unchanged.
                                        Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_B_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_B_BOMB_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_B_VIRUS, Cell1.Position, 10);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                                        // This is the same burst as the type A bomb, with type B
                                        // virus projectiles.
                                        Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_C_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_C_BOMB_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_C_VIRUS, Cell1.Position, 10);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                                        Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_E_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_E_BOMB_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_E_VIRUS, Cell1.Position, 10);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                                        Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_F_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if (Cell1.CellType == CellTypes.TYPE_F_BOMB_INFECTED_CELL)
                                    {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_F_VIRUS, Cell1.Position, 10);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, Cell1.Radius / 2.7F, 6, true);
                                        ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                                        Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                                    }
                                    else
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                }
                                else if (Limb1.Cell1.CellType == CellTypes.TYPE_A_INFECTED_CELL)
                                {
                                    // A type A owner joins an unlinked type A cell with a
                                    // bidirectional attraction bridge, or starts an infection
                                    // bridge on any uninfected unlinked cell. A target infected
                                    // with a different type matches neither condition, and the
                                    // limb stays reaching with nothing done this pass.
                                    if ((Cell1.CellType == CellTypes.TYPE_A_INFECTED_CELL) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_A_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if ((Cell1.Infected == false) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_A_ELASTIC_INFECTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                }
                                else if (Limb1.Cell1.CellType == CellTypes.TYPE_B_INFECTED_CELL)
                                {
                                    // Type B follows the type A pattern, using its own bridge
                                    // types.
                                    if ((Cell1.CellType == CellTypes.TYPE_B_INFECTED_CELL) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if ((Cell1.Infected == false) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_B_ELASTIC_INFECTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                }
                                else if (Limb1.Cell1.CellType == CellTypes.TYPE_C_INFECTED_CELL)
                                {
                                    // Type C differs in joining same-type cells with a
                                    // hard-distance bridge rather than elastic attraction.
                                    if ((Cell1.CellType == CellTypes.TYPE_C_INFECTED_CELL) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if ((Cell1.Infected == false) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_C_ELASTIC_INFECTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                }
                                else if (Limb1.Cell1.CellType == CellTypes.TYPE_E_INFECTED_CELL)
                                {
                                    // Type E also joins same-type cells with a hard-distance
                                    // bridge.
                                    if ((Cell1.CellType == CellTypes.TYPE_E_INFECTED_CELL) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if ((Cell1.Infected == false) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_E_ELASTIC_INFECTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                }
                                else if (Limb1.Cell1.CellType == CellTypes.TYPE_F_INFECTED_CELL)
                                {
                                    // Type F goes back to elastic attraction for same-type cells.
                                    // Owner types that have no branch in this chain, such as the
                                    // bomb-infected types, take no action on contact.
                                    if ((Cell1.CellType == CellTypes.TYPE_F_INFECTED_CELL) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_F_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                    else if ((Cell1.Infected == false) && (Limb1.Cell1.LocalCellularNeighborhood.Contains(Cell1) == false))
                                    {
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Limb1.Cell1, Cell1, CellCellPlasmaBridgeTypes.TYPE_F_ELASTIC_INFECTION);
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                                    }
                                }
                            }
                            else
                            {
                                // When the target is already linked to the owner, the limb gives
                                // up. It makes the same search-or-retract choice as for a dead
                                // target.
                                if ((Limb1.Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL) || (Limb1.Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL))
                                {
                                    Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                                    // Like the dead-target case, a searching limb keeps its
                                    // destination reference here.
                                    Limb1.MovementSpeed = Limb1.LimbBehavior1.SearchingLimbInteractionTypes[(int)LimbInteractionPropertyTypes.MOVE_SPEED];
                                }
                                else
                                {
                                    Limb1.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                                    Limb1.MovementSpeed = Limb1.LimbBehavior1.RetractingLimbInteractionTypes[(int)LimbInteractionPropertyTypes.MOVE_SPEED];
                                    // Only a retracting limb has its destination cleared.
                                    Limb1.LimbBehavior1.DestinationCell = null;
                                }
                            }
                        }// if distance< radiusSum1
                    }//ifreaching
                    else if ((Limb1.LimbBehavior1.LimbBehaviorState == LimbBehaviorStates.RETRACTING) && (Limb1.Cell1 == Cell1))
                    {
                        // A retracting limb is tested only against its own parent cell, and it is
                        // removed once it touches that cell.
                        this.CollisionGeometry.SetReferentialGeometry(ref Limb1.Position, ref Limb1.Radius, ref Cell1.Position, ref Cell1.Radius);
                        this.CollisionGeometry.ComputeBinaryGeometry();
                        if (this.CollisionGeometry.RadialDistance < this.CollisionGeometry.RadiusSum)
                        {
                            ((CellularUniverse)CurrentUniverse).LimbGenerator1.KillLimb(Limb1);
                        }

                    }

                }//cell for loop

            }//limb for loop
        }//manage collisions
    }//end of LimbCellCollisions
}
