/*
 * Builds and tears down the limbs that cells use to reach and grab, and picks the texture drawn
 * for the plasma bridges between them. Every new limb is made in the same order. The limb entity
 * is created at a position, then a limb behavior process gets its state and direction, then a
 * cell-limb bridge is created from the owning cell's center to the limb, and finally a cell-limb
 * link process binds cell, limb and bridge. The Position field holds the spawn point for these
 * steps. GetTextures must run before any bridge is made, or the texture lookups return null.
 * KillLimb undoes the work by ending the attached processes and the bridge before the limb itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using HiveMind1;
using Microsoft.Xna.Framework.Graphics;


namespace Infection
{
    class LimbGenerator
    {
        /// <summary>
        /// Bridge textures are copied from the universe by GetTextures and stay null until that
        /// call. The two GetBridgeTexture overloads hand them out by number.
        /// </summary>
        public Texture2D CellLimbPlasmaBridgeTexture1;
        public Texture2D CellLimbPlasmaBridgeTexture2; 
        public Texture2D CellLimbPlasmaBridgeTexture3; 
        public Texture2D CellLimbPlasmaBridgeTexture4;
        public Texture2D CellLimbPlasmaBridgeTexture5;
        public Texture2D CellLimbPlasmaBridgeTexture6;
        public Texture2D CellLimbPlasmaBridgeTexture7;
        public Texture2D CellLimbPlasmaBridgeTexture8;
        public Texture2D CellLimbPlasmaBridgeTexture9;

        /// <summary>
        /// Universe that supplies the random generator, the entity and process spaces that create
        /// every limb, bridge and link, and the bridge textures.
        /// </summary>
        public CellularUniverse CellularUniverse1;

        /// <summary>
        /// Spawn point for the next limb created by GrowLimb, RetractLimb, DropLimb and the
        /// one-argument RetractLimbs; each of them overwrites it.
        /// </summary>
        Vector2 Position;

        public LimbGenerator(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;
        }

        /// <summary>
        /// Copies the nine texture references once. If the universe's textures are replaced later,
        /// this must be called again for new bridges to use them.
        /// </summary>
        public void GetTextures()
        {
            CellLimbPlasmaBridgeTexture1 = CellularUniverse1.CellLimbPlasmaBridgeTexture1;
            CellLimbPlasmaBridgeTexture2 = CellularUniverse1.CellLimbPlasmaBridgeTexture2;
            CellLimbPlasmaBridgeTexture3 = CellularUniverse1.CellLimbPlasmaBridgeTexture3;
            CellLimbPlasmaBridgeTexture4 = CellularUniverse1.CellLimbPlasmaBridgeTexture4;
            CellLimbPlasmaBridgeTexture5 = CellularUniverse1.CellLimbPlasmaBridgeTexture5;
            CellLimbPlasmaBridgeTexture6 = CellularUniverse1.CellLimbPlasmaBridgeTexture6;
            CellLimbPlasmaBridgeTexture7 = CellularUniverse1.CellLimbPlasmaBridgeTexture7;
            CellLimbPlasmaBridgeTexture8 = CellularUniverse1.CellLimbPlasmaBridgeTexture8;
            CellLimbPlasmaBridgeTexture9 = CellularUniverse1.CellLimbPlasmaBridgeTexture9;
        }

        /// <summary>
        /// Maps a cell's type to its limb bridge texture. Most healthy types share texture 2,
        /// movers and soft structural cells use 4, traveling cells use 1, and the player's T-cell
        /// uses 3. Infected types A, B, C, E and F use textures 5 to 9 in that order. Any type
        /// without a case, including the bomb types, returns null.
        /// </summary>
        public Texture2D GetBridgeTexture(Cell Cell1)
        {
            Texture2D Texture2D1 = null;

            switch (Cell1.CellType)
            {
                case CellTypes.USER_CONTROLLED_TCELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture3;
                    break;
                case CellTypes.ACCUMULATOR_HEALTHY_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture2;
                    break;
                case CellTypes.MOVER_HEALTHY_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture4;
                    break;
                case CellTypes.CLUSTER_HEALTHY_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture2;
                    break;
                case CellTypes.BROWNIAN_HEALTHY_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture2;
                    break;
                case CellTypes.CHASING_HEALTHY_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture2;
                    break;
                case CellTypes.CONFINED_HEALTHY_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture2;
                    break;
                case CellTypes.TRAVELING_HEALTHY_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture1;
                    break;
                case CellTypes.SOFT_MOVING_STRUCTURAL_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture4;
                    break;
                case CellTypes.SOFT_STRUCTURAL_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture4;
                    break;
                case CellTypes.TYPE_A_INFECTED_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture5;
                    break;
                case CellTypes.TYPE_B_INFECTED_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture6;
                    break;
                case CellTypes.TYPE_C_INFECTED_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture7;
                    break;
                case CellTypes.TYPE_E_INFECTED_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture8;
                    break;
                case CellTypes.TYPE_F_INFECTED_CELL:
                    Texture2D1 = CellLimbPlasmaBridgeTexture9;
                    break;
            }

            return Texture2D1;
        }

        /// <summary>
        /// Maps a cell-cell bridge type to a texture, using the same numbering as the cell
        /// overload, so infected bridges of types A to F match their cells' limb bridges. Healthy
        /// absorption uses 4, bidirectional elastic uses 2, and hard distance and unidirectional
        /// elastic use 1. Unlisted types return null.
        /// </summary>
        public Texture2D GetBridgeTexture(CellCellPlasmaBridge CellCellPlasmaBridge1)
        {
            Texture2D Texture2D1 = null;

            switch (CellCellPlasmaBridge1.CellCellPlasmaBridgeType)
            {
                case CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture4;
                    break;
                case CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture2;
                    break;
                case CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE:
                    Texture2D1 = CellLimbPlasmaBridgeTexture1;
                    break;
                case CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture1;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_A_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture5;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_A_ELASTIC_INFECTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture5;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture6;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_B_ELASTIC_INFECTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture6;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    Texture2D1 = CellLimbPlasmaBridgeTexture7;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_C_ELASTIC_INFECTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture7;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    Texture2D1 = CellLimbPlasmaBridgeTexture8;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_E_ELASTIC_INFECTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture8;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_F_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture9;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_F_ELASTIC_INFECTION:
                    Texture2D1 = CellLimbPlasmaBridgeTexture9;
                    break;
            }

            return Texture2D1;
        }


        /// <summary>
        /// Spawns one new limb for the cell at a random point near it, connects it with a bridge
        /// and a link, then sets its speed and reach from the cell's type.
        /// </summary>
        public void GrowLimb(Cell Cell1)
        {
            //Random Location Inside Cell
            Position.X = Cell1.Position.X + (-Cell1.Radius + 2f * Cell1.Radius*((float)CellularUniverse1.Randomness.NextDouble()));
            // Each axis is offset uniformly within [-Radius, Radius), so the point falls in the
            // cell's bounding square and can lie outside the circle itself. With radius 10 and
            // NextDouble 0.25, the offset is -10 + 20 * 0.25 = -5.
            Position.Y = Cell1.Position.Y + (-Cell1.Radius + 2f * Cell1.Radius * ((float)CellularUniverse1.Randomness.NextDouble()));

            //Create Limb
            Limb Limb1;
            // The limb's position becomes the far end of the bridge created below.
            Limb1 = (Limb)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.LIMBS, Position);

            //Add Behavior
            LimbBehavior LimbBehavior1;
            LimbBehavior1 = (LimbBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, Limb1);
            // A freshly grown limb always starts out searching, whatever the cell type.
            LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
            LimbBehavior1.ChangeDirection();

            //Create Bridge
            CellLimbPlasmaBridge CellLimbPlasmaBridge1;
            // The bridge runs from the cell's center to the limb, is sized by the cell's radius,
            // and takes its texture from the cell's type. A null texture is passed on unchanged.
            CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, Cell1.Radius, Cell1.Position, Limb1.Position, GetBridgeTexture(Cell1));

            //AddLink
            CellLimbLink CellLimbLink1;
            // Created last, once the cell, limb and bridge it binds all exist.
            CellLimbLink1 = (CellLimbLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, Cell1, Limb1, CellLimbPlasmaBridge1);

            //Set Limb State Per Cell
            switch (Cell1.CellType)
            {
                // Player T-cells and movers get speed 4. Infected types get speed 2, search at 2
                // or 3 radii and reach 5 or 6 radii, so a type B cell of radius 10 searches at 20
                // and reaches 60. Types without a case here, including the bomb types, keep
                // whatever values the limb was created with.
                case CellTypes.USER_CONTROLLED_TCELL:
                    Limb1.MovementSpeed = 4;
                    Limb1.SearchingReach = 2 * Cell1.Radius;
                    Limb1.ReachingReach = 5 * Cell1.Radius;
                    break;
                case CellTypes.MOVER_HEALTHY_CELL:
                    Limb1.MovementSpeed = 4;
                    Limb1.SearchingReach = 2 * Cell1.Radius;
                    Limb1.ReachingReach = 5 * Cell1.Radius;
                    break;
                case CellTypes.TYPE_A_INFECTED_CELL:
                    Limb1.MovementSpeed = 2;
                    Limb1.SearchingReach = 2 * Cell1.Radius;
                    Limb1.ReachingReach = 5 * Cell1.Radius;
                    break;
                case CellTypes.TYPE_B_INFECTED_CELL:
                    Limb1.MovementSpeed = 2;
                    Limb1.SearchingReach = 2 * Cell1.Radius;
                    Limb1.ReachingReach = 6 * Cell1.Radius;
                    break;
                case CellTypes.TYPE_C_INFECTED_CELL:
                    Limb1.MovementSpeed = 2;
                    Limb1.SearchingReach = 2 * Cell1.Radius;
                    Limb1.ReachingReach = 5 * Cell1.Radius;
                    break;
                case CellTypes.TYPE_E_INFECTED_CELL:
                    Limb1.MovementSpeed = 2;
                    Limb1.SearchingReach = 3 * Cell1.Radius;
                    Limb1.ReachingReach = 6 * Cell1.Radius;
                    break;
                case CellTypes.TYPE_F_INFECTED_CELL:
                    Limb1.MovementSpeed = 2;
                    Limb1.SearchingReach = 3 * Cell1.Radius;
                    Limb1.ReachingReach = 6 * Cell1.Radius;
                    break;     
                case CellTypes.TYPE_B_BOMB_INFECTED_CELL:
                    break;
                case CellTypes.TYPE_C_BOMB_INFECTED_CELL:
                    break;
                case CellTypes.TYPE_E_BOMB_INFECTED_CELL:
                    break;
                case CellTypes.TYPE_F_BOMB_INFECTED_CELL:
                    break;
            }
        }

        /// <summary>
        /// Replaces a living cell-cell bridge with one limb owned by Cell1. The limb is spawned at
        /// the center of the other cell on that bridge, so it starts where the bridge ended. A dead
        /// bridge does nothing.
        /// </summary>
        public void RetractLimb(Cell Cell1, CellCellPlasmaBridge CellCellPlasmaBridge1)
        {
            //Caso Para Primeiro Link
            if(CellCellPlasmaBridge1.Alive==false)
            {}
            else
            {
                //Cria Limb Na Cell que Controla o Bridge
                Limb Limb1;
                Cell Cell2;

                // A bridge can hold Cell1 at either end, so the partner is whichever end is not
                // Cell1.
                if (CellCellPlasmaBridge1.Cell1 == Cell1)
                {
                    Cell2 = CellCellPlasmaBridge1.Cell2;
                }
                else
                {
                    Cell2 = CellCellPlasmaBridge1.Cell1;
                }

                Position.X = Cell2.Position.X;
                Position.Y = Cell2.Position.Y;

                //Create Limb
                Limb1 = (Limb)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.LIMBS, Position);


                // Reach scales with the owner's radius: radius 8 gives a search reach of 16 and a
                // reaching reach of 40.
                Limb1.SearchingReach = 2 * Cell1.Radius;
                Limb1.ReachingReach = 5 * Cell1.Radius;

                //Add Behavior
                LimbBehavior LimbBehavior1;
                LimbBehavior1 = (LimbBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, Limb1);

                // Player T-cells and movers send the limb out searching at speed 4. Every other
                // type makes it retract at speed 2 with its destination cell cleared.
                if (Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL || Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL)
                {
                    LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                    Limb1.MovementSpeed = 4;
                }
                else
                {
                    LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                    Limb1.MovementSpeed = 2;
                    LimbBehavior1.DestinationCell = null;
                }

                LimbBehavior1.ChangeDirection();


                //Create Bridge
                CellLimbPlasmaBridge CellLimbPlasmaBridge1;
                // The bridge runs from Cell1's center out to the new limb and takes its texture
                // from Cell1's type.
                CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, Cell1.Radius, Cell1.Position, Limb1.Position, GetBridgeTexture(Cell1));

                //AddLink
                CellLimbLink CellLimbLink1;
                CellLimbLink1 = (CellLimbLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, Cell1, Limb1, CellLimbPlasmaBridge1);
            }
        }
        
        /// <summary>
        /// Counterpart of RetractLimb for the other end of the bridge. The new limb belongs to the
        /// partner cell (Cell2) but is placed at Cell1's center, so it appears at the far end and
        /// travels from there. Nothing happens if the bridge or the partner is dead.
        /// </summary>
        public void DropLimb(Cell Cell1, CellCellPlasmaBridge CellCellPlasmaBridge1)
        {
            //Caso para segundo link
            if (CellCellPlasmaBridge1.Alive == false)
            { }
            else
            {
                Limb Limb1;
                Cell Cell2;

                if (CellCellPlasmaBridge1.Cell1 == Cell1)
                {
                    Cell2 = CellCellPlasmaBridge1.Cell2;
                }
                else
                {
                    Cell2 = CellCellPlasmaBridge1.Cell1;
                }

                // Unlike RetractLimb, the partner is checked for being alive here, because it
                // becomes the limb's owner.
                if (Cell2.Alive == false)
                { return; }


                //Random Location Inside Cell
                Position.X = Cell1.Position.X + (-Cell1.Radius + 2f * Cell1.Radius * ((float)CellularUniverse1.Randomness.NextDouble()));
                Position.Y = Cell1.Position.Y + (-Cell1.Radius + 2f * Cell1.Radius * ((float)CellularUniverse1.Randomness.NextDouble()));

                // The spawn point ends up at Cell1's center, which is the far end of the bridge as
                // seen from Cell2.
                Position.X = Cell1.Position.X;
                Position.Y = Cell1.Position.Y;

                //Create Limb
                Limb1 = (Limb)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.LIMBS, Position);

                // Reach, speed, state and texture all come from Cell2, the owner, not from Cell1.
                Limb1.SearchingReach = 2 * Cell2.Radius;
                Limb1.ReachingReach = 5 * Cell2.Radius;

                //Add Behavior
                LimbBehavior LimbBehavior1;
                LimbBehavior1 = (LimbBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, Limb1);

                if (Cell2.CellType == CellTypes.USER_CONTROLLED_TCELL || Cell2.CellType == CellTypes.MOVER_HEALTHY_CELL)
                {
                    LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                    Limb1.MovementSpeed = 4;
                }
                else
                {
                    LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                    Limb1.MovementSpeed = 2;
                    LimbBehavior1.DestinationCell = null;
                }

                LimbBehavior1.ChangeDirection();



                //Create Bridge
                CellLimbPlasmaBridge CellLimbPlasmaBridge1;
                // The bridge runs from Cell2's center to the limb at Cell1, so at first it spans
                // the whole distance between the two cells.
                CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, Cell2.Radius, Cell2.Position, Limb1.Position, GetBridgeTexture(Cell2));

                //AddLink
                CellLimbLink CellLimbLink1;
                CellLimbLink1 = (CellLimbLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, Cell2, Limb1, CellLimbPlasmaBridge1);

            }
        }

        /// <summary>
        /// Splits a living cell-cell bridge into two limbs, one for each living end cell, both
        /// spawned at the bridge's center. Each limb gets a bridge and a link back to its own cell.
        /// An end cell that is dead gets no limb, and a dead bridge produces nothing.
        /// </summary>
        public void RetractLimbs(CellCellPlasmaBridge CellCellPlasmaBridge1)
        {
            if (CellCellPlasmaBridge1.Alive == false)
            { }
            else
            {
                // Both limbs share this start point, which is copied in before either limb is
                // created.
                Position.X = CellCellPlasmaBridge1.Center.X;
                Position.Y = CellCellPlasmaBridge1.Center.Y;
                Limb Limb1;
                CellLimbPlasmaBridge CellLimbPlasmaBridge1;
                LimbBehavior LimbBehavior1;
                CellLimbLink CellLimbLink1;

                if (CellCellPlasmaBridge1.Cell1.Alive == true)
                {
                    //Create Limb
                    Limb1 = (Limb)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.LIMBS, Position);

                    Limb1.SearchingReach = 2 * CellCellPlasmaBridge1.Cell1.Radius;
                    Limb1.ReachingReach = 5 * CellCellPlasmaBridge1.Cell1.Radius;

                    //Add Behavior
                    LimbBehavior1 = (LimbBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, Limb1);

                    // Same per-type choice as RetractLimb: searching at speed 4 for player T-cells
                    // and movers, otherwise retracting at speed 2 with no destination.
                    if (CellCellPlasmaBridge1.Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL || CellCellPlasmaBridge1.Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL)
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                        Limb1.MovementSpeed = 4;
                    }
                    else
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                        Limb1.MovementSpeed = 2;
                        LimbBehavior1.DestinationCell = null;
                    }

                    LimbBehavior1.ChangeDirection();

                    //Create Bridge
                    CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, CellCellPlasmaBridge1.Cell1.Radius, CellCellPlasmaBridge1.Cell1.Position, Limb1.Position, GetBridgeTexture(CellCellPlasmaBridge1));

                    //AddLink
                    CellLimbLink1 = (CellLimbLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, CellCellPlasmaBridge1.Cell1, Limb1, CellLimbPlasmaBridge1);
                }

                // The second end reuses the same locals. Both new bridges take their texture from
                // the cell-cell bridge's type rather than from each cell's type, so both halves
                // keep the look of the bridge they replace.
                if (CellCellPlasmaBridge1.Cell2.Alive == true)
                {
                    //Create Limb
                    Limb1 = (Limb)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.LIMBS, Position);

                    Limb1.SearchingReach = 2 * CellCellPlasmaBridge1.Cell2.Radius;
                    Limb1.ReachingReach = 5 * CellCellPlasmaBridge1.Cell2.Radius;

                    //Add Behavior
                    LimbBehavior1 = (LimbBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, Limb1);

                    if (CellCellPlasmaBridge1.Cell2.CellType == CellTypes.USER_CONTROLLED_TCELL || CellCellPlasmaBridge1.Cell2.CellType == CellTypes.MOVER_HEALTHY_CELL)
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                        Limb1.MovementSpeed = 4;
                    }
                    else
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                        Limb1.MovementSpeed = 2;
                        LimbBehavior1.DestinationCell = null;
                    }

                    LimbBehavior1.ChangeDirection();


                    //Create Bridge
                    CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, CellCellPlasmaBridge1.Cell2.Radius, CellCellPlasmaBridge1.Cell2.Position, Limb1.Position, GetBridgeTexture(CellCellPlasmaBridge1));

                    //AddLink
                    CellLimbLink1 = (CellLimbLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, CellCellPlasmaBridge1.Cell2, Limb1, CellLimbPlasmaBridge1);

                }
            }
        }

        /// <summary>
        /// Same as the one-argument RetractLimbs, but both limbs start at the given Position. That
        /// parameter hides the field of the same name, so the field is neither read nor changed
        /// here.
        /// </summary>
        public void RetractLimbs(CellCellPlasmaBridge CellCellPlasmaBridge1, Vector2 Position)
        {
            if (CellCellPlasmaBridge1.Alive == false)
            { }
            else
            {
                Limb Limb1;
                CellLimbPlasmaBridge CellLimbPlasmaBridge1;
                LimbBehavior LimbBehavior1;
                CellLimbLink CellLimbLink1;

                if (CellCellPlasmaBridge1.Cell1.Alive == true)
                {
                    //Create Limb
                    Limb1 = (Limb)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.LIMBS, Position);

                    Limb1.SearchingReach = 2 * CellCellPlasmaBridge1.Cell1.Radius;
                    Limb1.ReachingReach = 5 * CellCellPlasmaBridge1.Cell1.Radius;

                    //Add Behavior
                    LimbBehavior1 = (LimbBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, Limb1);

                    // Each living end gets its own reach and speed, scaled from its own radius and
                    // chosen by its own type.
                    if (CellCellPlasmaBridge1.Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL || CellCellPlasmaBridge1.Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL)
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                        Limb1.MovementSpeed = 4;
                    }
                    else
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                        Limb1.MovementSpeed = 2;
                        LimbBehavior1.DestinationCell = null;
                    }

                    LimbBehavior1.ChangeDirection();

                    //Create Bridge
                    CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, CellCellPlasmaBridge1.Cell1.Radius, CellCellPlasmaBridge1.Cell1.Position, Limb1.Position, GetBridgeTexture(CellCellPlasmaBridge1));

                    //AddLink
                    CellLimbLink1 = (CellLimbLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, CellCellPlasmaBridge1.Cell1, Limb1, CellLimbPlasmaBridge1);
                }

                // The second end mirrors the first and is created only if that cell is still
                // alive.
                if (CellCellPlasmaBridge1.Cell2.Alive == true)
                {
                    //Create Limb
                    Limb1 = (Limb)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.LIMBS, Position);

                    Limb1.SearchingReach = 2 * CellCellPlasmaBridge1.Cell2.Radius;
                    Limb1.ReachingReach = 5 * CellCellPlasmaBridge1.Cell2.Radius;

                    //Add Behavior
                    LimbBehavior1 = (LimbBehavior)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, Limb1);

                    if (CellCellPlasmaBridge1.Cell2.CellType == CellTypes.USER_CONTROLLED_TCELL || CellCellPlasmaBridge1.Cell2.CellType == CellTypes.MOVER_HEALTHY_CELL)
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                        Limb1.MovementSpeed = 4;
                    }
                    else
                    {
                        LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                        Limb1.MovementSpeed = 2;
                        LimbBehavior1.DestinationCell = null;
                    }

                    LimbBehavior1.ChangeDirection();


                    //Create Bridge
                    CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, CellCellPlasmaBridge1.Cell2.Radius, CellCellPlasmaBridge1.Cell2.Position, Limb1.Position, GetBridgeTexture(CellCellPlasmaBridge1));

                    //AddLink
                    CellLimbLink1 = (CellLimbLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, CellCellPlasmaBridge1.Cell2, Limb1, CellLimbPlasmaBridge1);

                }
            }
        }

        /// <summary>
        /// Assumes the input manager slot holds the InputManager that owns the player's T-cell; the cast throws
        /// if it is not. Quantity 0 or less grows nothing.
        /// </summary>
        public void GenerateTCellLimbs(int Quantity)
        {
            Cell Cell1 = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell;

            // The loop counts from 1 to Quantity inclusive, so Quantity 3 calls GrowLimb three
            // times on the same T-cell, each at its own random point.
            for (int i = 1; i <= Quantity; i++)
            {
                GrowLimb(Cell1);
            }
        }

        /// <summary>
        /// Ends every process attached to the limb, then its bridge, then the limb itself. Each
        /// reference is checked for null first, so a limb that never received one of them is still
        /// killed.
        /// </summary>
        public void KillLimb(Limb Limb1)
        {
            if (Limb1.LimbBehavior1 != null)
            {
                Limb1.LimbBehavior1.Die();
            }
            if (Limb1.AccelerationDynamic1 != null)
            {
                Limb1.AccelerationDynamic1.Die();
            }
            if (Limb1.LinearMovement1 != null)
            {
                Limb1.LinearMovement1.Die();
            }
            if (Limb1.CellLimbLink1 != null)
            {
                Limb1.CellLimbLink1.Die();
            }
            if (Limb1.CellLimbPlasmaBridge1 != null)
            {
                Limb1.CellLimbPlasmaBridge1.Die();
                // Alive is also set false directly, so the flag is false when this method returns.
                Limb1.CellLimbPlasmaBridge1.Alive = false;
            }

            Limb1.Die();
        }
    }
}
