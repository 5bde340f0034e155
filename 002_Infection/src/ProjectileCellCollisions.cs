/*
 * Tests every live projectile against every live cell on each call. A cheap axis-distance box test
 * discards most pairs before the circle geometry is computed. A hit counts only when the circles
 * overlap by more than 5 * Coefficient. A virus that meets an infected cell passes untouched and
 * can still hit later cells, as does an antibody that is stopped or meets the T cell. Every other
 * hit ends the projectile through KillProjectile, and the loops read the Alive flags to skip
 * entities already killed in this call.
 */
using DynamicalEnvironment;
using HiveMind1;
using Microsoft.Xna.Framework;
using System;

namespace Infection {
    /// <summary>
    /// Resolves hits between projectiles (family 1) and cells (family 2): moving antibodies pop
    /// infected cells or shove healthy ones, and viruses infect healthy cells.
    /// </summary>
    class ProjectileCellCollisions : BinaryCollisionModel {
        Projectile Projectile1;
        Cell Cell1;
        /// <summary>
        /// Created once in the constructor and reused for every pair, so its results describe only
        /// the pair most recently computed.
        /// </summary>
        CircleCircleIntersectionGeometry CollisionGeometry;

        /// <summary>
        /// Projectiles are family 1 and cells are family 2; the casts in ManageCollisions depend on
        /// that order.
        /// </summary>
        public ProjectileCellCollisions() : base((int)Cellular_Universe_Entities.PROJECTILES, (int)Cellular_Universe_Entities.CELLS) {
            this.CollisionGeometry = new CircleCircleIntersectionGeometry();
        }

