/*
 * Walks the level list and the pause menu with the virtual pad, so each press passes through SDL
 * events and whole frames rather than going straight to the menu code. The values in LevelsData
 * decide what a row does: rows holding -1 do nothing, the rows holding 0 and 55.5 here are open,
 * and in trial mode the ninth row leads to the trial-over screen instead of its level.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using XnaStandIns;
using Xunit;

namespace Infection.Tests
{
    [Collection("Game")]
    public class LevelTests
    {
        private readonly GameFixture Fixture;

        public LevelTests(GameFixture Fixture)
        {
            this.Fixture = Fixture;
            Fixture.ReachMainMenu();
        }

        [Fact]
        public void LevelListOpensReadyRowsAndGatesTheNinthInTrial()
        {
            GameControl Control = Fixture.Control;
            // Rows 0 and 1 are open, rows 2 to 7 hold -1, and row 8 holds 0, so only trial mode
            // keeps it from starting.
            float[] LevelsData = { 0, 55.5f, -1, -1, -1, -1, -1, -1, 0, -1, -1, -1, -1, -1, -1 };
            Fixture.Levels.LevelsData = LevelsData;
            // Row 1 of the main menu opens the level list. The two steps down below end on row 2,
            // so entering the list puts the arrow on row 0.
            Control.ArrowSelection = 1;
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.LEVEL_SELECTION, Control.CurrentGameState);

            // A classified row does nothing.
            Fixture.PadPress(VirtualGamePad.DPadDown);
            Fixture.PadPress(VirtualGamePad.DPadDown);
            Assert.Equal(2, Control.ArrowSelection);
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.LEVEL_SELECTION, Control.CurrentGameState);
            Assert.True(Control.MenuActive);

            // In trial the ninth row shows the trial-over screen; A there goes back to the list.
            Assert.True(Guide.IsTrialMode);
            Control.ArrowSelection = 8;
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.END_OF_TRIAL, Control.CurrentGameState);
            // The screen texture is chosen while a frame runs, so one whole frame passes before it
            // is compared.
            Fixture.Frames(1);
            Assert.Same(Fixture.Universe.TrialOverTexture, Control.DrawingMenuScreenTexture);
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.LEVEL_SELECTION, Control.CurrentGameState);
            Assert.True(Guide.IsTrialMode);

            // An open row starts its level.
            Control.ArrowSelection = 1;
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.True(Control.GameActive);
            Assert.False(Control.MenuActive);
            Assert.Equal(Levels.LEVEL2, Fixture.Levels.CurrentLevel);
            Assert.Equal(100, Fixture.Levels.TotalHealthyCells);
            Assert.NotNull(Fixture.TCellControl.TCell);
            Assert.True(Fixture.Universe.CurrentProcessSpace.IsActive);
            // Starting the level keeps the very array assigned above rather than putting a new one
            // in its place.
            Assert.Same(LevelsData, Fixture.Levels.LevelsData);
            Fixture.Frames(5);
        }

        [Fact]
        public void PauseMenuResumesShowsInstructionsAndLeavesTheLevel()
        {
            GameControl Control = Fixture.Control;
            Fixture.StartLevel(Levels.LEVEL1);
            // Two frames of play run first, so the level is running when the pause press is read.
            Fixture.Frames(2);

            // A in play pauses.
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.PAUSE, Control.CurrentGameState);
            Assert.True(Control.MenuActive);
            Assert.False(Fixture.Universe.CurrentProcessSpace.IsActive);

            // Resume.
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.True(Control.GameActive);
            Assert.True(Fixture.Universe.CurrentProcessSpace.IsActive);

            // B resumes too.
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.PAUSE, Control.CurrentGameState);
            Fixture.PadPress(VirtualGamePad.ButtonB);
            Assert.True(Control.GameActive);
            Assert.False(Control.GamePaused);

            // Instructions come back to the pause menu.
            Fixture.PadPress(VirtualGamePad.ButtonA);
            // The arrow has not moved since the first pause, where row 0 resumed, so one step down
            // picks the next row, Instructions.
            Fixture.PadPress(VirtualGamePad.DPadDown);
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.INSTRUCTIONS, Control.CurrentGameState);
            // Nine presses go through the nine pages; the press on the last page returns to the
            // pause menu.
            for (int Page = 0; Page < 9; Page++)
            {
                Fixture.PadPress(VirtualGamePad.ButtonA);
            }
            Assert.Equal(GameStates.PAUSE, Control.CurrentGameState);

            // Exit level: no score, back to the level list with the level gone.
            float[] Before = (float[])Fixture.Levels.LevelsData.Clone();
            Control.ArrowSelection = 2;
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.Equal(GameStates.LEVEL_SELECTION, Control.CurrentGameState);
            Assert.False(Control.GameActive);
            // Leaving the level leaves no active cells in the family.
            Assert.Equal(0, Fixture.Universe.CurrentEntitySpace.EntityFamilies[(int)Cellular_Universe_Entities.CELLS].ActiveEntitiesCount);
            Assert.Equal(Before, Fixture.Levels.LevelsData);
        }
    }
}
