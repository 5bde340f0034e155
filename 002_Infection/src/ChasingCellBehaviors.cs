/*
 * Runs the chasing behavior of each chasing cell as a process family. Each update first rolls
 * against the behavior's movement chance and does nothing on a miss. If a destination exists and a
 * second roll passes the chasing chance, the cell aims at the destination; otherwise it picks a
 * random direction. An infected bomb-type chaser that gets close enough, or outlasts its
 * detonation time, bursts into viruses, particles and a sound and is killed. A cell whose speed is
 * below its limit then moves.
 */
using HiveMind1;

namespace Infection {
    class ChasingCellBehaviors : ProcessFamily {
        public ChasingCellBehavior ChasingCellBehavior1;
        public Cell Cell1;

        public ChasingCellBehaviors(int ProcessFamilyName, int ProcessFamilySize) : base(ProcessFamilyName, ProcessFamilySize) {
            this.ProcessFamilyFrequency = 0.3f;
        }

        protected override Process CreateProcess(params object[] Properties) {
            // The first two properties must be Cell instances; they are passed to the behavior in
            // that order, and anything else fails at the cast.
            return new ChasingCellBehavior(ProcessFamilyName, (Cell)Properties[0], (Cell)Properties[1]);
        }

        protected override void UpdateProcess(Process CurrentProcess) {
            ChasingCellBehavior1 = (ChasingCellBehavior)CurrentProcess;
            Cell1 = ChasingCellBehavior1.Cell1;
            // NextDouble is in [0, 1), so a MovementChance of 0.25 lets about a quarter of updates
            // go on. A chance of 0 or less never moves the cell; a chance of 1 or more always
            // does.
            if (! (CurrentUniverse.Randomness.NextDouble() < ChasingCellBehavior1.MovementChance)) {
                return;
            }
            // The roll comes first and the null check second, so a missing destination always
            // falls through to a random direction.
            if (CurrentUniverse.Randomness.NextDouble() < ChasingCellBehavior1.ChasingChance && ChasingCellBehavior1.DestinationCell != null) {
                ChasingCellBehavior1.GetChasingDirection();
                if (Cell1.Infected) {
                    // Detonation triggers when Direction, as left by GetChasingDirection, is
                    // shorter than four destination radii, or when Timer has exceeded
                    // DetonationTime. Example: a destination of radius 20 triggers within 80
                    // units.
                    if (ChasingCellBehavior1.Direction.Length() < 4 * ChasingCellBehavior1.DestinationCell.Radius || ChasingCellBehavior1.Timer > ChasingCellBehavior1.DetonationTime) {
                        // Each bomb type releases 20 viruses of its own letter and spawns six
                        // particles of each kind, sized to the cell radius divided by 2.7. The
                        // explosion sound plays only when the cell is inside the drawing zone.
                        if (Cell1.CellType == CellTypes.TYPE_A_BOMB_INFECTED_CELL) {
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_A_VIRUS, Cell1.Position, 20);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateExplodingSound();
                            }
                            ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                            // Returning right after KillCell keeps the dead cell from advancing
                            // its timer or moving.
                            return;
                        } else if (Cell1.CellType == CellTypes.TYPE_B_BOMB_INFECTED_CELL) {
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_B_VIRUS, Cell1.Position, 20);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateExplodingSound();
                            }
                            ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                            return;
                        } else if (Cell1.CellType == CellTypes.TYPE_C_BOMB_INFECTED_CELL) {
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_C_VIRUS, Cell1.Position, 20);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateExplodingSound();
                            }
                            ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                            return;
                        } else if (Cell1.CellType == CellTypes.TYPE_E_BOMB_INFECTED_CELL) {
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_E_VIRUS, Cell1.Position, 20);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateExplodingSound();
                            }
                            ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                            return;
                        } else if (Cell1.CellType == CellTypes.TYPE_F_BOMB_INFECTED_CELL) {
                            ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.GenerateProjectiles(ProjectileTypes.TYPE_F_VIRUS, Cell1.Position, 20);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, (Cell1.Radius / 2.7f), 6, true);
                            if (CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                                ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateExplodingSound();
                            }
                            ((CellularUniverse)CurrentUniverse).CellGenerator1.KillCell(Cell1);
                            return;
                        }
                    }
                    // Reached by infected cells that did not burst, including non-bomb infected
                    // types that met the trigger. The timer therefore counts only the updates in
                    // which this cell chased.
                    ChasingCellBehavior1.Timer++;
                }
            } else {
                ChasingCellBehavior1.GetRandomDirection();
            }
            // Move is called only while speed is below SpeedLimit. Next(10) == 5 plays the moving
            // sound about one time in ten, and only for cells inside the drawing zone.
            if (Cell1.Speed.Length() < ChasingCellBehavior1.SpeedLimit) {
                if (CurrentUniverse.Randomness.Next(10) == 5 && CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateMovingSound();
                }
                ChasingCellBehavior1.Move();
            }
        
        }
    }
}
