/*
 * Runs the menus and screens around gameplay as a state machine over CurrentGameState. ManageInput
 * receives a gamepad state on each call. It times the two logo screens, then turns button and
 * stick presses into single events for CancelButtonPressed, OkButtonPressed or JoyStickSelected.
 * Those handlers change state, move the selection arrow, edit the genetic engineering data of the
 * input manager's TCellControl, and start or end levels through the universe's LevelGenerator1.
 * During play CheckGamePlayState ends the level from the cell counts, and on a win EvaluateGame
 * builds the score text. GetDrawingProperties then turns the state, instruction page and arrow
 * selection into a screen texture and an arrow rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using HiveMind1;
using System.Xml.Serialization;

namespace Infection
{
    /// <summary>
    /// Holds the menu state for one CellularUniverse and reaches levels, sound, textures and the
    /// input manager only through CellularUniverse1.
    /// </summary>
    internal class GameControl
    {
        /// <summary>
        /// Set once by the constructor. Every method here reads or drives its LevelGenerator1,
        /// SoundGenerator1, Managers, textures or ScreenDimensions.
        /// </summary>
        public CellularUniverse CellularUniverse1;

        #region Fields

        /// <summary>
        /// Number of ManageInput calls a logo stays up, counted by Timer. The switch needs Timer to
        /// exceed this value, so starting from 0 each logo lasts 102 calls (Timer values 0 through
        /// 101).
        /// </summary>
        public const int LogoTime = 100;

        

        // Game control properties
        public GameStates CurrentGameState;
        /// <summary>
        /// Every handler in this class sets GameActive and MenuActive together as opposites.
        /// Starting or resuming play gives GameActive true and MenuActive false, and ending or
        /// leaving a level gives the reverse.
        /// </summary>
        public bool GameActive;
        /// <summary>
        /// Decides where the instruction pages lead when left: back to PAUSE when true, to
        /// MAIN_MENU when false. It is cleared on resume, on starting a level from the selection
        /// screen and on exiting a level.
        /// </summary>
        public bool GamePaused;
        public bool MenuActive;
        /// <summary>
        /// Picks the death or life picture on the LEVEL_FINISHED screen. It is set true when the
        /// healthy count falls to 20 or fewer, and false on a win or when a level is chosen.
        /// </summary>
        public bool Death;

        
        // Drawing properties
        public Rectangle DrawingMenuScreenRectangle;
        /// <summary>
        /// Chosen by GetDrawingProperties from the current state. A state with no texture case
        /// leaves the last texture in place.
        /// </summary>
        public Texture2D DrawingMenuScreenTexture;
        /// <summary>
        /// Instruction page index, kept from 0 to 8 by OkButtonPressed; GetDrawingProperties maps
        /// each value to one of nine textures.
        /// </summary>
        public int CurrentInstruction;
        /// <summary>
        /// Frame counter for the two logo screens, reset to 0 at each logo change.
        /// </summary>
        public int Timer;

        // Selection arrow
        public int[,] MainMenuArrowPositions=new int[,]{
            {450,401}, // New game
            {450,460}, // Level Selection
            {450,517}, // Genetics
            {450,573}, // Credits
            {450,630}};// Exit

        /// <summary>
        /// Each arrow table has one {x, y} row per menu entry and is indexed by ArrowSelection. The
        /// row counts are 5 for the main menu, 3 here, 15 for experiments and 5 for genetics. They
        /// must match the modulo used for that state in JoyStickSelected, or GetDrawingProperties
        /// would index past the end of the table.
        /// </summary>
        public int[,] PauseMenuArrowPositions= new int[,]{
            {430,271}, // Resume game
            {430,422}, // Instructions 
            {430,581}}; // Exit level

        /// <summary>
        /// Row n matches both LevelsData[n], checked in OkButtonPressed, and Levels.LEVEL(n+1),
        /// which is loaded when that row is accepted.
        /// </summary>
        public int[,] ExperimentMenuArrowPositions = new int[,]{
            {435,173}, // Experiment 1
            {435,212}, // Experiment 2
            {435,251}, // Experiment 3
            {435,290}, // Experiment 4
            {435,330}, // Experiment 5
            {435,369}, // Experiment 6
            {435,408}, // Experiment 7
            {435,447}, // Experiment 8
            {435,487}, // Experiment 9
            {435,525}, // Experiment 10
            {435,564}, // Experiment 11
            {435,603}, // Experiment 12
            {435,642}, // Experiment 13
            {435,681}, // Experiment 14
            {435,720}}; // Experiment 15

        /// <summary>
        /// Rows 0 to 3 choose which GeneticEngineeringData slot (1 to 4) the OK and cancel buttons
        /// change. Row 4 is the entry that saves and applies the changes.
        /// </summary>
        public int[,] GeneticEngineeringArrowPositions = new int[,]{
        {150,344}, // Attack coefficient
        {150,452}, // Proliferation coefficient
        {150,555}, // Accumulation coefficient
        {150,663}, // Chronic Activation coefficient
        {467,773}}; // Implement changes

        /// <summary>
        /// Its five rows are labelled in the same order as GeneticEngineeringData indices 0 to 4 as
        /// the button handlers edit them: slot 0, which the other slots trade points with, comes
        /// first, then the four coefficients.
        /// </summary>
        public int[,] GeneticEngineeringDataPositions = new int[,]{
        {906,205}, // Genetic material before changes
        {737,330}, // Attack coefficient
        {737,434}, // Proliferation coefficient
        {737,540}, // Accumulation coefficient
        {737,648}}; // Chronic Activation coefficient

        /// <summary>
        /// When false, GetDrawingProperties leaves DrawingArrowTexture and DrawingArrowRectangle
        /// untouched.
        /// </summary>
        public bool ArrowVisible;
        /// <summary>
        /// Current row in whichever arrow table matches CurrentGameState. Each handler here that
        /// moves to a screen showing the arrow resets this to 0, so a row left over from a longer
        /// menu never reaches a shorter table.
        /// </summary>
        public int ArrowSelection;
        /// <summary>
        /// Always 70 by 30 pixels; only X and Y follow the selection.
        /// </summary>
        public Rectangle DrawingArrowRectangle;
        public Texture2D DrawingArrowTexture;

        // Score data
        public float EvaluationPercentage;
        /// <summary>
        /// Multi-line win summary from EvaluateGame. ScoreVisible is set true only on a win and
        /// cleared on leaving LEVEL_FINISHED or GENETIC_MATERIAL.
        /// </summary>
        public string EvaluationResults;
        public bool ScoreVisible;
        public Vector2 ScorePosition = new Vector2(350, 415);

        // Input updating
        public bool CancelButtonDown;
        /// <summary>
        /// The input latches (CancelButtonDown, OkButtonDown, JoyStickSelecting) each stay true
        /// while their input is held. ManageInput therefore acts only on the call where that input
        /// first goes down.
        /// </summary>
        public bool OkButtonDown;
        public bool JoyStickSelecting;

        /// <summary>
        /// Pad state from the latest ManageInput call outside the logo screens. JoyStickSelected
        /// reads this field instead of taking a parameter.
        /// </summary>
        public GamePadState CurrentGamePadState;
        #endregion

        /// <summary>
        /// Music starts as soon as the controller is built. The arrow stays hidden, and the
        /// remaining fields keep their default values until the first state change.
        /// </summary>
        public GameControl(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;
            this.ArrowVisible = false;
            this.CellularUniverse1.SoundGenerator1.PlayMusic();
        }

        /// <summary>
        /// Builds the win summary text and hands the percentage to SaveLevels. The percentage maps
        /// the rescued share onto a range that starts at 20: with 30 of 60 cells healthy, 20 + 80 ×
        /// 0.5 = 60, which earns C (PASS) because it is at least 45 but below 65. Only the win
        /// branch of CheckGamePlayState calls this.
        /// </summary>
        public void EvaluateGame()
        {
            EvaluationResults = "";
            EvaluationResults += "CELLS RESCUED: " + CellularUniverse1.LevelGenerator1.TotalHealthyCells;
            EvaluationResults += " / ";
            EvaluationResults += CellularUniverse1.LevelGenerator1.MaxHealthyCells;
            EvaluationResults += System.Environment.NewLine;
            EvaluationResults += System.Environment.NewLine;

            EvaluationResults += "EVALUATION: ";
            // The float cast keeps the division fractional. For 20 of 60 cells this gives 20 +
            // 1600 / 60 ≈ 46.67 after rounding, instead of the 46 that integer division would
            // produce.
            EvaluationPercentage = 20 + 80 * (float)CellularUniverse1.LevelGenerator1.TotalHealthyCells / CellularUniverse1.LevelGenerator1.MaxHealthyCells;
            EvaluationPercentage = (float)Math.Round(EvaluationPercentage, 2);
            EvaluationResults += EvaluationPercentage.ToString();
            EvaluationResults += "%";
            EvaluationResults += System.Environment.NewLine;
            EvaluationResults += System.Environment.NewLine;

            EvaluationResults += "GRADE: ";
            // Thresholds run from highest to lowest, so a percentage lands on the first grade
            // whose lower bound it meets. For example, 79.99 fails the 80 test and gets B (GOOD).
            if (EvaluationPercentage >= 90f)
                EvaluationResults += "A+ (EXELENT)";
            else if (EvaluationPercentage >= 80f)
                EvaluationResults += "A (VERY GOOD)";
            else if (EvaluationPercentage >= 65f)
                EvaluationResults += "B (GOOD)";
            else if (EvaluationPercentage >= 45f)
                EvaluationResults += "C (PASS)";
            else if (EvaluationPercentage >= 30f)
                EvaluationResults += "D (BAD)";
            else
                EvaluationResults += "F (VERY BAD)";

            // Receives the same rounded value that appears in the text.
            CellularUniverse1.LevelGenerator1.SaveLevels(EvaluationPercentage);
        }

        /// <summary>
        /// Called during play. The loss tests come before the win test, so a level with 20 or fewer
        /// healthy cells ends as a death even if infected cells, viral bombs and capsules all reach
        /// zero at the same moment. Only the win branch stops the creepy music and builds the
        /// score; after a loss the music is stopped when OK is pressed on LEVEL_FINISHED.
        /// </summary>
        public void CheckGamePlayState()
        {
            // A count of zero and any count up to 20 give the same result: Death is set, the level
            // ends and no score is built.
            if (CellularUniverse1.LevelGenerator1.TotalHealthyCells == 0)
            {
                Death = true;
                CellularUniverse1.LevelGenerator1.EndLevel();
                this.MenuActive = true;
                this.GameActive = false;
                this.CurrentGameState = GameStates.LEVEL_FINISHED;
            }
            else if (CellularUniverse1.LevelGenerator1.TotalHealthyCells <= 20)
            {
                CellularUniverse1.LevelGenerator1.EndLevel();
                Death = true;
                this.MenuActive = true;
                this.GameActive = false;
                this.CurrentGameState = GameStates.LEVEL_FINISHED;
            }
            else if (CellularUniverse1.LevelGenerator1.TotalInfectedCells == 0 && CellularUniverse1.LevelGenerator1.TotalViralBombs == 0 && CellularUniverse1.LevelGenerator1.TotalViralCapsules == 0)
            {
                // A win needs all three threat counters at zero; while any one remains, play goes
                // on.
                CellularUniverse1.SoundGenerator1.StopCreepyMusic();
                CellularUniverse1.LevelGenerator1.EndLevel();
                Death = false;
                this.MenuActive = true;
                this.GameActive = false;
                EvaluateGame();
                // Set only after EvaluateGame, so the text is complete when it becomes visible.
                this.ScoreVisible = true;
                this.CurrentGameState = GameStates.LEVEL_FINISHED;
            }
            else
            {
                // This fires once the count is down to 60, even when it skips past 60 in a single
                // step.
                if ((!CellularUniverse1.SoundGenerator1.CreepyMusicPlaying) && (CellularUniverse1.LevelGenerator1.TotalHealthyCells <= 60))
                {
                    // The CreepyMusicPlaying guard means the music is started once, not again on
                    // every later call below 60.
                    CellularUniverse1.SoundGenerator1.PlayCreepyMusic();
                }
            }
        }

        /// <summary>
        /// Cancel steps back one screen from the states listed here. Other states, such as
        /// LEVEL_FINISHED, GENETIC_MATERIAL, CREDITS and ADVERTISING, ignore it.
        /// </summary>
        public void CancelButtonPressed()
        {
            switch (CurrentGameState)
            {
                // Going back from the main menu replays both logos; ManageInput reset Timer to 0
                // when LOGO2 ended.
                case GameStates.MAIN_MENU:
                    this.ArrowVisible = false;
                    this.CurrentGameState = GameStates.LOGO1;
                    break;
                case GameStates.INSTRUCTIONS:
                    // GamePaused tells whether the pages were opened from the pause menu or from
                    // New game.
                    if (GamePaused)
                    {
                        this.ArrowSelection = 0;
                        this.ArrowVisible = true;
                        this.CurrentGameState = GameStates.PAUSE;
                    }
                    else
                    {
                        this.ArrowSelection = 0;
                        this.ArrowVisible = true;
                        this.CurrentGameState = GameStates.MAIN_MENU;
                    }
                    break;
                case GameStates.LEVEL_SELECTION:
                    this.ArrowSelection = 0;
                    this.ArrowVisible = true;
                    this.CurrentGameState = GameStates.MAIN_MENU;
                    break;
                // Same effect as choosing entry 0. CurrentGameState stays PAUSE, and only
                // MenuActive, GameActive and GamePaused change.
                case GameStates.PAUSE:
                    this.ArrowVisible = false;
                    CellularUniverse1.LevelGenerator1.StartLevel();
                    this.MenuActive = false;
                    this.GameActive = true;
                    this.GamePaused = false;
                    break;
                // Takes one point back from the highlighted coefficient into
                // GeneticEngineeringData[0], the reverse of OK. For example, slots [2, 3, …] with
                // the arrow on row 0 become [3, 2, …]. The sum over all slots is unchanged, no
                // coefficient goes below zero, and row 4 does nothing here.
                case GameStates.GENETIC_ENGINEERING:
                    TCellControl TCellControl1 = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCellControl1;
                    switch (ArrowSelection)
                    {
                        case 0:
                            if (TCellControl1.GeneticEngineeringData[1] > 0)
                            {
                                TCellControl1.GeneticEngineeringData[0] += 1;
                                TCellControl1.GeneticEngineeringData[1] -= 1;
                            }

                            break;
                        case 1:
                            if (TCellControl1.GeneticEngineeringData[2] > 0)
                            {
                                TCellControl1.GeneticEngineeringData[0] += 1;
                                TCellControl1.GeneticEngineeringData[2] -= 1;
                            }
                            break;
                        case 2:
                            if (TCellControl1.GeneticEngineeringData[3] > 0)
                            {
                                TCellControl1.GeneticEngineeringData[0] += 1;
                                TCellControl1.GeneticEngineeringData[3] -= 1;
                            }
                            break;
                        case 3:
                            if (TCellControl1.GeneticEngineeringData[4] > 0)
                            {
                                TCellControl1.GeneticEngineeringData[0] += 1;
                                TCellControl1.GeneticEngineeringData[4] -= 1;
                            }
                            break;
                    }
                    break;
                // Declining the trial offer returns to level selection without opening the
                // marketplace.
                case GameStates.END_OF_TRIAL:
                    this.ArrowSelection = 0;
                    this.ArrowVisible = true;
                    this.CurrentGameState = GameStates.LEVEL_SELECTION;
                    break;
            }
        }

        /// <summary>
        /// OK acts on the highlighted entry, or moves on from a single-page screen. Transitions
        /// that show the arrow also put it back on row 0.
        /// </summary>
        public void OkButtonPressed()
        {
            switch (CurrentGameState)
            {
                case GameStates.MAIN_MENU:
                    switch (ArrowSelection)
                    {
                        // New game first shows the instruction pages from page 0. Because
                        // GamePaused is not set, the last page leads back to the main menu.
                        case 0:
                            CurrentInstruction = 0;
                            ArrowSelection = 0;
                            ArrowVisible = false;
                            this.CurrentGameState = GameStates.INSTRUCTIONS;
                            break;
                        case 1:
                            this.ArrowSelection = 0;
                            this.ArrowVisible = true;
                            this.CurrentGameState = GameStates.LEVEL_SELECTION;
                            break;
                        // LoadGenetics runs before the screen opens, so the values edited there
                        // start from what it loads.
                        case 2:
                            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCellControl1.LoadGenetics();
                            this.ArrowSelection = 0;
                            this.ArrowVisible = true;
                            this.CurrentGameState = GameStates.GENETIC_ENGINEERING;
                            break;
                        case 3:
                            this.ArrowVisible = false;
                            this.CurrentGameState = GameStates.CREDITS;
                            break;
                        // Exit only raises GameOver on the universe; CurrentGameState itself is
                        // not changed.
                        case 4:
                            CellularUniverse1.GameOver = true;
                            break;
                    }
                    break;
                case GameStates.LEVEL_SELECTION:
                    // An entry whose LevelsData value is -1 cannot be chosen: OK is ignored and
                    // the arrow stays where it is.
                    if (CellularUniverse1.LevelGenerator1.LevelsData[ArrowSelection] == -1f)
                        break;
                    this.ArrowVisible = false;
                    GamePaused = false;
                    switch (ArrowSelection)
                    {
                        // Each case ends whatever level is loaded, loads the level for arrow row n
                        // (Levels.LEVEL(n+1)) and starts it. CurrentGameState stays
                        // LEVEL_SELECTION; MenuActive false and GameActive true mark the switch to
                        // play.
                        case 0:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL1);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 1:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL2);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 2:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL3);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 3:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL4);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 4:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL5);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 5:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL6);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 6:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL7);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 7:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL8);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 8:
                            // In trial mode, row 8 opens the END_OF_TRIAL screen instead of
                            // loading LEVEL9.
                            if (Guide.IsTrialMode)
                                this.CurrentGameState = GameStates.END_OF_TRIAL;
                            else
                            {
                                CellularUniverse1.LevelGenerator1.EndLevel();
                                CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL9);
                                CellularUniverse1.LevelGenerator1.StartLevel();
                                this.MenuActive = false;
                                this.GameActive = true;
                            }
                            break;
                        case 9:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL10);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 10:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL11);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 11:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL12);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 12:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL13);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 13:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL14);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                        case 14:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.LevelGenerator1.LoadLevel(Levels.LEVEL15);
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            break;
                    }
                    // Runs for every accepted entry, including the trial branch, so the arrow is
                    // hidden and Death is cleared even when no level starts.
                    ArrowVisible = false;
                    Death = false;
                    break;
                case GameStates.PAUSE:
                    switch (ArrowSelection)
                    {
                        case 0:
                            this.ArrowVisible = false;
                            CellularUniverse1.LevelGenerator1.StartLevel();
                            this.MenuActive = false;
                            this.GameActive = true;
                            this.GamePaused = false;
                            break;
                        // GamePaused stays true, so finishing or cancelling the instructions
                        // returns to this menu.
                        case 1:
                            this.ArrowVisible = false;
                            this.CurrentInstruction = 0;
                            this.CurrentGameState = GameStates.INSTRUCTIONS;
                            break;
                        // Exiting ends the level and also stops the creepy music, so it does not
                        // carry over into the menus.
                        case 2:
                            CellularUniverse1.LevelGenerator1.EndLevel();
                            CellularUniverse1.SoundGenerator1.StopCreepyMusic();
                            this.ArrowSelection = 0;
                            this.ArrowVisible = true;
                            this.CurrentGameState = GameStates.LEVEL_SELECTION;
                            this.MenuActive = true;
                            this.GameActive = false;
                            this.GamePaused = false;
                            break;
                    }
                    break;
                // Pages 0 to 7 advance. OK on page 8 leaves, to PAUSE or MAIN_MENU depending on
                // GamePaused.
                case GameStates.INSTRUCTIONS:
                    if (CurrentInstruction < 8)
                        CurrentInstruction++;
                    else
                    {
                        if (GamePaused)
                        {
                            this.ArrowSelection = 0;
                            this.ArrowVisible = true;
                            this.CurrentGameState = GameStates.PAUSE;
                        }
                        else
                        {
                            this.ArrowSelection = 0;
                            this.ArrowVisible = true;
                            this.CurrentGameState = GameStates.MAIN_MENU;
                        }
                    }
                    break;
                // OK moves one point from GeneticEngineeringData[0] to the coefficient at slot row
                // + 1. It does so only while slot 0 is positive and the target is below its
                // TCellControl cap: MaxLimbsGenes, MaxAbsorptionGenes, MaxSpeedGenes and
                // MaxHealingGenes in row order. For example, slot 0 holding 1 with the target
                // already at its cap changes nothing.
                case GameStates.GENETIC_ENGINEERING:
                    TCellControl TCellControl1 = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCellControl1;
                    switch (ArrowSelection)
                    {
                        case 0:
                            if ((TCellControl1.GeneticEngineeringData[0] > 0)&&(TCellControl1.GeneticEngineeringData[1] < TCellControl.MaxLimbsGenes))
                            {
                                TCellControl1.GeneticEngineeringData[0] -= 1;
                                TCellControl1.GeneticEngineeringData[1] += 1;
                            }
                            break;
                        case 1:
                            if ((TCellControl1.GeneticEngineeringData[0] > 0) && (TCellControl1.GeneticEngineeringData[2] < TCellControl.MaxAbsorptionGenes))
                            {
                                TCellControl1.GeneticEngineeringData[0] -= 1;
                                TCellControl1.GeneticEngineeringData[2] += 1;
                            }
                            break;
                        case 2:
                            if ((TCellControl1.GeneticEngineeringData[0] > 0) && (TCellControl1.GeneticEngineeringData[3] < TCellControl.MaxSpeedGenes))
                            {
                                TCellControl1.GeneticEngineeringData[0] -= 1;
                                TCellControl1.GeneticEngineeringData[3] += 1;
                            }
                            break;
                        case 3:
                            if ((TCellControl1.GeneticEngineeringData[0] > 0) && (TCellControl1.GeneticEngineeringData[4] < TCellControl.MaxHealingGenes))
                            {
                                TCellControl1.GeneticEngineeringData[0] -= 1;
                                TCellControl1.GeneticEngineeringData[4] += 1;
                            }
                            break;
                        // Saves the edited values, applies them with UpdateTCellGenetics, then
                        // goes on to level selection with the arrow on row 0.
                        case 4:
                            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCellControl1.SaveGenetics();
                            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCellControl1.UpdateTCellGenetics();
                            ArrowSelection = 0;
                            ArrowVisible = true;
                            CurrentGameState = GameStates.LEVEL_SELECTION;
                            break;
                    }
                    break;
                // Stops the creepy music, which a loss leaves playing.
                // LevelGenerator1.LevelFinished picks the route: true shows the GENETIC_MATERIAL
                // screen, false returns to level selection. Both routes hide the score.
                case GameStates.LEVEL_FINISHED:
                    CellularUniverse1.SoundGenerator1.StopCreepyMusic();
                    if (CellularUniverse1.LevelGenerator1.LevelFinished)
                    {
                        this.ArrowVisible = false;
                        this.ScoreVisible = false;
                        CurrentGameState = GameStates.GENETIC_MATERIAL;
                    }
                    else
                    {
                        this.ArrowSelection = 0;
                        this.ArrowVisible = true;
                        this.ScoreVisible = false;
                        CurrentGameState = GameStates.LEVEL_SELECTION;
                    }
                    break;
                // Single-page screen that leads into genetic engineering with the arrow on the
                // first coefficient.
                case GameStates.GENETIC_MATERIAL:
                    this.ArrowVisible = true;
                    this.ArrowSelection = 0;
                    this.ScoreVisible = false;
                    CurrentGameState = GameStates.GENETIC_ENGINEERING;
                    break;
                // Credits lead to the ADVERTISING page, and OK there returns to the main menu.
                case GameStates.CREDITS:
                    CurrentGameState = GameStates.ADVERTISING;
                    break;
                case GameStates.ADVERTISING:
                    this.ArrowSelection = 0;
                    this.ArrowVisible = true;
                    this.CurrentGameState = GameStates.MAIN_MENU;
                    break;
                case GameStates.END_OF_TRIAL:
                    // Guide.ShowMarketplace opens for the pad index held by the input manager at
                    // Managers[0]. After the call, the screen returns to level selection.
                    Guide.ShowMarketplace(((InputManager)CellularUniverse1.Managers[0]).GamePadIndex); 
                    this.ArrowSelection = 0;
                    this.ArrowVisible = true;
                    this.CurrentGameState = GameStates.LEVEL_SELECTION;
                    break;
            }
        }

        /// <summary>
        /// Moves the arrow one row per call and wraps at both ends. Adding (count − 1) instead of
        /// subtracting 1 keeps the value non-negative, because C# % keeps the sign of a negative
        /// left operand. On the main menu, moving up from row 0 gives (0 + 4) % 5 = 4, the Exit
        /// row.
        /// </summary>
        public void JoyStickSelected()
        {
                switch (CurrentGameState)
                {
                    case GameStates.MAIN_MENU:
                        // Either stick's Y axis or the D-pad counts. Down is tested first, so if
                        // down and up are both signalled in one state, the arrow moves down.
                        if ((CurrentGamePadState.ThumbSticks.Left.Y < 0f) || (CurrentGamePadState.ThumbSticks.Right.Y < 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadDown)))
                        {
                            ArrowSelection = (ArrowSelection + 1) % 5;
                        }
                        else if ((CurrentGamePadState.ThumbSticks.Left.Y > 0f) || (CurrentGamePadState.ThumbSticks.Right.Y > 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadUp)))
                        {
                            ArrowSelection = (ArrowSelection + 4) % 5;
                        }
                        break;
                    case GameStates.LEVEL_SELECTION:
                        if ((CurrentGamePadState.ThumbSticks.Left.Y < 0f) || (CurrentGamePadState.ThumbSticks.Right.Y < 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadDown)))
                        {
                            ArrowSelection = (ArrowSelection + 1) % 15;
                        }
                        else if ((CurrentGamePadState.ThumbSticks.Left.Y > 0f) || (CurrentGamePadState.ThumbSticks.Right.Y > 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadUp)))
                        {
                            ArrowSelection = (ArrowSelection + 14) % 15;
                        }
                        break;
                    case GameStates.PAUSE:
                        if ((CurrentGamePadState.ThumbSticks.Left.Y < 0f) || (CurrentGamePadState.ThumbSticks.Right.Y < 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadDown)))
                        {
                            ArrowSelection = (ArrowSelection + 1) % 3;
                        }
                        else if ((CurrentGamePadState.ThumbSticks.Left.Y > 0f) || (CurrentGamePadState.ThumbSticks.Right.Y > 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadUp)))
                        {
                            ArrowSelection = (ArrowSelection + 2) % 3;
                        }
                        break;
                    case GameStates.GENETIC_ENGINEERING:
                        if ((CurrentGamePadState.ThumbSticks.Left.Y < 0f) || (CurrentGamePadState.ThumbSticks.Right.Y < 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadDown)))
                        {
                            ArrowSelection = (ArrowSelection + 1) % 5;
                        }
                        else if ((CurrentGamePadState.ThumbSticks.Left.Y > 0f) || (CurrentGamePadState.ThumbSticks.Right.Y > 0f) || (CurrentGamePadState.IsButtonDown(Buttons.DPadUp)))
                        {
                            ArrowSelection = (ArrowSelection + 4) % 5;
                        }
                        break;
                    // The instruction pages have no arrow, so stick input changes nothing there,
                    // as in any state not listed.
                    case GameStates.INSTRUCTIONS:
                        break;
                }
        }

        /// <summary>
        /// Called with the newest pad state. During the two logo states it only advances Timer and
        /// ignores input; LOGO2 hands over to the main menu with the arrow on row 0.
        /// </summary>
        public void ManageInput(GamePadState CurrentGamePadState)
        {
            if (CurrentGameState == GameStates.LOGO1)
            {
                if (Timer > LogoTime)
                {
                    CurrentGameState = GameStates.LOGO2;
                    Timer = 0;
                }
                else
                {
                    Timer++;
                }
            }
            else if (CurrentGameState == GameStates.LOGO2)
            {
                if (Timer > LogoTime)
                {
                    ArrowSelection = 0;
                    ArrowVisible = true;
                    CurrentGameState = GameStates.MAIN_MENU;
                    Timer = 0;
                }
                else
                {
                    Timer++;
                }
            }
            else
            {
                // Stored first because JoyStickSelected reads the field, not a parameter.
                this.CurrentGamePadState = CurrentGamePadState;
                // Inputs are taken in priority order: B or Back, then A or Start, then stick or
                // D-pad, so at most one handler runs per call. While cancel is held, the OK and
                // stick latches keep their earlier values, because their branches are skipped.
                if ((CurrentGamePadState.IsButtonDown(Buttons.B))||(CurrentGamePadState.IsButtonDown(Buttons.Back)))
                {
                    if (CancelButtonDown == true)
                    { }
                    else
                    {
                        CellularUniverse1.SoundGenerator1.GenerateMenuSelectSound();
                        CancelButtonPressed();
                    }
                    // Set after the check, so a held button fires its handler only on the call
                    // where it first goes down.
                    CancelButtonDown = true;
                }
                else
                {
                    CancelButtonDown = false;
                    if ((CurrentGamePadState.IsButtonDown(Buttons.A))||(CurrentGamePadState.IsButtonDown(Buttons.Start)))
                    {
                        if (OkButtonDown == true)
                        { }
                        else
                        {
                            CellularUniverse1.SoundGenerator1.GenerateMenuSelectSound();
                            OkButtonPressed();
                        }
                        OkButtonDown = true;
                     }
                    else
                    {
                        OkButtonDown = false;
                        // Any non-zero Y on either stick counts, with no threshold here. Both
                        // sticks' Y must return to exactly zero and the D-pad must be released
                        // before another move registers.
                        if ((CurrentGamePadState.ThumbSticks.Left.Y!=0f)||(CurrentGamePadState.ThumbSticks.Right.Y!=0f)||(CurrentGamePadState.IsButtonDown(Buttons.DPadDown))||(CurrentGamePadState.IsButtonDown(Buttons.DPadUp)))
                        {
                            if (JoyStickSelecting == true)
                            { }
                            else
                            {
                                CellularUniverse1.SoundGenerator1.GenerateMenuMoveSound();
                                JoyStickSelected();
                            }
                            JoyStickSelecting = true;
                        }
                        else
                        {
                            JoyStickSelecting = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the drawing data from scratch on each call: a full-screen rectangle from
        /// ScreenDimensions, the texture for the current state and, when the arrow is shown, its
        /// texture and rectangle.
        /// </summary>
        public void GetDrawingProperties()
        {
            this.DrawingMenuScreenRectangle.X = 0;
            this.DrawingMenuScreenRectangle.Y = 0;
            this.DrawingMenuScreenRectangle.Width = CellularUniverse1.ScreenDimensions.X;
            this.DrawingMenuScreenRectangle.Height = CellularUniverse1.ScreenDimensions.Y;
            
            switch (CurrentGameState)
            {
                case GameStates.LOGO1:
                    DrawingMenuScreenTexture = CellularUniverse1.Logo1Texture;
                    break;
                case GameStates.LOGO2:
                    DrawingMenuScreenTexture = CellularUniverse1.Logo2Texture;
                    break;
                case GameStates.MAIN_MENU:
                    DrawingMenuScreenTexture = CellularUniverse1.MainMenuTexture;
                    break;
                    
                case GameStates.INSTRUCTIONS:
                    // Nine pages, matching the 0 to 8 range OkButtonPressed keeps
                    // CurrentInstruction in.
                    switch (CurrentInstruction)
                    { 
                        case 0:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions1Texture;
                            break;
                        case 1:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions2Texture;
                            break;
                        case 2:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions3Texture;
                            break;
                        case 3:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions4Texture;
                            break;
                        case 4:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions5Texture;
                            break;
                        case 5:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions6Texture;
                            break;
                        case 6:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions7Texture;
                            break;
                        case 7:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions8Texture;
                            break;
                        case 8:
                            DrawingMenuScreenTexture = CellularUniverse1.Instructions9Texture;
                            break;
                    }
                    break;
                case GameStates.LEVEL_SELECTION:
                    DrawingMenuScreenTexture = CellularUniverse1.LevelSelectionTexture;
                    break;
                case GameStates.PAUSE:
                    DrawingMenuScreenTexture = CellularUniverse1.PauseTexture;
                    break;
                case GameStates.LEVEL_FINISHED:
                    // Death, set by CheckGamePlayState, picks the death or life picture for the
                    // level result.
                    if (Death)
                    {
                        DrawingMenuScreenTexture = CellularUniverse1.LevelFinishedDeathTexture;
                    }
                    else
                    {
                        DrawingMenuScreenTexture = CellularUniverse1.LevelFinishedLifeTexture;
                    }
                    break;
                case GameStates.GAME_OVER:
                    DrawingMenuScreenTexture = CellularUniverse1.LevelFinishedDeathTexture;
                    break;
                case GameStates.GENETIC_MATERIAL:
                    DrawingMenuScreenTexture = CellularUniverse1.DNAChainTexture;
                    break;
                case GameStates.GENETIC_ENGINEERING:
                    DrawingMenuScreenTexture = CellularUniverse1.GeneticEngineeringTexture;
                    break;
                case GameStates.CREDITS:
                    DrawingMenuScreenTexture = CellularUniverse1.CreditsTexture;
                    break;
                case GameStates.ADVERTISING:
                    DrawingMenuScreenTexture = CellularUniverse1.AdvertisingTexture;
                    break;
                case GameStates.END_OF_TRIAL:
                    DrawingMenuScreenTexture = CellularUniverse1.TrialOverTexture;
                    break;
            }

            // The arrow table is picked by state and indexed by ArrowSelection, which must be
            // within that table's rows. INSTRUCTIONS and any state not listed keep the previous X
            // and Y.
            if (ArrowVisible)
            {
                DrawingArrowTexture = CellularUniverse1.MenuArrowTexture;

                DrawingArrowRectangle.Width = 70;
                DrawingArrowRectangle.Height = 30;

                switch (CurrentGameState)
                {
                    case GameStates.MAIN_MENU:
                        DrawingArrowRectangle.X = MainMenuArrowPositions[ArrowSelection, 0];
                        DrawingArrowRectangle.Y = MainMenuArrowPositions[ArrowSelection, 1];
                        break;
                    case GameStates.LEVEL_SELECTION:
                        DrawingArrowRectangle.X = ExperimentMenuArrowPositions[ArrowSelection, 0];
                        DrawingArrowRectangle.Y = ExperimentMenuArrowPositions[ArrowSelection, 1];
                        break;
                    case GameStates.PAUSE:
                        DrawingArrowRectangle.X = PauseMenuArrowPositions[ArrowSelection, 0];
                        DrawingArrowRectangle.Y = PauseMenuArrowPositions[ArrowSelection, 1];
                        break;
                    case GameStates.GENETIC_ENGINEERING:
                        DrawingArrowRectangle.X = GeneticEngineeringArrowPositions[ArrowSelection, 0];
                        DrawingArrowRectangle.Y = GeneticEngineeringArrowPositions[ArrowSelection, 1];
                        break;
                    case GameStates.INSTRUCTIONS:
                        break;
                }
            }
        }
    }
}
