/*
 * Creates, converts and removes the cell entities of a CellularUniverse and chooses their sprites.
 * A new cell is made as an entity in the universe's current entity space and then given processes
 * in its current process space. Most often these are a behavior plus an acceleration process and a
 * linear-movement process, with sizes, speeds and chances drawn from the universe's shared
 * Randomness. GetTextures copies the sprite references into this object and has to run before
 * GetCellTexture or any generator that calls it, or the picks come back null. InfectCell converts
 * a healthy cell in place and KillCell tears one down; both keep the LevelGenerator1 totals in
 * step and clear the cell's limbs and bridges. Bomb cells take the input manager's TCell at the
 * moment they are made, so GenerateTCell has to come first.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using HiveMind1;

namespace Infection
{
    /// <summary>
    /// Holds no cell list of its own: every cell it makes or changes lives in the universe's entity
    /// and process spaces. The only state here is the universe reference, the copied textures and a
    /// scratch position.
    /// </summary>
    class CellGenerator
    {
        // cells
        public CellularUniverse CellularUniverse1;

        /// <summary>
        /// Copies of the universe's healthy-cell sprites, filled by GetTextures. GetCellTexture
        /// reads only these fields, so until GetTextures has run they are null and so is every
        /// sprite it picks.
        /// </summary>
        public Texture2D HealthyCellTexture1;
        public Texture2D HealthyCellTexture2;
        public Texture2D HealthyCellTexture3;
        public Texture2D HealthyCellTexture4;
        public Texture2D HealthyCellTexture5;
        public Texture2D HealthyCellTexture6;
        public Texture2D HealthyCellTexture7;
        public Texture2D HealthyCellTexture8;
        public Texture2D HealthyCellTexture9;
        public Texture2D HealthyCellTexture10;
        public Texture2D HealthyCellTexture11;
        public Texture2D HealthyCellTexture12;
        public Texture2D HealthyCellTexture13;
        public Texture2D HealthyCellTexture14;
        public Texture2D HealthyCellTexture15;

        /// <summary>
        /// Infected-cell sprites, filled by GetTextures like the healthy set; GetCellTexture gives
        /// InfectedCellTexture2 to all five bomb types.
        /// </summary>
        public Texture2D InfectedCellTexture1;
        public Texture2D InfectedCellTexture2;
        public Texture2D InfectedCellTexture3;
        public Texture2D InfectedCellTexture4;
        public Texture2D InfectedCellTexture5;
        public Texture2D InfectedCellTexture6;
        public Texture2D InfectedCellTexture7;
        public Texture2D InfectedCellTexture8;
        public Texture2D InfectedCellTexture9;
        public Texture2D InfectedCellTexture10;
        public Texture2D InfectedCellTexture11;
        public Texture2D InfectedCellTexture12;

        /// <summary>
        /// Single sprite for all four structural cell types in GetCellTexture;
        /// GenerateIndependentCell's structural cases read this field directly instead of going
        /// through GetCellTexture.
        /// </summary>
        public Texture2D BoneCellTexture1;

        /// <summary>
        /// Copied by GetTextures and returned by GetCellTexture for USER_CONTROLLED_TCELL.
        /// GenerateTCell instead reads the universe's own TCellTexture, so the player cell does not
        /// depend on GetTextures having run.
        /// </summary>
        public Texture2D TCellTexture;

        /// <summary>
        /// Scratch spawn point reused by GenerateIndependentCells and GenerateChasingCells and
        /// overwritten on each loop pass. Vector2 is a struct, so each call receives its own copy,
        /// and later writes don't move cells already made.
        /// </summary>
        Vector2 Position;

        /// <summary>
        /// Only keeps the universe; no texture is read here, so GetTextures has to be called
        /// afterwards and picks up whatever sprites the universe holds at that moment.
        /// </summary>
        public CellGenerator(CellularUniverse CellularUniverse1)
        {

            this.CellularUniverse1 = CellularUniverse1;

        }



        /// <summary>
        /// Copies the 29 sprite references from the universe into this object's fields; the images
        /// themselves are shared, not duplicated. If the universe later swaps a texture, the copy
        /// here keeps the old one until this runs again.
        /// </summary>
        public void GetTextures()
        {

            this.HealthyCellTexture1 = CellularUniverse1.HealthyCellTexture1;
            this.HealthyCellTexture2 = CellularUniverse1.HealthyCellTexture2;
            this.HealthyCellTexture3 = CellularUniverse1.HealthyCellTexture3;
            this.HealthyCellTexture4 = CellularUniverse1.HealthyCellTexture4;
            this.HealthyCellTexture5 = CellularUniverse1.HealthyCellTexture5;
            this.HealthyCellTexture6 = CellularUniverse1.HealthyCellTexture6;
            this.HealthyCellTexture7 = CellularUniverse1.HealthyCellTexture7;
            this.HealthyCellTexture8 = CellularUniverse1.HealthyCellTexture8;
            this.HealthyCellTexture9 = CellularUniverse1.HealthyCellTexture9;
            this.HealthyCellTexture10 = CellularUniverse1.HealthyCellTexture10;
            this.HealthyCellTexture11 = CellularUniverse1.HealthyCellTexture11;
            this.HealthyCellTexture12 = CellularUniverse1.HealthyCellTexture12;
            this.HealthyCellTexture13 = CellularUniverse1.HealthyCellTexture13;
            this.HealthyCellTexture14 = CellularUniverse1.HealthyCellTexture14;
            this.HealthyCellTexture15 = CellularUniverse1.HealthyCellTexture15;

            this.InfectedCellTexture1 = CellularUniverse1.InfectedCellTexture1;
            this.InfectedCellTexture2 = CellularUniverse1.InfectedCellTexture2;
            this.InfectedCellTexture3 = CellularUniverse1.InfectedCellTexture3;
            this.InfectedCellTexture4 = CellularUniverse1.InfectedCellTexture4;
            this.InfectedCellTexture5 = CellularUniverse1.InfectedCellTexture5;
            this.InfectedCellTexture6 = CellularUniverse1.InfectedCellTexture6;
            this.InfectedCellTexture7 = CellularUniverse1.InfectedCellTexture7;
            this.InfectedCellTexture8 = CellularUniverse1.InfectedCellTexture8;
            this.InfectedCellTexture9 = CellularUniverse1.InfectedCellTexture9;
            this.InfectedCellTexture10 = CellularUniverse1.InfectedCellTexture10;
            this.InfectedCellTexture11 = CellularUniverse1.InfectedCellTexture11;
            this.InfectedCellTexture12 = CellularUniverse1.InfectedCellTexture12;

            this.BoneCellTexture1 = CellularUniverse1.BoneCellTexture1;

            this.TCellTexture = CellularUniverse1.TCellTexture;
        }



        /// <summary>
        /// Maps a cell type to a sprite, choosing at random among variants where a type has
        /// several. Each such pick draws from the shared Randomness, so two cells of one type can
        /// look different, and the call also advances that generator's sequence for everything else
        /// that uses it.
        /// </summary>
        public Texture2D GetCellTexture(CellTypes CellType)
        {
            // Stays null for any CellTypes value that no case below names, so callers get a null
            // sprite for such a type rather than an exception.
            Texture2D Texture1 = null;
            int Rand;
            switch (CellType)
            {

                case CellTypes.BROWNIAN_HEALTHY_CELL:

                    // Next(3) returns 0, 1 or 2 with equal odds, so each of the three Brownian
                    // sprites has a one-in-three chance; a roll of 2 falls to the else and picks
                    // HealthyCellTexture11.
                    Rand = CellularUniverse1.Randomness.Next(3);
                    if (Rand == 0) { Texture1 = this.HealthyCellTexture1; }
                    else if (Rand == 1) { Texture1 = this.HealthyCellTexture2; }
                    else { Texture1 = this.HealthyCellTexture11; }
                    break;

                case CellTypes.TRAVELING_HEALTHY_CELL:

                    // Next(4) gives 0 to 3 and the final else catches 3, so there are four sprites
                    // at one-in-four each; a roll of 2 picks HealthyCellTexture12.
                    Rand = CellularUniverse1.Randomness.Next(4);
                    if (Rand == 0) { Texture1 = this.HealthyCellTexture6; }
                    else if (Rand == 1) { Texture1 = this.HealthyCellTexture9; }
                    else if (Rand == 2) { Texture1 = this.HealthyCellTexture12; }
                    else { Texture1 = this.HealthyCellTexture15; }
                    break;

                case CellTypes.CONFINED_HEALTHY_CELL:

                    // Same three-way pick as the Brownian case but over sprites 3, 4 and 10, so
                    // confined cells never share a sprite with Brownian ones.
                    Rand = CellularUniverse1.Randomness.Next(3);
                    if (Rand == 0) { Texture1 = this.HealthyCellTexture3; }
                    else if (Rand == 1) { Texture1 = this.HealthyCellTexture4; }
                    else { Texture1 = this.HealthyCellTexture10; }
                    break;

                case CellTypes.CHASING_HEALTHY_CELL:

                    // Next(2) only returns 0 or 1, so one of the two branches always assigns.
                    // Chasing cells draw from the first two Brownian sprites, leaving
                    // HealthyCellTexture11 to Brownian cells alone.
                    Rand = CellularUniverse1.Randomness.Next(2);
                    if (Rand == 0) { Texture1 = this.HealthyCellTexture1; }
                    else if (Rand == 1) { Texture1 = this.HealthyCellTexture2; }
                    break;

                case CellTypes.MOVER_HEALTHY_CELL:

                    // Mover cells have one fixed sprite and consume no random number.
                    Texture1 = this.HealthyCellTexture14;
                    break;

                case CellTypes.ACCUMULATOR_HEALTHY_CELL:

                    // Two-way pick: a roll of 0 gives HealthyCellTexture5, a roll of 1 gives
                    // HealthyCellTexture8.
                    Rand = CellularUniverse1.Randomness.Next(2);
                    if (Rand == 0) { Texture1 = this.HealthyCellTexture5; }
                    else { Texture1 = this.HealthyCellTexture8; }
                    break;

                case CellTypes.CLUSTER_HEALTHY_CELL:

                    // Two-way pick between sprites 7 and 13, used by cluster cells only.
                    Rand = CellularUniverse1.Randomness.Next(2);
                    if (Rand == 0) { Texture1 = this.HealthyCellTexture7; }
                    else { Texture1 = this.HealthyCellTexture13; }

                    break;

                // All five bomb cases return InfectedCellTexture2, so a bomb's type cannot be told
                // from its sprite, and no random number is drawn for bombs.
                case CellTypes.TYPE_A_BOMB_INFECTED_CELL:

                    Texture1 = this.InfectedCellTexture2;
                    break;

                case CellTypes.TYPE_A_INFECTED_CELL:

                    // As in the chasing case, Next(2) makes the two branches cover every roll;
                    // type A infected cells show sprite 1 or 3.
                    Rand = CellularUniverse1.Randomness.Next(2);
                    if (Rand == 0) { Texture1 = this.InfectedCellTexture1; }
                    else if (Rand == 1) { Texture1 = this.InfectedCellTexture3; }
                    break;

                case CellTypes.TYPE_B_BOMB_INFECTED_CELL:

                    Texture1 = this.InfectedCellTexture2;
                    break;

                case CellTypes.TYPE_B_INFECTED_CELL:

                    // Type B infected cells show sprite 4 or 5, half the time each.
                    Rand = CellularUniverse1.Randomness.Next(2);
                    if (Rand == 0) { Texture1 = this.InfectedCellTexture4; }
                    else if (Rand == 1) { Texture1 = this.InfectedCellTexture5; }
                    break;

                case CellTypes.TYPE_C_BOMB_INFECTED_CELL:

                    Texture1 = this.InfectedCellTexture2;
                    break;

                case CellTypes.TYPE_C_INFECTED_CELL:

                    // Type C infected cells show sprite 6 or 12, half the time each.
                    Rand = CellularUniverse1.Randomness.Next(2);
                    if (Rand == 0) { Texture1 = this.InfectedCellTexture6; }
                    else if (Rand == 1) { Texture1 = this.InfectedCellTexture12; }
                    break;

                case CellTypes.TYPE_E_BOMB_INFECTED_CELL:

                    Texture1 = this.InfectedCellTexture2;
                    break;

                case CellTypes.TYPE_E_INFECTED_CELL:

                    // Type E has a single sprite and draws no random number.
                    Texture1 = this.InfectedCellTexture9;
                    break;

                case CellTypes.TYPE_F_BOMB_INFECTED_CELL:

                    Texture1 = this.InfectedCellTexture2;
                    break;

                case CellTypes.TYPE_F_INFECTED_CELL:

                    // Type F infected cells show sprite 10 or 11, half the time each.
                    Rand = CellularUniverse1.Randomness.Next(2);
                    if (Rand == 0) { Texture1 = this.InfectedCellTexture10; }
                    else if (Rand == 1) { Texture1 = this.InfectedCellTexture11; }
                    break;

                // The four structural types, soft or hard, moving or not, all map to the one bone
                // sprite.
                case CellTypes.SOFT_STRUCTURAL_CELL:

                    Texture1 = this.BoneCellTexture1;
                    break;

                case CellTypes.SOFT_MOVING_STRUCTURAL_CELL:

                    Texture1 = this.BoneCellTexture1;
                    break;

                case CellTypes.HARD_STRUCTURAL_CELL:

                    Texture1 = this.BoneCellTexture1;
                    break;

                case CellTypes.HARD_MOVING_STRUCTURAL_CELL:

                    Texture1 = this.BoneCellTexture1;
                    break;

                // Returns the copied T cell sprite; GenerateTCell itself bypasses this method.
                case CellTypes.USER_CONTROLLED_TCELL:

                    Texture1 = this.TCellTexture;
                    break;

            }
            // Null here means either that the type has no case above or that the chosen field was
            // never filled by GetTextures.
            return Texture1;
        }



        /// <summary>
        /// Creates the player's T cell at the origin and hands it to the input manager. Its slot
        /// must hold an InputManager or the casts throw.
        /// </summary>
        public void GenerateTCell()
        {

            // Radius comes from TCellControl.Radius and the sprite from the universe's own
            // TCellTexture, so GetTextures need not have run; unlike the other generators, no
            // Infected flag is set.
            Cell NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, new Vector2(0, 0), TCellControl.Radius, CellularUniverse1.TCellTexture);
            NewCell1.Health = Cell.MaxHealth;
            NewCell1.CellType = CellTypes.USER_CONTROLLED_TCELL;

            // Only the acceleration and linear-movement processes are created and no behavior
            // process is attached; the cell is handed to the input manager below instead.
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
            // Takes the same trailing arguments as the other cells' linear-movement processes,
            // with 0.95 as the float where other cells get 0.91 to 0.94 and soft structural cells
            // get 1.
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.95f, false, 0f);

            // Control it
            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell = NewCell1;
            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCellControl1.TCell = NewCell1;
        }

        /// <summary>
        /// Builds one cell of the given type at Position and sets its type and full health, plus
        /// its Infected flag for healthy and bomb types. It then attaches the processes that type
        /// uses and returns the cell. Types without a case, and the two moving structural types
        /// whose cases are empty, create nothing and return null.
        /// </summary>
        public Cell GenerateIndependentCell(CellTypes CellType, Vector2 Position)
        {
            // Left null unless a case creates a cell; callers get this null back for the unhandled
            // types.
            Cell NewCell1 = null;
            float Radius;
            BrownianCellBehavior BrownianCellBehavior1;
            TravelingCellBehavior TravelingCellBehavior1;
            ConfinedCellBehavior ConfinedCellBehavior1;
            MoverCellBehavior MoverCellBehavior1;
            ChasingCellBehavior ChasingCellBehavior1;
            int i;

            switch (CellType)
            {
                // Brownian cells pair a BrownianCellBehavior with acceleration and linear
                // movement. Each random draw below is independent, so size, sprite and
                // MovementChance vary separately from cell to cell.
                case CellTypes.BROWNIAN_HEALTHY_CELL:


                    // NextDouble is in [0, 1), so the radius falls in [40, 50); a draw of 0.3
                    // gives 40 + 3 = 43.
                    Radius = 40 + 10 * (float)CellularUniverse1.Randomness.NextDouble();
                    // The sprite is drawn through GetCellTexture, so this case depends on
                    // GetTextures having run. The entity is cast to Cell, which throws if the
                    // CELLS entity kind yields anything else.
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.BROWNIAN_HEALTHY_CELL));
                    NewCell1.CellType = CellTypes.BROWNIAN_HEALTHY_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = false;

                    // CreateProcess returns a general process that is cast to the behavior type
                    // named by the enum; if the process space maps BROWNIAN_CELL_BEHAVIOR to
                    // another class, the cast throws here.
                    BrownianCellBehavior1 =
                        (BrownianCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, NewCell1);

                    // SpeedLimit equals MaxMovementSpeed here, 4 for both, with MinMovementSpeed
                    // at 1.
                    BrownianCellBehavior1.SpeedLimit = 4f;

                    BrownianCellBehavior1.MinMovementSpeed = 1f;
                    BrownianCellBehavior1.MaxMovementSpeed = 4f;

                    // MovementChance lands in [0.2, 0.5); a draw of 0.5 gives 0.2 + 0.15 = 0.35.
                    BrownianCellBehavior1.MovementChance = 0.2f + 0.3f * (float)CellularUniverse1.Randomness.NextDouble();

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    // The acceleration process is created before the linear-movement one, the same
                    // order every moving cell in this class uses. Brownian cells get 0.91, the
                    // lowest float passed to any linear-movement process here.
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.91f, false, 0f);
                    break;

                case CellTypes.TRAVELING_HEALTHY_CELL:

                    // Radius falls in [40, 55); a draw of 0.6 gives 40 + 9 = 49.
                    Radius = 40 + 15 * (float)CellularUniverse1.Randomness.NextDouble();
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.TRAVELING_HEALTHY_CELL));
                    NewCell1.CellType = CellTypes.TRAVELING_HEALTHY_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = false;

                    TravelingCellBehavior1 =
                        (TravelingCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.TRAVELING_CELL_BEHAVIOR, NewCell1);

                    TravelingCellBehavior1.MinMovementSpeed = 1f;
                    TravelingCellBehavior1.MaxMovementSpeed = 3f;
                    TravelingCellBehavior1.SpeedLimit = 3f;

                    // MovementChance falls in [0.4, 0.8), higher than for any other randomized
                    // healthy type here; DirectionChangeChance is drawn separately below.
                    TravelingCellBehavior1.MovementChance = 0.4f + 0.4f * (float)CellularUniverse1.Randomness.NextDouble();
                    // DirectionChangeChance falls in [0.006, 0.036); a draw of 0.5 gives 0.006 +
                    // 0.015 = 0.021.
                    TravelingCellBehavior1.DirectionChangeChance = 0.006f + 0.03f * (float)CellularUniverse1.Randomness.NextDouble();
                    TravelingCellBehavior1.ChangeDirection();

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);
                    break;

                case CellTypes.CONFINED_HEALTHY_CELL:


                    // Radius falls in [40, 50), as for Brownian cells.
                    Radius = 40 + 10 * (float)CellularUniverse1.Randomness.NextDouble();
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.CONFINED_HEALTHY_CELL));
                    NewCell1.CellType = CellTypes.CONFINED_HEALTHY_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = false;

                    // The confined behavior is built with the spawn point and a quarter of the new
                    // cell's radius, so a cell of radius 44 passes 11.
                    ConfinedCellBehavior1 =
                        (ConfinedCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CONFINED_CELL_BEHAVIOR, NewCell1, Position, NewCell1.Radius / 4);

                    // Confined cells are the fastest healthy type GenerateIndependentCell makes,
                    // with speeds 2 to 5 and SpeedLimit 5.
                    ConfinedCellBehavior1.MinMovementSpeed = 2f;
                    ConfinedCellBehavior1.MaxMovementSpeed = 5f;
                    ConfinedCellBehavior1.SpeedLimit = 5f;

                    // MovementChance falls in [0.2, 0.4).
                    ConfinedCellBehavior1.MovementChance = 0.2f + 0.2f * (float)CellularUniverse1.Randomness.NextDouble();

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.94f, false, 0f);
                    break;

                case CellTypes.CLUSTER_HEALTHY_CELL:

                    // Cluster cells start larger, with radius in [50, 60), and reuse the Brownian
                    // behavior with their own settings.
                    Radius = 50 + 10 * (float)CellularUniverse1.Randomness.NextDouble();
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.CLUSTER_HEALTHY_CELL));
                    NewCell1.CellType = CellTypes.CLUSTER_HEALTHY_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = false;

                    BrownianCellBehavior1 =
                        (BrownianCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, NewCell1);
                       

                    BrownianCellBehavior1.MinMovementSpeed = 2f;
                    BrownianCellBehavior1.MaxMovementSpeed = 4f;
                    BrownianCellBehavior1.SpeedLimit = 4f;
                    // MovementChance falls in [0.1, 0.3); a draw of 0.25 gives 0.15.
                    BrownianCellBehavior1.MovementChance = 0.1f + 0.2f * (float)CellularUniverse1.Randomness.NextDouble();

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.94f, false, 0f);
                    break;


                case CellTypes.MOVER_HEALTHY_CELL:

                    // Radius falls in [45, 60).
                    Radius = 45 + 15 * (float)CellularUniverse1.Randomness.NextDouble();
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.MOVER_HEALTHY_CELL));
                    NewCell1.CellType = CellTypes.MOVER_HEALTHY_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = false;

                    // Five limbs are grown before the behavior is attached, so the
                    // MoverCellBehavior starts on a cell that already has its limbs.
                    for (i = 1; i <= 5; i++)
                    {
                        CellularUniverse1.LimbGenerator1.GrowLimb(NewCell1);
                    }

                    MoverCellBehavior1 =
                        (MoverCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.MOVER_CELL_BEHAVIOR, NewCell1);

                    MoverCellBehavior1.MinMovementSpeed = 1f;
                    MoverCellBehavior1.MaxMovementSpeed = 3f;
                    MoverCellBehavior1.SpeedLimit = 3f;
                    // MovementChance falls in [0.1, 0.3) and DirectionChangeChance in [0.01,
                    // 0.02), each from its own draw.
                    MoverCellBehavior1.MovementChance = 0.1f + 0.2f * (float)CellularUniverse1.Randomness.NextDouble();
                    MoverCellBehavior1.DirectionChangeChance = 0.01f + 0.01f * (float)CellularUniverse1.Randomness.NextDouble();
                    // GrabChance and ReleaseChance are fixed, not randomized, so every mover cell
                    // shares them.
                    MoverCellBehavior1.GrabChance = 0.032f;
                    MoverCellBehavior1.ReleaseChance = 0.0023f;

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.94f, false, 0f);
                    break;


                case CellTypes.ACCUMULATOR_HEALTHY_CELL:


                    // Accumulator cells have a fixed radius of 60 and so a fixed second argument
                    // of 15 for the confined behavior below; only the sprite and MovementChance
                    // vary.
                    Radius = 60f;
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.ACCUMULATOR_HEALTHY_CELL));
                    NewCell1.CellType = CellTypes.ACCUMULATOR_HEALTHY_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = false;

                    // Uses the same confined behavior as CONFINED_HEALTHY_CELL but slower: speeds
                    // 1 to 3 and SpeedLimit 3.
                    ConfinedCellBehavior1 =
                        (ConfinedCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CONFINED_CELL_BEHAVIOR, NewCell1, Position, NewCell1.Radius / 4);

                    ConfinedCellBehavior1.MinMovementSpeed = 1f;
                    ConfinedCellBehavior1.MaxMovementSpeed = 3f;
                    ConfinedCellBehavior1.SpeedLimit = 3;
                    ConfinedCellBehavior1.MovementChance = 0.1f + 0.2f * (float)CellularUniverse1.Randomness.NextDouble();

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);
                    break;


                // The five bomb cases are identical apart from the cell type they set: fixed
                // radius 50, the shared bomb sprite, Infected true and a chasing behavior.
                case CellTypes.TYPE_A_BOMB_INFECTED_CELL:

                    Radius = 50f;
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.TYPE_A_BOMB_INFECTED_CELL));
                    NewCell1.CellType = CellTypes.TYPE_A_BOMB_INFECTED_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = true;

                    // The chase target is the input manager's TCell at this moment, so a bomb
                    // created before GenerateTCell gets whatever TCell held then. The manager slot
                    // must hold an InputManager or the cast throws.
                    ChasingCellBehavior1 =
                        (ChasingCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CHASING_CELL_BEHAVIOR, NewCell1,
                        ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell);

                    ChasingCellBehavior1.MinMovementSpeed = 1f;
                    ChasingCellBehavior1.MaxMovementSpeed = 3f;
                    ChasingCellBehavior1.SpeedLimit = 3f;
                    // MovementChance 0.6 and ChasingChance 1 are fixed, so bomb cells differ from
                    // one another only in DetonationTime.
                    ChasingCellBehavior1.MovementChance = 0.6f;
                    ChasingCellBehavior1.ChasingChance = 1;
                    // Next(4) gives 0 to 3, so DetonationTime is one of 50, 60, 70 or 80; a roll
                    // of 2 gives 70.
                    ChasingCellBehavior1.DetonationTime = 50 + 10 * CellularUniverse1.Randomness.Next(4);

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);
                    break;

                // Same setup as the type A bomb; only the CellType differs.
                case CellTypes.TYPE_B_BOMB_INFECTED_CELL:

                    Radius = 50f;
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.TYPE_B_BOMB_INFECTED_CELL));
                    NewCell1.CellType = CellTypes.TYPE_B_BOMB_INFECTED_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = true;

                    ChasingCellBehavior1 =
                        (ChasingCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CHASING_CELL_BEHAVIOR, NewCell1,
                        ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell);

                    ChasingCellBehavior1.MinMovementSpeed = 1f;
                    ChasingCellBehavior1.MaxMovementSpeed = 3f;
                    ChasingCellBehavior1.SpeedLimit = 3f;
                    ChasingCellBehavior1.MovementChance = 0.6f;
                    ChasingCellBehavior1.ChasingChance = 1;
                    ChasingCellBehavior1.DetonationTime = 50 + 10 * CellularUniverse1.Randomness.Next(4);

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);
                    break;

                // Same setup as the type A bomb; only the CellType differs.
                case CellTypes.TYPE_C_BOMB_INFECTED_CELL:

                    Radius = 50f;
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.TYPE_C_BOMB_INFECTED_CELL));
                    NewCell1.CellType = CellTypes.TYPE_C_BOMB_INFECTED_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = true;

                    ChasingCellBehavior1 =
                        (ChasingCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CHASING_CELL_BEHAVIOR, NewCell1,
                        ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell);

                    ChasingCellBehavior1.MinMovementSpeed = 1f;
                    ChasingCellBehavior1.MaxMovementSpeed = 3f;
                    ChasingCellBehavior1.SpeedLimit = 3f;
                    ChasingCellBehavior1.MovementChance = 0.6f;
                    ChasingCellBehavior1.ChasingChance = 1;
                    ChasingCellBehavior1.DetonationTime = 50 + 10 * CellularUniverse1.Randomness.Next(4);

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);
                    break;


                // Same setup as the type A bomb; only the CellType differs.
                case CellTypes.TYPE_E_BOMB_INFECTED_CELL:

                    Radius = 50f;
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.TYPE_E_BOMB_INFECTED_CELL));
                    NewCell1.CellType = CellTypes.TYPE_E_BOMB_INFECTED_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = true;

                    ChasingCellBehavior1 =
                        (ChasingCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CHASING_CELL_BEHAVIOR, NewCell1,
                        ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell);

                    ChasingCellBehavior1.MinMovementSpeed = 1f;
                    ChasingCellBehavior1.MaxMovementSpeed = 3f;
                    ChasingCellBehavior1.SpeedLimit = 3f;
                    ChasingCellBehavior1.MovementChance = 0.6f;
                    ChasingCellBehavior1.ChasingChance = 1;
                    ChasingCellBehavior1.DetonationTime = 50 + 10 * CellularUniverse1.Randomness.Next(4);

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);
                    break;


                // Same setup as the type A bomb; only the CellType differs.
                case CellTypes.TYPE_F_BOMB_INFECTED_CELL:

                    Radius = 50f;
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.TYPE_F_BOMB_INFECTED_CELL));
                    NewCell1.CellType = CellTypes.TYPE_F_BOMB_INFECTED_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    NewCell1.Infected = true;

                    ChasingCellBehavior1 =
                        (ChasingCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CHASING_CELL_BEHAVIOR, NewCell1,
                        ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell);

                    ChasingCellBehavior1.MinMovementSpeed = 1f;
                    ChasingCellBehavior1.MaxMovementSpeed = 3f;
                    ChasingCellBehavior1.SpeedLimit = 3f;
                    ChasingCellBehavior1.MovementChance = 0.6f;
                    ChasingCellBehavior1.ChasingChance = 1;
                    ChasingCellBehavior1.DetonationTime = 50 + 10 * CellularUniverse1.Randomness.Next(4);

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);
                    break;


                // Hard structural cells get an entity but no processes at all, and Infected is not
                // set here. Their sprite is the bone field read directly, so it is null if
                // GetTextures has not run.
                case CellTypes.HARD_STRUCTURAL_CELL:

                    Radius = 50 + 10 * (float)CellularUniverse1.Randomness.NextDouble();
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, BoneCellTexture1);
                    NewCell1.CellType = CellTypes.HARD_STRUCTURAL_CELL;
                    NewCell1.Health = Cell.MaxHealth;
                    break;

                // Empty case: nothing is created and the method returns null.
                case CellTypes.HARD_MOVING_STRUCTURAL_CELL:

                    break;

                // Soft structural cells get acceleration and linear movement but no behavior
                // process; 1 is the float passed to their linear-movement process, the highest in
                // this class.
                case CellTypes.SOFT_STRUCTURAL_CELL:

                    Radius = 50 + 10 * (float)CellularUniverse1.Randomness.NextDouble();
                    NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, BoneCellTexture1);
                    NewCell1.CellType = CellTypes.SOFT_STRUCTURAL_CELL;
                    NewCell1.Health = Cell.MaxHealth;

                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
                    CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 1f, false, 0f);
                    break;

                // Empty like the hard moving case, so the method returns null.
                case CellTypes.SOFT_MOVING_STRUCTURAL_CELL:

                    break;

            }
            // Returns null for unhandled types; otherwise returns the new cell, created through
            // the entity space whether or not the caller keeps the reference.
            return NewCell1;
        }




        /// <summary>
        /// Spawns Quantity cells of one type at random points across GameSpace. A Quantity of zero
        /// or less spawns nothing, and the cells created are not returned.
        /// </summary>
        public void GenerateIndependentCells(CellTypes CellType, int Quantity)
        {

            for (int i = 1; i <= Quantity; i++)
            {

                // Spreads the point over a GameSpace-sized box centred on the origin: X *
                // NextDouble lies in [0, X), and subtracting X/2 gives [-X/2, X/2). With X = 4000
                // and a draw of 0.25, the result is 1000 - 2000 = -1000. The two axes use separate
                // draws.
                Position.X = (CellularUniverse1.GameSpace.X * (float)CellularUniverse1.Randomness.NextDouble()) - CellularUniverse1.GameSpace.X / 2;
                Position.Y = ((float)CellularUniverse1.GameSpace.Y * (float)CellularUniverse1.Randomness.NextDouble()) - CellularUniverse1.GameSpace.Y / 2;

                // The return value is dropped. For a type GenerateIndependentCell does not handle,
                // the loop still runs Quantity times and consumes the position draws but creates
                // nothing.
                GenerateIndependentCell(CellType, Position);
            }
        }




        /// <summary>
        /// Makes one healthy chasing cell at Position that chases DestinationCell, with its own
        /// sprite pair and faster speeds than the bombs.
        /// </summary>
        public void GenerateChasingCell(Vector2 Position, Cell DestinationCell)
        {

            float Radius;
            Cell NewCell1;
            ChasingCellBehavior ChasingCellBehavior1;


            // Radius falls in [40, 50); a draw of 0.8 gives 48.
            Radius = 40 + 10 * (float)CellularUniverse1.Randomness.NextDouble();
            // CHASING_HEALTHY_CELL has a case in GetCellTexture but none in
            // GenerateIndependentCell, so in this class such cells are built only here.
            NewCell1 = (Cell)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELLS, Position, Radius, GetCellTexture(CellTypes.CHASING_HEALTHY_CELL));
            NewCell1.CellType = CellTypes.CHASING_HEALTHY_CELL;
            NewCell1.Health = Cell.MaxHealth;
            NewCell1.Infected = false;

            // DestinationCell is passed straight to the behavior; the ChasingCellBehavior cast
            // throws if CHASING_CELL_BEHAVIOR yields another class.
            ChasingCellBehavior1 =
                (ChasingCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CHASING_CELL_BEHAVIOR, NewCell1, DestinationCell);

            // Speeds of 3 to 6 are the highest of any cell made in this class.
            ChasingCellBehavior1.MinMovementSpeed = 3f;
            ChasingCellBehavior1.MaxMovementSpeed = 6f;
            ChasingCellBehavior1.MovementChance = 0.6f;
            // ChasingChance is 0.8 here against 1 for bombs; MovementChance 0.6 matches the bombs.
            ChasingCellBehavior1.ChasingChance = 0.8f;

            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewCell1);
            CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewCell1, true, 0.93f, false, 0f);


        }

        /// <summary>
        /// Spawns Quantity chasing cells at random points across GameSpace, all chasing the same
        /// DestinationCell; a Quantity of zero or less does nothing.
        /// </summary>
        public void GenerateChasingCells(Cell DestinationCell, int Quantity)
        {

            for (int i = 1; i <= Quantity; i++)
            {

                // Uses the same centred-box placement as GenerateIndependentCells, so each axis
                // lands in [-size/2, size/2); with a Y extent of 3000 and a draw of 0.9, Y = 2700
                // - 1500 = 1200.
                Position.X = (CellularUniverse1.GameSpace.X * (float)CellularUniverse1.Randomness.NextDouble()) - CellularUniverse1.GameSpace.X / 2;
                Position.Y = ((float)CellularUniverse1.GameSpace.Y * (float)CellularUniverse1.Randomness.NextDouble()) - CellularUniverse1.GameSpace.Y / 2;

                GenerateChasingCell(Position, DestinationCell);
            }
        }





        /// <summary>
        /// Converts a healthy cell in place into the infected cell of the chosen cooperation type.
        /// Each case sets the new type, sprite, health and Infected flag, ends the old behavior,
        /// and attaches a Brownian behavior and a cooperation process. The cases differ in whether
        /// old limbs and bridges are cleared before or after the new processes, and in whether the
        /// cell is bridged to a neighbor.
        /// </summary>
        public void InfectCell(Cell Cell1, LocalCellularCooperationTypes LocalCellularCooperationType)
        {
            BrownianCellBehavior BrownianCellBehavior1;
            LocalTypeACooperation LocalCellularCooperation1;
            LocalTypeBCooperation LocalCellularCooperation2;
            LocalTypeCCooperation LocalCellularCooperation3;
            LocalTypeECooperation LocalCellularCooperation4;
            LocalTypeFCooperation LocalCellularCooperation5;

            Limb Limb1;
            CellCellLink CellCellLink1;

            int i;


            // The totals move before the switch and without checking Cell1.Infected, so the caller
            // must pass a cell that still counts as healthy.
            CellularUniverse1.LevelGenerator1.TotalHealthyCells--;
            CellularUniverse1.LevelGenerator1.TotalInfectedCells++;

            switch (LocalCellularCooperationType)
            {

                // Type A clears limbs and bridges first, then replaces the behavior; it looks up
                // no neighbors and makes no new bridge.
                case LocalCellularCooperationTypes.TYPE_A_LOCAL_COOPERATION:

                    Cell1.CellType = CellTypes.TYPE_A_INFECTED_CELL;
                    // GetCellTexture picks sprite 1 or 3 at random; the rest of the cell's state,
                    // such as radius and position, is kept.
                    Cell1.CellTexture = GetCellTexture(CellTypes.TYPE_A_INFECTED_CELL);
                    Cell1.Health = Cell.MaxHealth;
                    Cell1.Infected = true;
                    // Overwrites the friction on the cell's existing linear-movement process,
                    // which must exist or this line throws; types B, E and F set the same 0.94.
                    Cell1.LinearMovement1.MovementFriction = 0.94f;

                    // cleansing
                    foreach (Limb Limb2 in Cell1.LocalLimbNeighborhood)
                    {
                        // Each limb around the cell gets a burst of static particles at its
                        // position before it is killed. InfectCell passes false as the last
                        // argument, whereas KillCell passes the cell's Infected value.
                        Limb1 = Limb2;

                        CellularUniverse1.ParticleGenerator1.GenerateStaticOrganicParticles(Limb1.Position, 15, 6, false);
                        CellularUniverse1.LimbGenerator1.KillLimb(Limb1);
                    }

                    foreach (CellCellLink CellCellLink2 in Cell1.CellCellLinkList)
                    {

                        CellCellLink1 = CellCellLink2;

                        // Particles appear at the bridge centre with a size of width / 2.5, so a
                        // bridge 50 wide gives 20.
                        CellularUniverse1.ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellLink1.CellCellPlasmaBridge1.Center, CellCellLink1.CellCellPlasmaBridge1.Width / 2.5f, 6, false);
                        // DropLimb runs before DestroyBridge and is handed the bridge while it
                        // still exists.
                        CellularUniverse1.LimbGenerator1.DropLimb(Cell1, CellCellLink1.CellCellPlasmaBridge1);
                        CellularUniverse1.LinkGenerator1.DestroyBridge(CellCellLink1.CellCellPlasmaBridge1);

                    }

                    // The old behavior is ended before its replacement is created.
                    // CellularBehavior1 must not be null here, whereas KillCell checks it first.
                    Cell1.CellularBehavior1.Die();

                    // Unlike in the generators, this Brownian behavior is built with the cell's
                    // current position and full radius as extra arguments. The speeds of 1 to 2,
                    // SpeedLimit 4 and MovementChance 0.2 below are fixed and match types B, E and
                    // F.
                    BrownianCellBehavior1 =
                        (BrownianCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, Cell1, Cell1.Position, Cell1.Radius);

                    BrownianCellBehavior1.MinMovementSpeed = 1f;
                    BrownianCellBehavior1.MaxMovementSpeed = 2f;
                    BrownianCellBehavior1.SpeedLimit = 4f;
                    BrownianCellBehavior1.MovementChance = 0.2f;

                    LocalCellularCooperation1 =
                        (LocalTypeACooperation)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.TYPE_A_LOCAL_CELLULAR_COOPERATIONS, Cell1);

                    LocalCellularCooperation1.ThinkingChance = 0.3f;
                    // The cooperation starts in RETRACTING with ThinkingChance 0.3, the same pair
                    // that B, E and F use.
                    LocalCellularCooperation1.LocalTypeACooperationState = LocalTypeACooperationStates.RETRACTING;
                    break;


                // Type B replaces the behavior and creates the cooperation before clearing limbs
                // and bridges, and afterwards bridges the cell to one random neighbor.
                case LocalCellularCooperationTypes.TYPE_B_LOCAL_COOPERATION:

                    Cell1.CellType = CellTypes.TYPE_B_INFECTED_CELL;
                    Cell1.CellTexture = GetCellTexture(CellTypes.TYPE_B_INFECTED_CELL);
                    Cell1.Health = Cell.MaxHealth;
                    Cell1.Infected = true;
                    Cell1.LinearMovement1.MovementFriction = 0.94f;

                    Cell1.CellularBehavior1.Die();

                    BrownianCellBehavior1 =
                        (BrownianCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, Cell1, Cell1.Position, Cell1.Radius);

                    BrownianCellBehavior1.MinMovementSpeed = 1f;
                    BrownianCellBehavior1.MaxMovementSpeed = 2f;
                    BrownianCellBehavior1.SpeedLimit = 4f;
                    BrownianCellBehavior1.MovementChance = 0.2f;

                    LocalCellularCooperation2 =
                        (LocalTypeBCooperation)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.TYPE_B_LOCAL_CELLULAR_COOPERATIONS, Cell1);


                    // The neighborhood is gathered before the old bridges are torn down and is
                    // used afterwards to choose the neighbor for the new bridge.
                    LocalCellularCooperation2.GetLocalNeighborhood();

                    // cleansing
                    foreach (Limb Limb2 in Cell1.LocalLimbNeighborhood)
                    {
                        Limb1 = Limb2;

                        CellularUniverse1.ParticleGenerator1.GenerateStaticOrganicParticles(Limb1.Position, 15, 6, false);
                        CellularUniverse1.LimbGenerator1.KillLimb(Limb1);
                    }

                    foreach (CellCellLink CellCellLink2 in Cell1.CellCellLinkList)
                    {

                        CellCellLink1 = CellCellLink2;

                        CellularUniverse1.ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellLink1.CellCellPlasmaBridge1.Center, CellCellLink1.CellCellPlasmaBridge1.Width / 2.5f, 6, false);
                        CellularUniverse1.LimbGenerator1.DropLimb(Cell1, CellCellLink1.CellCellPlasmaBridge1);
                        CellularUniverse1.LinkGenerator1.DestroyBridge(CellCellLink1.CellCellPlasmaBridge1);
                    }

                    // The empty check matters because Next(0) returns 0 and ElementAt(0) on an
                    // empty sequence throws; with no neighbors, the cell is left unbridged.
                    if (LocalCellularCooperation2.LocalNeighborhood.Count == 0) { }
                    else
                    {
                        // Next(Count) gives an index from 0 to Count - 1; with 4 neighbors, a roll
                        // of 3 picks the last one.
                        i = CellularUniverse1.Randomness.Next(LocalCellularCooperation2.LocalNeighborhood.Count);
                        // The new elastic bridge is made only after the old links have been
                        // destroyed above.
                        CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(Cell1, LocalCellularCooperation2.LocalNeighborhood.ElementAt(i), CellCellPlasmaBridgeTypes.TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION);
                    }
                    LocalCellularCooperation2.ThinkingChance = 0.3f;
                    LocalCellularCooperation2.LocalTypeBCooperationState = LocalTypeBCooperationStates.RETRACTING;
                    break;


                // Type C keeps the cell's existing movement friction and sets no ThinkingChance or
                // starting state on its cooperation. Instead, it links the cell into a chain
                // through IsHead flags.
                case LocalCellularCooperationTypes.TYPE_C_LOCAL_COOPERATION:

                    Cell1.CellType = CellTypes.TYPE_C_INFECTED_CELL;
                    Cell1.CellTexture = GetCellTexture(CellTypes.TYPE_C_INFECTED_CELL);
                    Cell1.Health = Cell.MaxHealth;
                    Cell1.Infected = true;

                    Cell1.CellularBehavior1.Die();

                    BrownianCellBehavior1 =
                        (BrownianCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, Cell1, Cell1.Position, Cell1.Radius);

                    // Type C cells move faster than the other infected types: speeds 2 to 5,
                    // SpeedLimit 10 and MovementChance 0.3.
                    BrownianCellBehavior1.MinMovementSpeed = 2f;
                    BrownianCellBehavior1.MaxMovementSpeed = 5f;
                    BrownianCellBehavior1.SpeedLimit = 10;
                    BrownianCellBehavior1.MovementChance = 0.3f;

                    LocalCellularCooperation3 =
                        (LocalTypeCCooperation)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.TYPE_C_LOCAL_CELLULAR_COOPERATIONS, Cell1);

                    // Neighbors are gathered before the cleansing loops, and the chain step below
                    // reads this list.
                    LocalCellularCooperation3.GetLocalNeighborhood();


                    // cleansing
                    foreach (Limb Limb2 in Cell1.LocalLimbNeighborhood)
                    {
                        Limb1 = Limb2;

                        CellularUniverse1.ParticleGenerator1.GenerateStaticOrganicParticles(Limb1.Position, 15, 6, false);
                        CellularUniverse1.LimbGenerator1.KillLimb(Limb1);
                    }

                    foreach (CellCellLink CellCellLink2 in Cell1.CellCellLinkList)
                    {

                        CellCellLink1 = CellCellLink2;

                        CellularUniverse1.ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellLink1.CellCellPlasmaBridge1.Center, CellCellLink1.CellCellPlasmaBridge1.Width / 2.5f, 6, false);
                        CellularUniverse1.LimbGenerator1.DropLimb(Cell1, CellCellLink1.CellCellPlasmaBridge1);
                        CellularUniverse1.LinkGenerator1.DestroyBridge(CellCellLink1.CellCellPlasmaBridge1);
                    }

                    // The new cell is marked as a head before the neighbor search and remains one
                    // whatever the search finds.
                    LocalCellularCooperation3.IsHead = true;

                    if (LocalCellularCooperation3.LocalNeighborhood.Count == 0)
                    {
                        LocalCellularCooperation3.IsHead = true;

                    }
                    else
                    {
                        // Scans neighbors for the first head. For example, with neighbors X (not a
                        // head) and Y (a head), Cell1 bridges to Y, Y stops being a head, and
                        // Cell1 becomes the new head at the front of the chain. The break means at
                        // most one bridge is made.
                        foreach (Cell Cell2 in LocalCellularCooperation3.LocalNeighborhood)
                        {
                            // Each neighbor scanned before the first head is cast to
                            // LocalTypeCCooperation, so those cells must carry a type C
                            // cooperation or the cast fails.
                            if (((LocalTypeCCooperation)Cell2.LocalCellularCooperation1).IsHead)
                            {

                                // The hard-distance bridge joins the new head to the old one.
                                CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(Cell1, Cell2, CellCellPlasmaBridgeTypes.TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE);

                                ((LocalTypeCCooperation)Cell2.LocalCellularCooperation1).IsHead = false;

                                LocalCellularCooperation3.IsHead = true;
                                break;
                            }
                        }
                    }
                    break;


                // Type E follows type B's order: behavior and cooperation first, then cleansing,
                // then a bridge to one random neighbor, here a hard-distance bridge rather than an
                // elastic one.
                case LocalCellularCooperationTypes.TYPE_E_LOCAL_COOPERATION:

                    Cell1.CellType = CellTypes.TYPE_E_INFECTED_CELL;
                    Cell1.CellTexture = GetCellTexture(CellTypes.TYPE_E_INFECTED_CELL);
                    Cell1.Health = Cell.MaxHealth;
                    Cell1.Infected = true;
                    Cell1.LinearMovement1.MovementFriction = 0.94f;

                    Cell1.CellularBehavior1.Die();

                    BrownianCellBehavior1 =
                        (BrownianCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, Cell1, Cell1.Position, Cell1.Radius);

                    BrownianCellBehavior1.MinMovementSpeed = 1f;
                    BrownianCellBehavior1.MaxMovementSpeed = 2f;
                    BrownianCellBehavior1.SpeedLimit = 4f;
                    BrownianCellBehavior1.MovementChance = 0.2f;

                    LocalCellularCooperation4 =
                        (LocalTypeECooperation)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.TYPE_E_LOCAL_CELLULAR_COOPERATIONS, Cell1);

                    LocalCellularCooperation4.GetLocalNeighborhood();

                    // cleansing
                    foreach (Limb Limb2 in Cell1.LocalLimbNeighborhood)
                    {
                        Limb1 = Limb2;

                        CellularUniverse1.ParticleGenerator1.GenerateStaticOrganicParticles(Limb1.Position, 15, 6, false);
                        CellularUniverse1.LimbGenerator1.KillLimb(Limb1);
                    }

                    foreach (CellCellLink CellCellLink2 in Cell1.CellCellLinkList)
                    {

                        CellCellLink1 = CellCellLink2;

                        CellularUniverse1.ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellLink1.CellCellPlasmaBridge1.Center, CellCellLink1.CellCellPlasmaBridge1.Width / 2.5f, 6, false);
                        CellularUniverse1.LimbGenerator1.DropLimb(Cell1, CellCellLink1.CellCellPlasmaBridge1);
                        CellularUniverse1.LinkGenerator1.DestroyBridge(CellCellLink1.CellCellPlasmaBridge1);
                    }

                    // Uses the same guard as type B: with no neighbors, Next and ElementAt are
                    // skipped and no bridge is made.
                    if (LocalCellularCooperation4.LocalNeighborhood.Count == 0) { }
                    else
                    {
                        i = CellularUniverse1.Randomness.Next(LocalCellularCooperation4.LocalNeighborhood.Count);
                        CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(Cell1, LocalCellularCooperation4.LocalNeighborhood.ElementAt(i), CellCellPlasmaBridgeTypes.TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE);
                    }
                    LocalCellularCooperation4.ThinkingChance = 0.3f;
                    LocalCellularCooperation4.LocalTypeECooperationState = LocalTypeECooperationStates.RETRACTING;
                    break;


                // Type F follows type A's order: cleansing first, then the behavior swap and
                // cooperation, with no neighbor lookup and no new bridge.
                case LocalCellularCooperationTypes.TYPE_F_LOCAL_COOPERATION:

                    Cell1.CellType = CellTypes.TYPE_F_INFECTED_CELL;
                    Cell1.CellTexture = GetCellTexture(CellTypes.TYPE_F_INFECTED_CELL);
                    Cell1.Health = Cell.MaxHealth;
                    Cell1.Infected = true;
                    Cell1.LinearMovement1.MovementFriction = 0.94f;

                    // cleansing
                    foreach (Limb Limb2 in Cell1.LocalLimbNeighborhood)
                    {
                        Limb1 = Limb2;

                        CellularUniverse1.ParticleGenerator1.GenerateStaticOrganicParticles(Limb1.Position, 15, 6, false);
                        CellularUniverse1.LimbGenerator1.KillLimb(Limb1);
                    }

                    foreach (CellCellLink CellCellLink2 in Cell1.CellCellLinkList)
                    {

                        CellCellLink1 = CellCellLink2;

                        CellularUniverse1.ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellLink1.CellCellPlasmaBridge1.Center, CellCellLink1.CellCellPlasmaBridge1.Width / 2.5f, 6, false);
                        CellularUniverse1.LimbGenerator1.DropLimb(Cell1, CellCellLink1.CellCellPlasmaBridge1);
                        CellularUniverse1.LinkGenerator1.DestroyBridge(CellCellLink1.CellCellPlasmaBridge1);
                    }

                    Cell1.CellularBehavior1.Die();

                    BrownianCellBehavior1 =
                        (BrownianCellBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, Cell1, Cell1.Position, Cell1.Radius);

                    BrownianCellBehavior1.MinMovementSpeed = 1f;
                    BrownianCellBehavior1.MaxMovementSpeed = 2f;
                    BrownianCellBehavior1.SpeedLimit = 4f;
                    BrownianCellBehavior1.MovementChance = 0.2f;

                    LocalCellularCooperation5 =
                        (LocalTypeFCooperation)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.TYPE_F_LOCAL_CELLULAR_COOPERATIONS, Cell1);

                    LocalCellularCooperation5.ThinkingChance = 0.3f;
                    LocalCellularCooperation5.LocalTypeFCooperationState = LocalTypeFCooperationStates.RETRACTING;
                    break;
            }
        }




        /// <summary>
        /// Removes a cell from play. It adjusts the level totals by kind and ends each of the
        /// cell's five process references that is set. It then marks the cell dead, clears its
        /// limbs and bridges with particle bursts, and finally calls the cell's own Die. Healthy
        /// cells pass both counter branches and leave the totals unchanged.
        /// </summary>
        public void KillCell(Cell Cell1)
        {
            // Bomb types are checked first, so a bomb, which is created with Infected true, lowers
            // TotalViralBombs only and never TotalInfectedCells.
            if (Cell1.CellType == CellTypes.TYPE_A_BOMB_INFECTED_CELL ||
                Cell1.CellType == CellTypes.TYPE_B_BOMB_INFECTED_CELL ||
                Cell1.CellType == CellTypes.TYPE_C_BOMB_INFECTED_CELL ||
                Cell1.CellType == CellTypes.TYPE_E_BOMB_INFECTED_CELL ||
                Cell1.CellType == CellTypes.TYPE_F_BOMB_INFECTED_CELL)
            {
                CellularUniverse1.LevelGenerator1.TotalViralBombs--;

            }
            else if (Cell1.Infected)
            {
                CellularUniverse1.LevelGenerator1.TotalInfectedCells--;
            }

            // Each process reference is checked for null, so a cell missing any of them can still
            // be killed.
            if (Cell1.CellularBehavior1 != null)
            {
                Cell1.CellularBehavior1.Die();
            }
            if (Cell1.AccelerationDynamic1 != null)
            {
                Cell1.AccelerationDynamic1.Die();
            }
            if (Cell1.LinearMovement1 != null)
            {
                Cell1.LinearMovement1.Die();
            }
            if (Cell1.LocalCellularCooperation1 != null)
            {
                Cell1.LocalCellularCooperation1.Die();
            }
            if (Cell1.CellularCooperatingSystem1 != null)
            {
                Cell1.CellularCooperatingSystem1.Die();
            }

            // Alive is cleared before the limbs, bridges and particles are handled, and before
            // Cell1.Die at the end.
            Cell1.Alive = false;


            foreach (Limb Limb1 in Cell1.LocalLimbNeighborhood)
            {
                // Particles here take the cell's Infected flag as their last argument, while
                // InfectCell passes false.
                CellularUniverse1.ParticleGenerator1.GenerateStaticOrganicParticles(Limb1.Position, 15, 6, Cell1.Infected);
                CellularUniverse1.LimbGenerator1.KillLimb(Limb1);
            }

            // Unlike InfectCell, no particles are made at the bridges; each bridge's limb is
            // dropped before the bridge is destroyed.
            foreach (CellCellLink CellCellLink1 in Cell1.CellCellLinkList)
            {
                CellularUniverse1.LimbGenerator1.DropLimb(Cell1, CellCellLink1.CellCellPlasmaBridge1);
                CellularUniverse1.LinkGenerator1.DestroyBridge(CellCellLink1.CellCellPlasmaBridge1);
            }

            // Makes two particle bursts at the cell itself, one static and one rotating, both
            // sized at half the radius; a cell of radius 50 gives 25.
            CellularUniverse1.ParticleGenerator1.GenerateStaticOrganicParticles(Cell1.Position, Cell1.Radius / 2, 6, Cell1.Infected);
            CellularUniverse1.ParticleGenerator1.GenerateRotatingOrganicParticles(Cell1.Position, Cell1.Radius / 2, 6, Cell1.Infected);

            // The cell's own Die comes last, after its processes, limbs and bridges have been
            // handled.
            Cell1.Die();
        }

    }
}