        public override void ManageCollisions() {
            // With either family empty no pair can exist, so nothing is checked.
            if (EntityFamily1Reference.ActiveEntitiesCount == 0 || EntityFamily2Reference.ActiveEntitiesCount == 0) {
                return;
            }
            // Projectiles form the outer loop. Each projectile scans cells in list order until its
            // Alive flag is cleared, while a healthy cell can be knocked by several antibodies in
            // the same call.
            for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++) {
                Projectile1 = (Projectile)EntityFamily1Reference.ActiveEntitiesList[i];
                if (Projectile1.Alive == false) {
                    continue;
                }
                for (int j = 0; j < EntityFamily2Reference.ActiveEntitiesCount; j++) {
                    // A projectile spent on an earlier cell hits no more, and a cell killed
                    // earlier this frame is not hit again.
                    if (Projectile1.Alive == false) {
                        break;
                    }
                    Cell1 = (Cell)EntityFamily2Reference.ActiveEntitiesList[j];
                    if (Cell1.Alive == false) {
                        continue;
                    }
                    // Box test: if the centers are farther apart than the radius sum on either
                    // axis, the circles cannot touch. Example: radii 10 and 30 give 40, so a cell
                    // 50 units away in X is skipped before any geometry call.
                    if (Math.Abs(Cell1.Position.X - Projectile1.Position.X) > Cell1.Radius + Projectile1.Radius || Math.Abs(Cell1.Position.Y - Projectile1.Position.Y) > Cell1.Radius + Projectile1.Radius) {
                        continue;
                    }
                    // Positions and radii are passed by ref, projectile first.
                    // ComputeBinaryGeometry then fills RadialDistance, RadiusSum and
                    // SegmentVector, which the test and the push below read.
                    this.CollisionGeometry.SetReferentialGeometry(ref Projectile1.Position, ref Projectile1.Radius, ref Cell1.Position, ref Cell1.Radius);
                    CollisionGeometry.ComputeBinaryGeometry();
                    // Requires real overlap, not mere contact. With RadiusSum 40 and Coefficient
                    // 1, the centers must be under 35 apart.
                    if (CollisionGeometry.RadialDistance < CollisionGeometry.RadiusSum - 5 * GlobalVariables.Coefficient) {
                        // An antibody only acts while it is moving and never on the player's T
                        // cell; a stopped one is harmless.
                        if (Projectile1.ProjectileType == ProjectileTypes.ANTIBODY && Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL && (Projectile1.Speed.X != 0 || Projectile1.Speed.Y != 0)) {
                            // An infected cell hit by an antibody bursts: bomb types release 20 viruses
                            // of their type, others release 15 matching their cooperation type.
                            if (Cell1.Infected) {
                                // Bomb cell types are matched first, by cell type, and each maps
                                // to the virus of its own letter.
                                if (Cell1.CellType == CellTypes.TYPE_A_BOMB_INFECTED_CELL) {
                                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_A_VIRUS, Cell1.Position, 20);
                                } else if (Cell1.CellType == CellTypes.TYPE_B_BOMB_INFECTED_CELL) {
                                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_B_VIRUS, Cell1.Position, 20);
                                } else if (Cell1.CellType == CellTypes.TYPE_C_BOMB_INFECTED_CELL) {
                                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_C_VIRUS, Cell1.Position, 20);
                                } else if (Cell1.CellType == CellTypes.TYPE_E_BOMB_INFECTED_CELL) {
                                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_E_VIRUS, Cell1.Position, 20);
                                } else if (Cell1.CellType == CellTypes.TYPE_F_BOMB_INFECTED_CELL) {
                                    ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_F_VIRUS, Cell1.Position, 20);
                                } else {
                                    // Other infected cells choose the virus from their local
                                    // cooperation type, read with no null check. If the type
                                    // matches none of the five listed, no viruses are released,
                                    // but the cell still bursts and is killed.
                                    if (Cell1.LocalCellularCooperation1.LocalCellularCooperationType == LocalCellularCooperationTypes.TYPE_A_LOCAL_COOPERATION) {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_A_VIRUS, Cell1.Position, 15);
                                    } else if (Cell1.LocalCellularCooperation1.LocalCellularCooperationType == LocalCellularCooperationTypes.TYPE_B_LOCAL_COOPERATION) {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_B_VIRUS, Cell1.Position, 15);
                                    } else if (Cell1.LocalCellularCooperation1.LocalCellularCooperationType == LocalCellularCooperationTypes.TYPE_C_LOCAL_COOPERATION) {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_C_VIRUS, Cell1.Position, 15);
                                    } else if (Cell1.LocalCellularCooperation1.LocalCellularCooperationType == LocalCellularCooperationTypes.TYPE_E_LOCAL_COOPERATION) {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_E_VIRUS, Cell1.Position, 15);
                                    } else if (Cell1.LocalCellularCooperation1.LocalCellularCooperationType == LocalCellularCooperationTypes.TYPE_F_LOCAL_COOPERATION) {
                                        ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_F_VIRUS, Cell1.Position, 15);
                                    }
                                }
                                ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, Cell1.Radius / 2.7f, 6, true);
                                ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, Cell1.Radius / 2.7f, 6, true);
                                // Both particle kinds are spawned at the cell, six each, sized to
                                // the radius divided by 2.7. The explosion sound is limited to
                                // cells inside the drawing zone.
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateExplodingSound();
                                }
                                ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                                ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                            } else {
                                // A healthy cell is pushed along the collision axis by 10 *
                                // Coefficient and its sensor records the hit, then the antibody is
                                // consumed.
                                Cell1.Speed.X += 10 * GlobalVariables.Coefficient * CollisionGeometry.SegmentVector.X;
                                // Example: a SegmentVector of (0.6, 0.8) with Coefficient 1 adds 6
                                // to the X speed and 8 to the Y speed.
                                Cell1.Speed.Y += 10 * GlobalVariables.Coefficient * CollisionGeometry.SegmentVector.Y;
                                // Records the hit in the cell's sensor map.
                                Cell1.SensorMap.InsertVirus(ExternalVirusCellularSensor.VirusTypes.TRASH);
                                ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Projectile1.Position, Projectile1.Radius, 9, false);
                                // The nine static particles mark the impact at the projectile, not
                                // at the cell, and the moving sound is gated on the projectile's
                                // position.
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Projectile1.Position)) {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateMovingSound();
                                }
                                ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                            }
                        } else if (Projectile1.ProjectileType == ProjectileTypes.TYPE_A_VIRUS && Cell1.Infected == false) {
                            // The branch condition already limits this to healthy cells. The T
                            // cell and hard structural cells are never infected, yet the virus is
                            // still consumed on them.
                            if (Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL && Cell1.CellType != CellTypes.HARD_STRUCTURAL_CELL) {
                                ((CellularUniverse)CurrentUniverse).CellGenerator1.InfectCell(Cell1, LocalCellularCooperationTypes.TYPE_A_LOCAL_COOPERATION);
                                // The grabbing sound plays only for infections inside the drawing
                                // zone.
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateGrabbingSound();
                                }
                            }
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                        } else if (Projectile1.ProjectileType == ProjectileTypes.TYPE_B_VIRUS && Cell1.Infected == false) {
                            // Same rule as the type A branch, infecting with type B cooperation.
                            if (Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL && Cell1.CellType != CellTypes.HARD_STRUCTURAL_CELL) {
                                ((CellularUniverse)CurrentUniverse).CellGenerator1.InfectCell(Cell1, LocalCellularCooperationTypes.TYPE_B_LOCAL_COOPERATION);
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateGrabbingSound();
                                }
                            }
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                        } else if (Projectile1.ProjectileType == ProjectileTypes.TYPE_C_VIRUS && Cell1.Infected == false) {
                            // Same rule as the type A branch, infecting with type C cooperation.
                            if (Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL && Cell1.CellType != CellTypes.HARD_STRUCTURAL_CELL) {
                                ((CellularUniverse)CurrentUniverse).CellGenerator1.InfectCell(Cell1, LocalCellularCooperationTypes.TYPE_C_LOCAL_COOPERATION);
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateGrabbingSound();
                                }
                            }
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                        } else if (Projectile1.ProjectileType == ProjectileTypes.TYPE_E_VIRUS && Cell1.Infected == false) {
                            // Same rule as the type A branch, infecting with type E cooperation.
                            if (Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL && Cell1.CellType != CellTypes.HARD_STRUCTURAL_CELL) {
                                ((CellularUniverse)CurrentUniverse).CellGenerator1.InfectCell(Cell1, LocalCellularCooperationTypes.TYPE_E_LOCAL_COOPERATION);
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateGrabbingSound();
                                }
                            }
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                        } else if (Projectile1.ProjectileType == ProjectileTypes.TYPE_F_VIRUS && Cell1.Infected == false) {
                            // Same rule as the type A branch, infecting with type F cooperation.
                            if (Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL && Cell1.CellType != CellTypes.HARD_STRUCTURAL_CELL) {
                                ((CellularUniverse)CurrentUniverse).CellGenerator1.InfectCell(Cell1, LocalCellularCooperationTypes.TYPE_F_LOCAL_COOPERATION);
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateGrabbingSound();
                                }
                            }
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                        }
                    }
                }
            }
        }
    }
}
