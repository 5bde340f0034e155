/*
 * Drives the game from a fresh start through the virtual pad and the fixture's frame stepping,
 * checking the screens and the pad, sign-in and storage steps that come before play. One test
 * follows the logos, the title, the pad claim, sign-in, storage setup and the main menu. The other
 * detaches the pad during a level, checks that play freezes, and checks that a new pad resumes
 * play through the pause menu.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XnaStandIns;
using Xunit;

namespace Infection.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        private readonly GameFixture Fixture;

        public StartTests(GameFixture Fixture)
        {
            this.Fixture = Fixture;
        }

        [Fact]
        public void LogosThenTitleThenPadSignInStorageAndMainMenu()
        {
            // Sign-in and storage are cleared so the start-up steps below must set them again.
            Fixture.Input.StartGame();
            Fixture.Input.GamePadSignedIn = false;
            Fixture.Input.HasStorageDevice = false;
            Assert.Equal(GameStates.LOGO1, Fixture.Control.CurrentGameState);

            // Stepping two frames past LogoTime moves each logo screen on to the next.
            Fixture.Frames(GameControl.LogoTime + 2);
            Assert.Equal(GameStates.LOGO2, Fixture.Control.CurrentGameState);
            Fixture.Frames(GameControl.LogoTime + 2);
            // The title screen waits for a pad.
            Assert.Equal(GameStates.MAIN_MENU, Fixture.Control.CurrentGameState);
            // Ten idle frames with no press leave no pad claimed.
            Fixture.Frames(10);
            Assert.False(Fixture.Input.HasGamePadIndex);

            // Pressing A claims the pad at once; after release, three frames finish sign-in and
            // storage.
            Fixture.PadButton(VirtualGamePad.ButtonA, true);
            Assert.True(Fixture.Input.HasGamePadIndex);
            Fixture.PadButton(VirtualGamePad.ButtonA, false);
            Fixture.Frames(3);
            Assert.True(Fixture.Input.GamePadSignedIn);
            Assert.True(Fixture.Input.HasStorageDevice);
            // A fresh save opens level 1 with no score and keeps the other 14 closed.
            Assert.Equal(new float[] { 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 }, Fixture.Levels.LevelsData);
            Assert.True(Directory.Exists(Path.Combine(Fixture.SaveFolder, "InfectionStorage")));
            Assert.True(Fixture.Control.ArrowVisible);
            Assert.True(Fixture.Control.MenuActive);
        }

        [Fact]
        public void LosingThePadInPlayStopsItAndAsksForAPadAgain()
        {
            Fixture.ReachMainMenu();
            Fixture.StartLevel(Levels.LEVEL1);
            Fixture.Frames(2);
            // Detaching the pad two frames into level 1 drops the pad index, sign-in and storage
            // together.
            VirtualGamePad.Detach();
            Fixture.Frames(2);
            Assert.False(Fixture.Input.HasGamePadIndex);
            Assert.False(Fixture.Input.GamePadSignedIn);
            Assert.False(Fixture.Input.HasStorageDevice);
            // Play stops behind the title screen.
            Assert.False(Fixture.Control.GameActive);
            Assert.False(Fixture.Universe.CurrentProcessSpace.IsActive);
            Assert.False(Fixture.Universe.CurrentEntitySpace.IsVisible);
            // Five more frames leave the T cell where it was, so nothing updates while play is
            // stopped.
            Cell TCell = Fixture.TCellControl.TCell;
            Vector2 Position = TCell.Position;
            Fixture.Frames(5);
            Assert.Equal(Position, TCell.Position);

            // A pad that presses A takes over; sign-in and storage run again, and the pause
            // menu resumes play.
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Fixture.Frames(3);
            Assert.True(Fixture.Input.HasGamePadIndex);
            Assert.True(Fixture.Input.GamePadSignedIn);
            Assert.True(Fixture.Input.HasStorageDevice);
            // Play comes back paused, and a second A press on the pause menu resumes it.
            Assert.Equal(GameStates.PAUSE, Fixture.Control.CurrentGameState);
            Fixture.PadPress(VirtualGamePad.ButtonA);
            Assert.True(Fixture.Control.GameActive);
            // Full positive X on the left stick for three frames gives the T cell positive X
            // speed, so input reaches it again.
            VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftX, short.MaxValue);
            Fixture.Frames(3);
            VirtualGamePad.SetAxis(VirtualGamePad.AxisLeftX, 0);
            Assert.True(TCell.Speed.X > 0f);
        }
    }
}
