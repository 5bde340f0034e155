using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Infection.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        private readonly GameFixture Fixture;

        public MenuTests(GameFixture Fixture)
        {
            this.Fixture = Fixture;
            Fixture.ReachMainMenu();
        }

        private void Stick(float LeftY)
        {
            Fixture.Control.ManageInput(new GamePadState(new Vector2(0, LeftY), Vector2.Zero, 0f, 0f, new Buttons[0]));
            Fixture.Control.ManageInput(GameFixture.Pad());
        }

        [Fact]
        public void MainMenuEntriesLeadToTheirScreens()
        {
            GameControl Control = Fixture.Control;
            // Down five times comes back round; up from the first goes to Exit.
            for (int i = 1; i <= 5; i++)
            {
                Stick(-1f);
                Assert.Equal(i % 5, Control.ArrowSelection);
            }
            Fixture.Press(Buttons.DPadUp);
            Assert.Equal(4, Control.ArrowSelection);

            // New Game: nine pages, then back to the main menu.
            Control.ArrowSelection = 0;
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.INSTRUCTIONS, Control.CurrentGameState);
            for (int Page = 1; Page < 9; Page++)
            {
                Fixture.Press(Buttons.A);
                Assert.Equal(Page, Control.CurrentInstruction);
            }
            Control.GetDrawingProperties();
            Assert.Same(Fixture.Universe.Instructions9Texture, Control.DrawingMenuScreenTexture);
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.MAIN_MENU, Control.CurrentGameState);
            Fixture.Press(Buttons.A);
            Fixture.Press(Buttons.B);
            Assert.Equal(GameStates.MAIN_MENU, Control.CurrentGameState);

            // Credits, then advertising, then the main menu.
            Control.ArrowSelection = 3;
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.CREDITS, Control.CurrentGameState);
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.ADVERTISING, Control.CurrentGameState);
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.MAIN_MENU, Control.CurrentGameState);

            // Genetics.
            Control.ArrowSelection = 2;
            Fixture.Press(Buttons.A);
            Assert.Equal(GameStates.GENETIC_ENGINEERING, Control.CurrentGameState);

            // B on the main menu goes back to the first logo.
            Control.CurrentGameState = GameStates.MAIN_MENU;
            Fixture.Press(Buttons.B);
            Assert.Equal(GameStates.LOGO1, Control.CurrentGameState);

            // Exit ends the program: Game1.Update asks the game to exit. The update is called
            // alone, since a whole frame would also unload the game the other tests share.
            Control.CurrentGameState = GameStates.MAIN_MENU;
            Control.ArrowSelection = 4;
            Fixture.Press(Buttons.A);
            Assert.True(Fixture.Universe.GameOver);
            FieldInfo ShouldExit = typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);
            typeof(Game1).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Fixture.Game, new object[] { new GameTime() });
            Assert.True((bool)ShouldExit.GetValue(Fixture.Game));
            ShouldExit.SetValue(Fixture.Game, false);
            typeof(Game).GetField("_suppressDraw", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Fixture.Game, false);
            Fixture.Universe.GameOver = false;
        }
    }
}
