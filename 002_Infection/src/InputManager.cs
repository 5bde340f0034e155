/*
 * Runs the player's gamepad input through a chain of setup gates, one gate per update: logo
 * screens, finding the pad that pressed A or Start, gamer sign-in, and choosing a storage device,
 * which also loads levels and genetics. Only when all gates pass does Update read that pad each
 * frame. It then handles disconnects, timed vibration, menu input, and in-game input and pausing.
 * A disconnect clears the pad, sign-in and storage flags together, so the whole chain repeats.
 * Draw picks the screen with the same order of states. StartGame must run before Update or Draw,
 * since both dereference GameControl1.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using HiveMind1;

namespace Infection
{
    class InputManager : Manager
    {
        public GameControl GameControl1;
        public Cell TCell;
        public TCellControl TCellControl1;
        /// <summary>
        /// Set once a connected pad has pressed A or Start. GamePadIndex is only meaningful while
        /// this is true.
        /// </summary>
        public bool HasGamePadIndex;
        public bool GamePadSignedIn;
        public PlayerIndex GamePadIndex;
        public GamePadState CurrentGamePadState;

        public SpriteFont Font1;
        public SpriteFont Font2;

        public bool HasStorageDevice;
        /// <summary>
        /// True while the storage selector started by BeginShowSelector is still open. Result holds
        /// its pending handle until EndShowSelector reads it.
        /// </summary>
        public bool CheckingForStorageDevice;
        public IAsyncResult Result;
        public Object StateObject;
        public StorageDevice Device;

        /// <summary>
        /// VibrationCounter counts update calls since Vibrate. The rumble stops once it passes
        /// VibrationTime.
        /// </summary>
        private int VibrationCounter;
        private int VibrationTime;
        private bool IsVibrating;

        private Vector2 Position;

        public InputManager()
            : base((int)Cellular_Universe_Managers.INPUT_MANAGER)
        {
            HasStorageDevice = false;
            CheckingForStorageDevice = false;
            Result = null;
            StateObject = null;
            Device = null;
        }

        /// <summary>
        /// Starts on the first logo screen with the menu active. No pad is chosen yet, so Update
        /// will run CheckForGamePad once the logos are done.
        /// </summary>
        public void StartGame()
        {
            GameControl1 = new GameControl((CellularUniverse)CurrentUniverse);
            GameControl1.MenuActive = true;
            GameControl1.GameActive = false;
            GameControl1.CurrentGameState = GameStates.LOGO1;

            TCellControl1 = new TCellControl((CellularUniverse)CurrentUniverse);
            HasGamePadIndex = false;
        }

        /// <summary>
        /// Polls pads One to Four in order, and the first connected pad with A or Start held
        /// becomes the player's pad. OkButtonDown is set true so the held press counts as already
        /// seen wherever that flag gates a new press, as in Update's gameplay branch.
        /// </summary>
        public void CheckForGamePad()
        {
            //To obtain the PlayerIndex, that's why we use this loop.
            for (PlayerIndex Player = PlayerIndex.One; Player <= PlayerIndex.Four; Player++)
            {
                CurrentGamePadState = GamePad.GetState(Player);

                if (CurrentGamePadState.IsConnected)
                {
                    if (CurrentGamePadState.IsButtonDown(Buttons.A) || CurrentGamePadState.IsButtonDown(Buttons.Start))
                    {
                        ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateMenuSelectSound();
                        GameControl1.OkButtonDown = true;                        
                        GamePadIndex = Player;
                        HasGamePadIndex = true;
                        return;
                    }
                }
                // This runs for every pad that did not qualify, so after a pass with no press the
                // flag ends up false.
                GameControl1.OkButtonDown = false;
            }
        }

        /// <summary>
        /// Called every update until a gamer is signed in on the chosen pad. If no gamer is signed
        /// in, the sign-in guide opens for one pane. If the pad is gone, the pad choice is dropped,
        /// and Update goes back to CheckForGamePad.
        /// </summary>
        public void SignIn()
        {
            CurrentGamePadState = GamePad.GetState(GamePadIndex);

            if (CurrentGamePadState.IsConnected)
            {
                if (Guide.IsVisible)//trap a bug that occurs when the next if statement triggers
                {
                    return;//while another sign in is still in the process.
                }
                Microsoft.Xna.Framework.GamerServices.SignedInGamer CheckingGamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[GamePadIndex];
                if (CheckingGamer == null)
                {
                    Guide.ShowSignIn(1, false);
                }              
                else
                {
                   GamePadSignedIn = true;
                }                
            }
            else
            {
                HasGamePadIndex = false;
            }            
        }

        /// <summary>
        /// Works in two phases across updates. The first call opens the selector and returns. Later
        /// calls poll Result until it completes. The level and genetics loads run only once a
        /// device is chosen, and they keep this order.
        /// </summary>
        public void CheckForStorageDevice()
        {
            if (CheckingForStorageDevice)
            {
                if (Result.IsCompleted)
                {
                    Device = StorageDevice.EndShowSelector(Result);
                    CheckingForStorageDevice = false;
                    // A selector closed without a choice gives no device; it is shown again.
                    if (Device == null)
                    {
                        return;
                    }
                    HasStorageDevice = true;

                    ((CellularUniverse)CurrentUniverse).LevelGenerator1.LoadLevels();
                    TCellControl1.LoadGenetics();
                    TCellControl1.UpdateTCellGenetics();
                }
            }
            else
            {                
                CheckingForStorageDevice = true;
                // The selector is shown for the chosen pad's player.
                Result = StorageDevice.BeginShowSelector(GamePadIndex, null, null);
            }  
        }

        /// <summary>
        /// Makes the gamepad vibrate for a short time.
        /// </summary>
        /// <param name="VibrationTime">
        /// The amount of time (in update calls) that the gamepad will shake.
        /// </param>
        /// <param name="Intensity">
        /// The intensity of the gamepad, ranging typically from 0 to 1.
        /// </param>
        public void Vibrate(int VibrationTime, float Intensity)
        {
            if (!HasGamePadIndex)
            {
                return;
            }
            // A new call restarts the count instead of adding to it. Example: with VibrationTime
            // 3, Update stops the rumble on its fourth counted update.
            VibrationCounter = 0;
            this.VibrationTime = VibrationTime;
            IsVibrating = true;
            GamePad.SetVibration(GamePadIndex, Intensity, Intensity);
        }

        /// <summary>
        /// Stops the level and opens the pause menu on its first entry.
        /// </summary>
        private void PauseGame()
        {
            ((CellularUniverse)CurrentUniverse).LevelGenerator1.PauseLevel();
            GameControl1.MenuActive = true;
            GameControl1.GameActive = false;
            GameControl1.GamePaused = true;
            GameControl1.ArrowSelection = 0;
            GameControl1.ArrowVisible = true;
            GameControl1.CurrentGameState = GameStates.PAUSE;
        }

        public override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// This method includes the capture of the manager input, the handling of the input, finally the effect on the objects that are
        /// influenced by the manager event.
        /// </summary>
        public override void Update()
        {
            // The logo screens come before any pad gating. No pad is polled here, so ManageInput
            // gets the last state read, which is the default state before any read.
            if (GameControl1.CurrentGameState == GameStates.LOGO1 || GameControl1.CurrentGameState == GameStates.LOGO2)
            {
                GameControl1.ManageInput(CurrentGamePadState);
                return;
            }

            // Each gate returns early, so at most one setup step runs per update, and later gates
            // wait until earlier ones pass.
            if (!HasGamePadIndex)
            {
                CheckForGamePad();
                return;
            }

            if (!GamePadSignedIn)
            {
                SignIn();
                return;
            }

            if (!HasStorageDevice)
            {
                CheckForStorageDevice();
                return;
            }

            CurrentGamePadState = GamePad.GetState(GamePadIndex);

            // On a disconnect the pad, sign-in and storage flags are all cleared. The player must
            // press A or Start again, sign in again and pick storage again.
            if (CurrentGamePadState.IsConnected == false)
            {                
                if (HasGamePadIndex)//Just disconnected
                {
                    HasGamePadIndex = false;//Pauses the game play control.
                    GamePadSignedIn = false;
                    HasStorageDevice = false;
                    // A level in play waits in the pause menu until a pad takes over again.
                    if (GameControl1.GameActive)
                    {
                        PauseGame();
                    }
                }
                return;
            }

            // The rumble countdown only advances on updates that reach this point, meaning the pad
            // is connected and setup is complete.
            if (IsVibrating)
            {
                VibrationCounter++;
                if (VibrationCounter > VibrationTime)
                {
                    GamePad.SetVibration(GamePadIndex, 0f, 0f);
                    IsVibrating = false;
                }
            }

            // The menu takes priority over gameplay. While it is active, gameplay input is not
            // read.
            if (GameControl1.MenuActive)
            {
                GameControl1.ManageInput(CurrentGamePadState);
                return;
            }
            if (GameControl1.GameActive)
            {
                // A pauses only on the update where it goes down: OkButtonDown remembers that it
                // is held, so holding A pauses once. While A is held, T-cell input and the
                // gameplay state check are skipped.
                if (CurrentGamePadState.IsButtonDown(Buttons.A))
                {
                    if (!GameControl1.OkButtonDown)
                    {
                        ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateMenuSelectSound();
                        PauseGame();
                    }
                    GameControl1.OkButtonDown = true;                    
                }
                else
                {
                    GameControl1.OkButtonDown = false;
                    TCellControl1.ManageInput(CurrentGamePadState);
                    GameControl1.CheckGamePlayState();
                }
                return;
            }
           
            // Reached only when neither the menu nor the game is active.
            base.Update();
        }      

        /// <summary>
        /// Draws one screen, chosen with the same order as Update: logos first, then the
        /// presentation image while no pad is chosen, then the menu with its optional arrow, score
        /// and per-state text. base.Draw runs in every case.
        /// </summary>
        public override void Draw()
        {
            if (GameControl1.CurrentGameState == GameStates.LOGO1)
            {
                GameControl1.GetDrawingProperties();
                spriteBatch.Draw(GameControl1.DrawingMenuScreenTexture, GameControl1.DrawingMenuScreenRectangle, Color.White);
            }
            else if (GameControl1.CurrentGameState == GameStates.LOGO2)
            {
                GameControl1.GetDrawingProperties();
                spriteBatch.Draw(GameControl1.DrawingMenuScreenTexture, GameControl1.DrawingMenuScreenRectangle, Color.White);
            }
            else if (!HasGamePadIndex)//No Game-Pad connected
            {
                GameControl1.GetDrawingProperties();

                spriteBatch.Draw(((CellularUniverse)CurrentUniverse).PresentationTexture, GameControl1.DrawingMenuScreenRectangle, Color.White);
            }            
            else if (GameControl1.MenuActive)
            {
                GameControl1.GetDrawingProperties();
                spriteBatch.Draw(GameControl1.DrawingMenuScreenTexture, GameControl1.DrawingMenuScreenRectangle, Color.White);

                if (GameControl1.ArrowVisible)
                {
                    spriteBatch.Draw(GameControl1.DrawingArrowTexture, GameControl1.DrawingArrowRectangle, Color.White);
                }

                if (GameControl1.ScoreVisible)
                {
                    Font1 = ((CellularUniverse)CurrentUniverse).Font1;
                    spriteBatch.DrawString(Font1, GameControl1.EvaluationResults, GameControl1.ScorePosition, Color.Black);
                }

                if (GameControl1.CurrentGameState == GameStates.GENETIC_ENGINEERING)
                {
                    Font1 = ((CellularUniverse)CurrentUniverse).Font1;
                    // Row i of GeneticEngineeringDataPositions holds the X and Y of genetic value
                    // i. Five values, indices 0 to 4, are drawn.
                    Position.X = GameControl1.GeneticEngineeringDataPositions[0, 0];
                    Position.Y = GameControl1.GeneticEngineeringDataPositions[0, 1];
                    spriteBatch.DrawString(Font1, TCellControl1.GeneticEngineeringData[0].ToString(), Position, Color.Black);
                    Position.X = GameControl1.GeneticEngineeringDataPositions[1, 0];
                    Position.Y = GameControl1.GeneticEngineeringDataPositions[1, 1];
                    spriteBatch.DrawString(Font1, TCellControl1.GeneticEngineeringData[1].ToString(), Position, Color.Black);
                    Position.X = GameControl1.GeneticEngineeringDataPositions[2, 0];
                    Position.Y = GameControl1.GeneticEngineeringDataPositions[2, 1];
                    spriteBatch.DrawString(Font1, TCellControl1.GeneticEngineeringData[2].ToString(), Position, Color.Black);
                    Position.X = GameControl1.GeneticEngineeringDataPositions[3, 0];
                    Position.Y = GameControl1.GeneticEngineeringDataPositions[3, 1];
                    spriteBatch.DrawString(Font1, TCellControl1.GeneticEngineeringData[3].ToString(), Position, Color.Black);
                    Position.X = GameControl1.GeneticEngineeringDataPositions[4, 0];
                    Position.Y = GameControl1.GeneticEngineeringDataPositions[4, 1];
                    spriteBatch.DrawString(Font1, TCellControl1.GeneticEngineeringData[4].ToString(), Position, Color.Black);
                }

                if (GameControl1.CurrentGameState == GameStates.LEVEL_SELECTION)
                {                  
                    Font2 = ((CellularUniverse)CurrentUniverse).Font2;
                    float LevelData;
                    // One entry is drawn for each of the 15 levels, 300 pixels right of its menu
                    // arrow. LevelsData 0 shows READY, -1 shows CLASSIFIED, and any other value is
                    // shown as a percentage, e.g. 87.5 gives "87.5%".
                    for (int i = 0; i < 15; i++)
                    {
                        Position.X = GameControl1.ExperimentMenuArrowPositions[i,0] + 300;
                        Position.Y = GameControl1.ExperimentMenuArrowPositions[i, 1];
                        LevelData = ((CellularUniverse)CurrentUniverse).LevelGenerator1.LevelsData[i];
                        if (LevelData == 0.0f)
                        {
                            spriteBatch.DrawString(Font2, "*READY*", Position, Color.Green);
                        }
                        else if (LevelData == -1.0f)
                        {
                            spriteBatch.DrawString(Font2, "CLASSIFIED", Position, Color.Red);
                        }
                        else
                        {
                            spriteBatch.DrawString(Font2, LevelData.ToString() + "%", Position, Color.Black);
                        }
                    }
                }                
            }
            base.Draw();
        }

        public override void Destroy()
        {
            // The T-cell reference is cleared before base teardown.
            TCell = null;
            base.Destroy();
        }
    }
}
