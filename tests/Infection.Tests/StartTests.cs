using System.IO;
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
            Fixture.Input.StartGame();
            Fixture.Input.GamePadSignedIn = false;
            Fixture.Input.HasStorageDevice = false;
            Assert.Equal(GameStates.LOGO1, Fixture.Control.CurrentGameState);

            Fixture.Frames(GameControl.LogoTime + 2);
            Assert.Equal(GameStates.LOGO2, Fixture.Control.CurrentGameState);
            Fixture.Frames(GameControl.LogoTime + 2);
            // The title screen waits for a pad.
            Assert.Equal(GameStates.MAIN_MENU, Fixture.Control.CurrentGameState);
            Fixture.Frames(10);
            Assert.False(Fixture.Input.HasGamePadIndex);

            Fixture.PadButton(VirtualGamePad.ButtonA, true);
            Assert.True(Fixture.Input.HasGamePadIndex);
            Fixture.PadButton(VirtualGamePad.ButtonA, false);
            Fixture.Frames(3);
            Assert.True(Fixture.Input.GamePadSignedIn);
            Assert.True(Fixture.Input.HasStorageDevice);
            Assert.Equal(new float[] { 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 }, Fixture.Levels.LevelsData);
            Assert.True(Directory.Exists(Path.Combine(Fixture.SaveFolder, "InfectionStorage")));
            Assert.True(Fixture.Control.ArrowVisible);
            Assert.True(Fixture.Control.MenuActive);
        }
    }
}
