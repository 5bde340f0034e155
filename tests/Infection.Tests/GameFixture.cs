using System;
using System.IO;
using System.Reflection;
using HiveMind1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XnaStandIns;
using Xunit;

namespace Infection.Tests
{
    /// <summary>
    /// The one Game1 of the test run (MonoGame cannot make a second Game in a process), started
    /// as Program.Main starts it, with its saves in a folder of its own.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public readonly string SaveFolder;
        internal readonly Game1 Game;
        internal readonly CellularUniverse Universe;
        private readonly object Platform;
        private readonly MethodInfo PumpEvents;

        public GameFixture()
        {
            SaveFolder = Path.Combine(Path.GetTempPath(), "infection-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
            Game = new Game1();
            Game.IsFixedTimeStep = false;
            // RunOneFrame does not read SDL's events, as Game.Run does each frame; the platform's
            // own event loop is called instead, so pads come and go as in a run.
            Platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            PumpEvents = Platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            Frames(1);
            Universe = (CellularUniverse)typeof(Game1).GetField("CellularUniverse1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
        }

        internal InputManager Input
        {
            get { return (InputManager)Universe.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]; }
        }

        internal GameControl Control
        {
            get { return Input.GameControl1; }
        }

        internal TCellControl TCellControl
        {
            get { return Input.TCellControl1; }
        }

        internal LevelGenerator Levels
        {
            get { return Universe.LevelGenerator1; }
        }

        /// <summary>
        /// Runs whole frames of the game: events, Update and Draw.
        /// </summary>
        public void Frames(int Count)
        {
            for (int i = 0; i < Count; i++)
            {
                PumpEvents.Invoke(Platform, null);
                Game.RunOneFrame();
            }
        }

        /// <summary>
        /// Holds or releases a button of the virtual pad and lets the game read it.
        /// </summary>
        public void PadButton(int SdlButton, bool Down)
        {
            Assert.True(VirtualGamePad.Attach());
            VirtualGamePad.SetButton(SdlButton, Down);
            Frames(1);
        }

        /// <summary>
        /// Presses and lets go of a button of the virtual pad.
        /// </summary>
        public void PadPress(int SdlButton)
        {
            PadButton(SdlButton, true);
            PadButton(SdlButton, false);
        }

        /// <summary>
        /// Presses and lets go of buttons, handed straight to the menus.
        /// </summary>
        public void Press(params Buttons[] Held)
        {
            Control.ManageInput(Pad(Held));
            Control.ManageInput(Pad());
        }

        internal EntityFamily Family(Cellular_Universe_Entities Name)
        {
            return Universe.CurrentEntitySpace.EntityFamilies[(int)Name];
        }

        /// <summary>
        /// Takes the game through the start-up chain to the main menu with the virtual pad.
        /// </summary>
        public void ReachMainMenu()
        {
            if (Input.HasGamePadIndex && Input.GamePadSignedIn && Input.HasStorageDevice && GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                Control.MenuActive = true;
                Control.GameActive = false;
                Control.ArrowSelection = 0;
                Control.CurrentGameState = GameStates.MAIN_MENU;
                return;
            }
            Control.CurrentGameState = GameStates.MAIN_MENU;
            PadPress(VirtualGamePad.ButtonA);
            Frames(3);
            Assert.True(Input.HasStorageDevice);
        }

        /// <summary>
        /// Chooses a row of the level list as the player does.
        /// </summary>
        public void StartLevel(Levels Level)
        {
            Levels.LevelsData[(int)Level] = 0;
            Control.MenuActive = true;
            Control.GameActive = false;
            Control.CurrentGameState = GameStates.LEVEL_SELECTION;
            Control.ArrowSelection = (int)Level;
            Control.OkButtonDown = false;
            Control.CancelButtonDown = false;
            Press(Buttons.A);
        }

        /// <summary>
        /// A pad state with these buttons held and the sticks at rest.
        /// </summary>
        public static GamePadState Pad(params Buttons[] Held)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, Held);
        }

        public void Dispose()
        {
            if (Directory.Exists(SaveFolder))
            {
                Directory.Delete(SaveFolder, true);
            }
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
