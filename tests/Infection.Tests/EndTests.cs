/*
 * Runs the whole game through the shared fixture to the end of level one, once lost and once won,
 * and checks what each ending leaves behind. A loss is forced by infecting healthy cells until
 * twenty remain. A win is forced by clearing infected cells and projectiles. Each test starts from
 * the main menu, because the constructor sends the shared game back there first. The tests then
 * check the game state, the screen texture, the evaluation text, the level data, genetic points,
 * the save file and the menu steps that follow.
 */
using System.IO;
using HiveMind1;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Infection.Tests
{
    [Collection("Game")]
    public class EndTests
    {
        private readonly GameFixture Fixture;

        /// <summary>
        /// Tests in the "Game" collection share one fixture, so each one starts by returning it to
        /// the main menu rather than relying on where the previous test left the game.
        /// </summary>
        public EndTests(GameFixture Fixture)
        {
            this.Fixture = Fixture;
            Fixture.ReachMainMenu();
        }

        /// <summary>
        /// Bursts every infected cell and bomb and takes every virus out, as antibodies do.
        /// </summary>
        private void CleanLevel()
        {
            // Infected cells are found by the Infected flag, so the cell types need no checking
            // here.
            EntityFamily Cells = Fixture.Family(Cellular_Universe_Entities.CELLS);
            for (int i = 0; i < Cells.ActiveEntitiesCount; i++)
            {
                if (((Cell)Cells.ActiveEntitiesList[i]).Infected)
                {
                    Fixture.Universe.CellGenerator1.KillCell((Cell)Cells.ActiveEntitiesList[i]);
                }
            }
            // Every projectile is killed, so none can still infect a cell on the next frame.
            EntityFamily Projectiles = Fixture.Family(Cellular_Universe_Entities.PROJECTILES);
            for (int i = 0; i < Projectiles.ActiveEntitiesCount; i++)
            {
                Fixture.Universe.ProjectileGenerator1.KillProjectile((Projectile)Projectiles.ActiveEntitiesList[i]);
            }
            // One collision pass lets the game act on the kills before the frame that is expected
            // to end the level.
            Fixture.Universe.Collisions.ManageCollisions();
        }

        [Fact]
        public void LevelLostWhenTwentyHealthyCellsAreLeft()
        {
            Fixture.StartLevel(Levels.LEVEL1);
            Fixture.Frames(1);
            // This copy is compared at the end to prove that a lost level writes nothing into the
            // level data.
            float[] Before = (float[])Fixture.Levels.LevelsData.Clone();
            EntityFamily Cells = Fixture.Family(Cellular_Universe_Entities.CELLS);
            // The loop stops as soon as the healthy count reaches twenty, because the check is ">
            // 20". With 100 healthy cells, for example, exactly 80 get infected.
            for (int i = 0; i < Cells.ActiveEntitiesCount && Fixture.Levels.TotalHealthyCells > 20; i++)
            {
                Cell Cell1 = (Cell)Cells.ActiveEntitiesList[i];
                // This skips cells already infected and any type ordered at or after the
                // bomb-infected type, so only plain healthy cells are converted.
                if (!Cell1.Infected && Cell1.CellType < CellTypes.TYPE_A_BOMB_INFECTED_CELL)
                {
                    Fixture.Universe.CellGenerator1.InfectCell(Cell1, LocalCellularCooperationTypes.TYPE_A_LOCAL_COOPERATION);
                }
            }
            Fixture.Universe.Collisions.ManageCollisions();
            Fixture.Frames(1);

            Assert.Equal(GameStates.LEVEL_FINISHED, Fixture.Control.CurrentGameState);
            Assert.True(Fixture.Control.Death);
            Assert.False(Fixture.Control.GameActive);
            Assert.Same(Fixture.Universe.LevelFinishedDeathTexture, Fixture.Control.DrawingMenuScreenTexture);
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.LEVEL_SELECTION, Fixture.Control.CurrentGameState);
            Assert.Equal(Before, Fixture.Levels.LevelsData);
        }

        [Fact]
        public void LevelWonIsScoredSavedAndLeadsToGenetics()
        {
            // Level one starts with a score of 0 and every other level at -1. After the win, the
            // test expects level one to hold 100 and level two to hold 0.
            Fixture.Levels.LevelsData = new float[] { 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            int Points = Fixture.TCellControl.GeneticEngineeringData[0];
            string SaveFile = Path.Combine(Fixture.SaveFolder, "InfectionStorage", "LevelsData.sav");
            // Deleting the save first means the text checked further down can only have been
            // written by this win.
            File.Delete(SaveFile);
            Fixture.StartLevel(Levels.LEVEL1);
            Fixture.Frames(1);
            CleanLevel();
            Fixture.Frames(1);

            Assert.Equal(GameStates.LEVEL_FINISHED, Fixture.Control.CurrentGameState);
            Assert.False(Fixture.Control.Death);
            Assert.True(Fixture.Control.ScoreVisible);
            Assert.Same(Fixture.Universe.LevelFinishedLifeTexture, Fixture.Control.DrawingMenuScreenTexture);
            Assert.Contains("CELLS RESCUED: 100 / 100", Fixture.Control.EvaluationResults);
            Assert.Contains("EVALUATION: 100%", Fixture.Control.EvaluationResults);
            Assert.Contains("GRADE: A+", Fixture.Control.EvaluationResults);
            Assert.Equal(100f, Fixture.Levels.LevelsData[0]);
            Assert.Equal(0f, Fixture.Levels.LevelsData[1]);
            // A won level adds exactly one genetic engineering point.
            Assert.Equal(Points + 1, Fixture.TCellControl.GeneticEngineeringData[0]);
            Assert.Contains("<float>100</float>", File.ReadAllText(SaveFile));

            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.GENETIC_MATERIAL, Fixture.Control.CurrentGameState);
            // One frame must run before the DNA chain texture is set for the genetic material
            // screen.
            Fixture.Frames(1);
            Assert.Same(Fixture.Universe.DNAChainTexture, Fixture.Control.DrawingMenuScreenTexture);
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.GENETIC_ENGINEERING, Fixture.Control.CurrentGameState);
        }
    }
}
