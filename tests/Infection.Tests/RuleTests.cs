/*
 * Checks game rules through the shared game fixture: end-of-level evaluation and grades, the saved
 * score table and the points it gives, win, loss and music triggers during play, genetic
 * coefficient spending, and arrow wrapping in menus. Each test first writes the fixture fields it
 * depends on, such as cell counts and level data. It then calls GameControl methods directly or
 * feeds pad presses through the fixture, and asserts on the resulting state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Infection.Tests
{
    /// <summary>
    /// Tests in the Game collection do not run in parallel with each other, and the shared fixture
    /// can carry state from one test into the next, so each test sets its own inputs.
    /// </summary>
    [Collection("Game")]
    public class RuleTests
    {
        private readonly GameFixture Fixture;

        public RuleTests(GameFixture Fixture)
        {
            this.Fixture = Fixture;
            // xUnit builds a new instance for each test, so every test starts from the main menu.
            Fixture.ReachMainMenu();
        }

        [Fact]
        public void EvaluationGradesAndWhatSavingALevelOpens()
        {
            LevelGenerator Levels1 = Fixture.Levels;
            GameControl Control = Fixture.Control;
            // A non-negative entry is a level's stored best score, with 0 meaning open but
            // unscored, and -1 is a closed level; LEVEL3 uses index 2.
            Levels1.LevelsData = new float[] { 100, 0, 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 0 };
            Levels1.CurrentLevel = Levels.LEVEL3;
            // With 80 as the maximum, 20 + 80 × rescued/80 becomes 20 + rescued, so 70 rescued
            // gives 90%.
            Levels1.MaxHealthyCells = 80;
            // Index 0 of the genetic data holds the spendable points.
            int Points = Fixture.TCellControl.GeneticEngineeringData[0];

            // Each band from its lowest score: 20 plus 80 times the share rescued.
            string[] Grades = { "A+ (EXELENT)", "A (VERY GOOD)", "B (GOOD)", "C (PASS)", "D (BAD)", "F (VERY BAD)" };
            // These give 90, 80, 65, 45 and 30 percent, the floors of A+ through D; 9 gives 29,
            // just below D.
            int[] Rescued = { 70, 60, 45, 25, 10, 9 };
            for (int i = 0; i < Grades.Length; i++)
            {
                Levels1.TotalHealthyCells = Rescued[i];
                Control.EvaluateGame();
                Assert.Contains("EVALUATION: " + (20 + Rescued[i]) + "%", Control.EvaluationResults);
                Assert.EndsWith("GRADE: " + Grades[i], Control.EvaluationResults);
            }
            // The first win opens the next level and gives one point; the best score stays.
            Assert.Equal(90f, Levels1.LevelsData[2]);
            Assert.Equal(0f, Levels1.LevelsData[3]);
            Assert.Equal(Points + 1, Fixture.TCellControl.GeneticEngineeringData[0]);
            Assert.True(Levels1.LevelFinished);

            // The last level gives its point on the first win only.
            Levels1.LevelFinished = false;
            // TotalHealthyCells is still 9, so both calls store 29% at index 14, and only the
            // first adds a point.
            Levels1.CurrentLevel = Levels.LEVEL15;
            Control.EvaluateGame();
            Control.EvaluateGame();
            Assert.Equal(Points + 2, Fixture.TCellControl.GeneticEngineeringData[0]);
            Assert.Equal(29f, Levels1.LevelsData[14]);
        }

        [Fact]
        public void PlayStateIsLostBeforeWonAndTurnsCreepyAtSixty()
        {
            LevelGenerator Levels1 = Fixture.Levels;
            GameControl Control = Fixture.Control;
            SoundGenerator Sound = Fixture.Universe.SoundGenerator1;
            Levels1.MaxHealthyCells = 100;
            // No infection, bombs or capsules remain, so only the healthy count decides the
            // outcome below.
            Levels1.TotalInfectedCells = 0;
            Levels1.TotalViralBombs = 0;
            Levels1.TotalViralCapsules = 0;

            // Twenty healthy cells lose, even with no infection left.
            foreach (int Healthy in new[] { 20, 0 })
            {
                // ScoreVisible is cleared on each pass so the assert shows that a loss never sets
                // it.
                Control.ScoreVisible = false;
                Levels1.TotalHealthyCells = Healthy;
                Control.CheckGamePlayState();
                Assert.True(Control.Death);
                Assert.False(Control.ScoreVisible);
                Assert.Equal(GameStates.LEVEL_FINISHED, Control.CurrentGameState);
            }
            // One cell over the limit wins, and Death is cleared again, so each call rewrites the
            // flag.
            Levels1.TotalHealthyCells = 21;
            Control.CheckGamePlayState();
            Assert.False(Control.Death);
            Assert.True(Control.ScoreVisible);

            // While infection is left, the creepy music starts once 60 or fewer are healthy.
            Sound.StopCreepyMusic();
            Levels1.TotalInfectedCells = 1;
            Levels1.TotalHealthyCells = 61;
            Control.CheckGamePlayState();
            Assert.False(Sound.CreepyMusicPlaying);
            Levels1.TotalHealthyCells = 59;
            Control.CheckGamePlayState();
            Assert.True(Sound.CreepyMusicPlaying);
            Assert.True(Sound.CreepyMusic.IsPlaying);
            Sound.StopCreepyMusic();
            Assert.True(Sound.CreepyMusic.IsPaused);
        }

        [Fact]
        public void GeneticCoefficientsStopAtTheirCapsAndRefundsStopAtZero()
        {
            TCellControl TCellControl1 = Fixture.TCellControl;
            // Index 0 holds 20 points; indices 1 to 4 hold the coefficients, all at zero.
            TCellControl1.GeneticEngineeringData = new int[] { 20, 0, 0, 0, 0 };
            Fixture.Control.CurrentGameState = GameStates.GENETIC_ENGINEERING;
            // Each A press raises index Row+1 by one for one point. The caps are 3 on the first
            // row and 4 on the others, so 15 points are spent and 5 remain.
            for (int Row = 0; Row < 4; Row++)
            {
                Fixture.Control.ArrowSelection = Row;
                for (int i = 0; i < 5; i++)
                {
                    Fixture.Press(Buttons.A);
                }
            }
            Assert.Equal(new[] { 5, 3, 4, 4, 4 }, TCellControl1.GeneticEngineeringData);
            // Three B presses refund 3 to 0 and points 5 to 8; the fourth finds zero and changes
            // nothing.
            Fixture.Control.ArrowSelection = 0;
            for (int i = 0; i < 4; i++)
            {
                Fixture.Press(Buttons.B);
            }
            Assert.Equal(new[] { 8, 0, 4, 4, 4 }, TCellControl1.GeneticEngineeringData);
        }

        [Fact]
        public void ArrowWrapsInEveryMenu()
        {
            GameControl Control = Fixture.Control;
            GameStates[] Menus = { GameStates.LEVEL_SELECTION, GameStates.PAUSE, GameStates.GENETIC_ENGINEERING };
            int[] Entries = { 15, 3, 5 };
            for (int i = 0; i < Menus.Length; i++)
            {
                Control.CurrentGameState = Menus[i];
                Control.ArrowSelection = 0;
                // Up from the first entry wraps to the last, for example 14 in level selection.
                Fixture.Press(Buttons.DPadUp);
                Assert.Equal(Entries[i] - 1, Control.ArrowSelection);
                // A half-way downward left stick moves the arrow like the D-pad, wrapping from the
                // last entry back to 0.
                Control.ManageInput(new GamePadState(Vector2.Zero, new Vector2(0, -0.5f), 0f, 0f, new Buttons[0]));
                Control.ManageInput(GameFixture.Pad());
                Assert.Equal(0, Control.ArrowSelection);
            }
            // The instruction pages have no arrow to move.
            Control.CurrentGameState = GameStates.INSTRUCTIONS;
            Fixture.Press(Buttons.DPadDown);
            Assert.Equal(0, Control.ArrowSelection);
        }
    }
}
