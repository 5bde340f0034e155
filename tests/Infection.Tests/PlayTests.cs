/*
 * Plays the levels through the shared game. The virtual pad drives the T cell over whole frames,
 * while direct calls to the generators and to Collisions.ManageCollisions set up cells, viruses,
 * antibodies, bridges and particles without running a frame. ClearCells and PlaceCell give each
 * test a level holding only the T cell and the cells it puts there. Pad axes and
 * Guide.SimulateTrialMode are static and outlive a test, so each test puts back what it changed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using HiveMind1;
using XnaStandIns;
using Xunit;

namespace Infection.Tests
{
    [Collection("Game")]
    public class PlayTests
    {
        private readonly GameFixture Fixture;

        public PlayTests(GameFixture Fixture)
        {
            this.Fixture = Fixture;
            Fixture.ReachMainMenu();
        }

        /// <summary>
        /// Walks only the first ActiveEntitiesCount entries of the family's list and counts those
        /// of the given type.
        /// </summary>
        private int CountProjectiles(ProjectileTypes Type)
        {
            int Count = 0;
            EntityFamily Projectiles = Fixture.Family(Cellular_Universe_Entities.PROJECTILES);
            for (int i = 0; i < Projectiles.ActiveEntitiesCount; i++)
            {
                if (((Projectile)Projectiles.ActiveEntitiesList[i]).ProjectileType == Type)
                {
                    Count++;
                }
            }
            return Count;
        }

        /// <summary>
        /// Takes every cell but the T cell out of play, so nothing is in its way. A bomb is left
        /// on the count, so the level is not won by it.
        /// </summary>
        private void ClearCells()
        {
            // The tests call ManageCollisions after each change before reading counts. Here it
            // runs once before the loop reads the cell list and once after the kills.
            Fixture.Universe.Collisions.ManageCollisions();
            EntityFamily Cells = Fixture.Family(Cellular_Universe_Entities.CELLS);
            for (int i = 0; i < Cells.ActiveEntitiesCount; i++)
            {
                Cell Cell1 = (Cell)Cells.ActiveEntitiesList[i];
                // The T cell is kept, because the tests drive and measure it.
                if (Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL)
                {
                    Fixture.Universe.CellGenerator1.KillCell(Cell1);
                }
            }
            Fixture.Universe.Collisions.ManageCollisions();
            Fixture.Levels.TotalViralBombs = 1;
        }

        [Fact]
        public void TCellMovesTurnsAndShootsWithTheCameraFollowing()
        {
            Fixture.StartLevel(Levels.LEVEL1);
            ClearCells();
            Cell TCell = Fixture.TCellControl.TCell;
            Vector2 Start = TCell.Position;

            // An axis keeps its value across frames until it is set again. The stick therefore
            // pushes right for all thirty frames and is then put back to rest.
            VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftX, short.MaxValue);
            Fixture.Frames(30);
            VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftX, 0);
            Assert.True(TCell.Position.X > Start.X + 30, "the left stick moves the T cell");
            // The camera takes the T cell's place at the start of each frame, before it moves on.
            Assert.InRange(TCell.Position.X - Fixture.Universe.Drawings.CoordinateCenter.X, 0f, 10f);

            // Up on the right stick turns the T cell to face up.
            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightY, short.MinValue);
            Fixture.Frames(60);
            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightY, 0);
            // An angle of π/2 points along +Y, which the antibody checks below treat as up. Up on
            // the right stick is short.MinValue.
            Assert.Equal(MathHelper.PiOver2, TCell.RotationAngle, 2);

            // With nothing in front, the right trigger shoots an antibody that flies up.
            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, short.MaxValue);
            // Two frames of trigger, then a release and one more frame; this one pull is expected
            // to make exactly one antibody.
            Fixture.Frames(2);
            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, short.MinValue);
            Fixture.Frames(1);
            Assert.Equal(1, CountProjectiles(ProjectileTypes.ANTIBODY));
            // If there were several antibodies the last would be kept; the count above shows there
            // is one.
            Projectile Antibody = null;
            EntityFamily Projectiles = Fixture.Family(Cellular_Universe_Entities.PROJECTILES);
            for (int i = 0; i < Projectiles.ActiveEntitiesCount; i++)
            {
                if (((Projectile)Projectiles.ActiveEntitiesList[i]).ProjectileType == ProjectileTypes.ANTIBODY)
                {
                    Antibody = (Projectile)Projectiles.ActiveEntitiesList[i];
                }
            }
            // Flying up means a speed above 7 along +Y and almost nothing along X.
            Assert.True(Antibody.Speed.Y > 7 && Math.Abs(Antibody.Speed.X) < 0.1f);
            Assert.True(Antibody.Position.Y > TCell.Position.Y + TCell.Radius);
        }

        /// <summary>
        /// Puts a new cell of this type at a place in the level, with its processes running.
        /// </summary>
        private Cell PlaceCell(CellTypes Type, Vector2 Position)
        {
            Cell Cell1 = Fixture.Universe.CellGenerator1.GenerateIndependentCell(Type, Position);
            Fixture.Universe.Collisions.ManageCollisions();
            return Cell1;
        }

        [Fact]
        public void GrabbedCellIsCarriedThenThrown()
        {
            Fixture.StartLevel(Levels.LEVEL1);
            ClearCells();
            Cell TCell = Fixture.TCellControl.TCell;
            // Angle 0 aims along +X, at the cell placed 40 beyond the T cell's edge on that side.
            TCell.RotationAngle = 0f;
            Cell Healthy = PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, TCell.Position + new Vector2(TCell.Radius + 40, 0));

            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, short.MaxValue);
            // With a cell in front, the pull grabs it instead of shooting, so no antibody is made.
            Fixture.Frames(10);
            Assert.True(Fixture.TCellControl.GrabbingCell);
            Assert.Same(Healthy, Fixture.TCellControl.CurrentGrabbingCell);
            Assert.Equal(0, CountProjectiles(ProjectileTypes.ANTIBODY));
            // Carried in front of the T cell (placed there each frame before the T cell moves on).
            float Carried = TCell.Radius + Healthy.Radius + 10;
            Assert.InRange(Vector2.Distance(TCell.Position, Healthy.Position), Carried - 5, Carried + 5);

            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, short.MinValue);
            Fixture.Frames(1);
            Assert.False(Fixture.TCellControl.GrabbingCell);
            Assert.True(Healthy.Speed.X > 20f, "released, the cell is thrown along the aim");

            // Aiming just above the 0/2π seam grabs a cell just below it.
            Fixture.Frames(30);
            TCell.RotationAngle = 0.1f;
            // With its speed zeroed, a speed above 20 afterwards can only come from the second
            // throw.
            Healthy.Speed = Vector2.Zero;
            // The cell now sits 15 below the +X line, at the angle atan2(-15, Radius + 40). That
            // is a little under 0, or just below 2π, while the aim is 0.1 above 0, so the grab has
            // to match them across the seam.
            Healthy.Position = TCell.Position + new Vector2(TCell.Radius + 40, -15);
            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, short.MaxValue);
            Fixture.Frames(2);
            VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, short.MinValue);
            Fixture.Frames(1);
            // In the first test a pull of this length with nothing in front made an antibody, so
            // none here means the cell was grabbed.
            Assert.Equal(0, CountProjectiles(ProjectileTypes.ANTIBODY));
            Assert.True(Healthy.Speed.X > 20f);
        }

        [Fact]
        public void VirusesAndParticlesLiveWhicheverWayTheyGo()
        {
            Fixture.StartLevel(Levels.LEVEL1);
            ClearCells();
            // Fast viruses live on in every direction.
            int Capsules = Fixture.Levels.TotalViralCapsules;
            // Four diagonal directions from one point; each virus made adds one to
            // TotalViralCapsules.
            foreach (Vector2 Direction in new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(-1, 1), new Vector2(1, 1) })
            {
                Fixture.Universe.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.TYPE_A_VIRUS, new Vector2(700, -400), Direction);
            }
            // After two rounds of collision handling, all four must still be active.
            Fixture.Universe.Collisions.ManageCollisions();
            Fixture.Universe.Collisions.ManageCollisions();
            Assert.Equal(4, CountProjectiles(ProjectileTypes.TYPE_A_VIRUS));
            Assert.Equal(Capsules + 4, Fixture.Levels.TotalViralCapsules);

            // Background particles start inside the view, and are not made when there is no
            // room left for them.
            EntityFamily Particles = Fixture.Family(Cellular_Universe_Entities.PARTICLES);
            // Settles the particles the level has already made, so Before counts only active ones.
            Fixture.Universe.Collisions.ManageCollisions();
            int Before = Particles.ActiveEntitiesCount;
            // Twenty rounds of one static and one rotating particle give 40 new particles.
            for (int i = 0; i < 20; i++)
            {
                Fixture.Universe.ParticleGenerator1.GenerateStaticEnvironmentParticle();
                Fixture.Universe.ParticleGenerator1.GenerateRotatingEnvironmentParticle();
            }
            Fixture.Universe.Collisions.ManageCollisions();
            Fixture.Universe.Collisions.ManageCollisions();
            Assert.Equal(Before + 40, Particles.ActiveEntitiesCount);
            // Fills the family up to EntityFamilySize. The two calls after the loop have no room
            // left and must return without throwing, which is all the test checks there.
            while (Particles.ActiveEntitiesCount < Particles.EntityFamilySize)
            {
                Fixture.Universe.ParticleGenerator1.GenerateStaticEnvironmentParticle();
                Fixture.Universe.Collisions.ManageCollisions();
            }
            Fixture.Universe.ParticleGenerator1.GenerateStaticEnvironmentParticle();
            Fixture.Universe.ParticleGenerator1.GenerateRotatingEnvironmentParticle();
        }

        [Fact]
        public void LimbsReachForTheClosestCellsAndComeBack()
        {
            Fixture.StartLevel(Levels.LEVEL1);
            ClearCells();
            Cell TCell = Fixture.TCellControl.TCell;
            // Placed 180 along +Y from the T cell; after ClearCells it is the only other cell.
            Cell Near = PlaceCell(CellTypes.CONFINED_HEALTHY_CELL, TCell.Position + new Vector2(0, 180));
            // LimbCount is static and changed by the genetics tests, so the expected count follows
            // whatever they left.
            Assert.Equal(TCellControl.LimbCount, TCell.LocalLimbNeighborhood.Count);

            VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftTrigger, short.MaxValue);
            // One frame of the left trigger is enough for a limb to be REACHING for Near.
            Fixture.Frames(1);
            Assert.Contains(TCell.LocalLimbNeighborhood, Limb1 => Limb1.LimbBehavior1.DestinationCell == Near && Limb1.LimbBehavior1.LimbBehaviorState == LimbBehaviorStates.REACHING);
            // Gives the limb up to 300 frames to bring Near into the T cell's neighbourhood. The
            // loop stops as soon as Near is there, and the assert below fails if it never arrives.
            for (int i = 0; i < 300 && !TCell.LocalCellularNeighborhood.Contains(Near); i++)
            {
                Fixture.Frames(1);
            }
            Assert.Contains(Near, TCell.LocalCellularNeighborhood);

            VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftTrigger, short.MinValue);
            // Two frames after the release, Near has left the neighbourhood and no limb keeps a
            // destination.
            Fixture.Frames(2);
            Assert.DoesNotContain(Near, TCell.LocalCellularNeighborhood);
            Assert.All(TCell.LocalLimbNeighborhood, Limb1 => Assert.Null(Limb1.LimbBehavior1.DestinationCell));
        }

        [Fact]
        public void VirusesInfectAndAntibodiesBurstInfectedCellsAndPushHealthyOnes()
        {
            Fixture.StartLevel(Levels.LEVEL1);
            ClearCells();
            LevelGenerator Levels1 = Fixture.Levels;
            // The two cells are 1200 apart on X, so shots at one do not reach the other.
            Cell Victim = PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(600, 300));
            Cell Healthy = PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(-600, 300));
            int HealthyCells = Levels1.TotalHealthyCells, InfectedCells = Levels1.TotalInfectedCells;

            // A virus that reaches a healthy cell infects it.
            Fixture.Universe.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.TYPE_A_VIRUS, Victim.Position - new Vector2(5, 0), Vector2.UnitX);
            // The virus was made 5 behind Victim's centre and moves along +X, so it already lies
            // inside the cell when this pass handles the hit.
            Fixture.Universe.Collisions.ManageCollisions();
            Assert.True(Victim.Infected);
            Assert.Equal(CellTypes.TYPE_A_INFECTED_CELL, Victim.CellType);
            Assert.Equal(HealthyCells - 1, Levels1.TotalHealthyCells);
            Assert.Equal(InfectedCells + 1, Levels1.TotalInfectedCells);
            Assert.Equal(0, CountProjectiles(ProjectileTypes.TYPE_A_VIRUS));

            // A newer cooperation on the cell keeps it when the older one is torn down.
            LocalCellularCooperation Older = Victim.LocalCellularCooperation1;
            // A second cooperation process is made for Victim while the older one still exists.
            Process Newer = Fixture.Universe.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.TYPE_A_LOCAL_CELLULAR_COOPERATIONS, Victim);
            Older.Die();
            Fixture.Universe.CurrentProcessSpace.UpdateProcessFamilies();
            Assert.Same(Newer, Victim.LocalCellularCooperation1);

            // A virus that reaches two healthy cells at once infects one of them.
            Cell Left = PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(0, 600));
            Cell Right = PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(0, 600));
            // Right is moved to leave a gap of 3 between the two cells' edges. The virus is made
            // 1.5 past Left's edge, in the middle of that gap, so it reaches both cells in the
            // same pass.
            Right.Position = Left.Position + new Vector2(Left.Radius + Right.Radius + 3, 0);
            HealthyCells = Levels1.TotalHealthyCells;
            Fixture.Universe.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.TYPE_A_VIRUS, Left.Position + new Vector2(Left.Radius + 1.5f, 0), Vector2.UnitX);
            Fixture.Universe.Collisions.ManageCollisions();
            // Exactly one of the two is infected, and the healthy count drops by one, not two.
            Assert.True(Left.Infected != Right.Infected);
            Assert.Equal(HealthyCells - 1, Levels1.TotalHealthyCells);

            // Two antibodies on an infected cell burst it once, into fifteen viruses.
            int Capsules = Levels1.TotalViralCapsules;
            InfectedCells = Levels1.TotalInfectedCells;
            Fixture.Universe.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.ANTIBODY, Victim.Position - new Vector2(5, 0), Vector2.UnitX);
            Fixture.Universe.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.ANTIBODY, Victim.Position - new Vector2(5, 0), Vector2.UnitX);
            Fixture.Universe.Collisions.ManageCollisions();
            Assert.False(Victim.Alive);
            Assert.Equal(InfectedCells - 1, Levels1.TotalInfectedCells);
            // The single burst uses one antibody; the other stays active.
            Assert.Equal(1, CountProjectiles(ProjectileTypes.ANTIBODY));
            // Exactly fifteen: the viruses made earlier were all used up, so only the burst's are
            // counted.
            Assert.Equal(15, CountProjectiles(ProjectileTypes.TYPE_A_VIRUS));
            Assert.Equal(Capsules + 15, Levels1.TotalViralCapsules);

            // On a healthy cell it pushes the cell along its path and is used up.
            Vector2 Speed = Healthy.Speed;
            Fixture.Universe.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.ANTIBODY, Healthy.Position - new Vector2(5, 0), Vector2.UnitX);
            Fixture.Universe.Collisions.ManageCollisions();
            Assert.True(Healthy.Alive);
            Assert.False(Healthy.Infected);
            // The push adds 10 times GlobalVariables.Coefficient to the cell's X speed, along the
            // antibody's path.
            Assert.Equal(Speed.X + 10 * GlobalVariables.Coefficient, Healthy.Speed.X, 3);
            Assert.Equal(1, Healthy.SensorMap.VirusCounts[ExternalVirusCellularSensor.VirusTypes.TRASH]);
            // Still one, because this antibody is used up while the one left from the burst
            // remains.
            Assert.Equal(1, CountProjectiles(ProjectileTypes.ANTIBODY));

            // An antibody where two bridges cross cuts one of them.
            EntityFamily Bridges = Fixture.Family(Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES);
            // This bridge runs along y = -300 from x = -1200 to -800, and the next along x = -1000
            // from y = -500 to -100. They cross at (-1000, -300), where the antibody is made.
            Fixture.Universe.LinkGenerator1.GeneratePlasmaBridge(PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(-1200, -300)), PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(-800, -300)), CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION);
            Fixture.Universe.LinkGenerator1.GeneratePlasmaBridge(PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(-1000, -500)), PlaceCell(CellTypes.BROWNIAN_HEALTHY_CELL, new Vector2(-1000, -100)), CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION);
            Fixture.Universe.Collisions.ManageCollisions();
            int BridgeCount = Bridges.ActiveEntitiesCount;
            Fixture.Universe.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.ANTIBODY, new Vector2(-1000, -300), Vector2.UnitX);
            Fixture.Universe.Collisions.ManageCollisions();
            // Two passes run before the count is compared.
            Fixture.Universe.Collisions.ManageCollisions();
            Assert.Equal(BridgeCount - 1, Bridges.ActiveEntitiesCount);
            // A few frames of play follow all these direct changes.
            Fixture.Frames(5);
        }

        [Fact]
        public void EveryLevelLoadsAndPlays()
        {
            // The ninth level needs the full game.
            Guide.SimulateTrialMode = false;
            // Each level in turn; StartLevel opens its row before choosing it.
            foreach (Levels Level in Enum.GetValues(typeof(Levels)))
            {
                Fixture.StartLevel(Level);
                Fixture.Frames(1);
                Assert.Equal(Level, Fixture.Levels.CurrentLevel);
                // More than one active cell means the level placed cells besides the T cell.
                Assert.True(Fixture.Family(Cellular_Universe_Entities.CELLS).ActiveEntitiesCount > 1);
                // Play: move, aim, shoot and send limbs.
                VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftX, short.MaxValue);
                VirtualGamePad.SetAxis(VirtualGamePad.AxisRightX, short.MinValue);
                // Eight rounds of 15 frames each. The right trigger is held on rounds 0, 2, 4 and
                // 6, and the left trigger on rounds 0, 1, 4 and 5, so shooting and the limbs start
                // and stop several times per level.
                for (int i = 0; i < 8; i++)
                {
                    VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, i % 2 == 0 ? short.MaxValue : short.MinValue);
                    VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftTrigger, i % 4 < 2 ? short.MaxValue : short.MinValue);
                    Fixture.Frames(15);
                }
                // Every axis goes back to rest before the next level, with the triggers at
                // short.MinValue as elsewhere.
                VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftX, 0);
                VirtualGamePad.SetAxis(VirtualGamePad.AxisRightX, 0);
                VirtualGamePad.SetAxis(VirtualGamePad.AxisRightTrigger, short.MinValue);
                VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftTrigger, short.MinValue);
                Fixture.Frames(1);
            }
            // Trial mode goes back on for tests that expect it, such as the level-list test.
            Guide.SimulateTrialMode = true;
        }

        [Fact]
        public void EverySoundOfPlayAndTheMusicPlay()
        {
            SoundGenerator Sound = Fixture.Universe.SoundGenerator1;
            Sound.PlayMusic();
            // The audio engine is updated once before the music is checked.
            Sound.AudioEngine1.Update();
            Assert.True(Sound.BackGroundMusic.IsPlaying);
            // Each call picks one of its cues at random; enough calls reach every cue.
            for (int i = 0; i < 40; i++)
            {
                Sound.GenerateBreakingSound();
                Sound.GenerateGrabbingSound();
                Sound.GenerateExplodingSound();
                Sound.GenerateMovingSound();
                Sound.GenerateMenuMoveSound();
                Sound.GenerateMenuSelectSound();
                // The engine is updated once a round, after the six calls have started their cues.
                Sound.AudioEngine1.Update();
            }
        }
    }
}
