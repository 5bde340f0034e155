/*
 * Builds a level's scene inside the CellularUniverse handed to the constructor, using the
 * universe's CellGenerator1, LinkGenerator1 and CurrentEntitySpace. GetTextures copies the
 * universe's fifteen background textures into local fields, and GenerateBackground then turns
 * three of them into background entities for the chosen level. Generate2DView writes the
 * universe's game-space size and the matching camera range. GenerateStructure picks a fixed set of
 * points per level and passes them to the chain builders, which create hard structural cells and
 * link each one to the one before it with structural bridges. GenerateTentacle builds a vertical
 * column of soft cells.
 */
using System.Collections.Generic;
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
    /// Holds one universe reference and writes into it. It keeps no record of what it has already
    /// generated, so nothing here stops a second call for the same level from issuing the same
    /// create calls again.
    /// </summary>
    class BackgroundGenerator
    {
        /// <summary>
        /// Fifteen texture references that GetTextures fills from the universe. They are null until
        /// that method runs, and GenerateBackground reads them, so GetTextures must come first or
        /// null textures are passed on.
        /// </summary>
        public Texture2D BackgroundTexture1;
        public Texture2D BackgroundTexture2;
        public Texture2D BackgroundTexture3;
        public Texture2D BackgroundTexture4;
        public Texture2D BackgroundTexture5;
        public Texture2D BackgroundTexture6;
        public Texture2D BackgroundTexture7;
        public Texture2D BackgroundTexture8;
        public Texture2D BackgroundTexture9;
        public Texture2D BackgroundTexture10;
        public Texture2D BackgroundTexture11;
        public Texture2D BackgroundTexture12;
        public Texture2D BackgroundTexture13;
        public Texture2D BackgroundTexture14;
        public Texture2D BackgroundTexture15;
        /// <summary>
        /// The universe every method writes into. It is set once in the constructor, and every
        /// cell, bridge and background entity is created through its members.
        /// </summary>
        public CellularUniverse CellularUniverse1;
        /// <summary>
        /// Scratch vector used only by GenerateStructure7. Vector2 is a struct, so each
        /// GenerateIndependentCell call receives the value it has at that moment, and overwriting
        /// it for the next cell does not change the argument an earlier call received.
        /// </summary>
        Vector2 CellPosition;
        /// <summary>
        /// Scratch vector used only by GenerateTentacle. It is reset to the origin at the start of
        /// each call, so the last position of a previous tentacle does not carry over.
        /// </summary>
        Vector2 Position;
        /// <summary>
        /// Fixed starting point for GenerateTentacle1, written each time that method runs.
        /// </summary>
        Vector2 Tentacle1Origin;

        /// <summary>
        /// Only stores the reference and copies no textures. GetTextures is a separate step, so the
        /// universe can load its textures after this object is built, as long as GetTextures is
        /// called after that load.
        /// </summary>
        public BackgroundGenerator(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;
        }
        /// <summary>
        /// Copies the references as they are at call time. If the universe later assigns a new
        /// texture to one of its fields, the matching field here keeps the old one until
        /// GetTextures runs again. A universe field that is still null is copied as null.
        /// </summary>
        public void GetTextures()
        {
            BackgroundTexture1 = CellularUniverse1.BackgroundTexture1;
            BackgroundTexture2 = CellularUniverse1.BackgroundTexture2;
            BackgroundTexture3 = CellularUniverse1.BackgroundTexture3;
            BackgroundTexture4 = CellularUniverse1.BackgroundTexture4;
            BackgroundTexture5 = CellularUniverse1.BackgroundTexture5;
            BackgroundTexture6 = CellularUniverse1.BackgroundTexture6;
            BackgroundTexture7 = CellularUniverse1.BackgroundTexture7;
            BackgroundTexture8 = CellularUniverse1.BackgroundTexture8;
            BackgroundTexture9 = CellularUniverse1.BackgroundTexture9;
            BackgroundTexture10 = CellularUniverse1.BackgroundTexture10;
            BackgroundTexture11 = CellularUniverse1.BackgroundTexture11;
            BackgroundTexture12 = CellularUniverse1.BackgroundTexture12;
            BackgroundTexture13 = CellularUniverse1.BackgroundTexture13;
            BackgroundTexture14 = CellularUniverse1.BackgroundTexture14;
            BackgroundTexture15 = CellularUniverse1.BackgroundTexture15;
        }
        /// <summary>
        /// Stores the game-space size in the universe and sets the camera range to that size minus
        /// the screen size on each axis. For example, GameSpaceX 3000 with a screen width of 1280
        /// gives CameraSpace.X 1720. Nothing checks for a game space smaller than the screen, so
        /// 1000 and 1280 give -280.
        /// </summary>
        public void Generate2DView(int GameSpaceX, int GameSpaceY) // Creates the 2D Representation of your GameSpace
        {
            // The camera values come from the parameters, not from the GameSpace fields, so they
            // do not depend on the two GameSpace assignments below having run first.
            CellularUniverse1.CameraSpace.X = GameSpaceX - CellularUniverse1.Drawings.ScreenDimensions.X;
            CellularUniverse1.CameraSpace.Y = GameSpaceY - CellularUniverse1.Drawings.ScreenDimensions.Y;
            CellularUniverse1.GameSpace.X = GameSpaceX;
            CellularUniverse1.GameSpace.Y = GameSpaceY;



        }
        /// <summary>
        /// Creates three background entities for the level, always in the same order and with the
        /// same float pair per slot: 0.5f/0.24f first, 0.4f/0.25f second and 0.32f/0.26f third.
        /// Only the texture chosen for each slot changes between levels. The switch has no default,
        /// so a level outside LEVEL1 to LEVEL15 creates no background at all.
        /// </summary>
        public void GenerateBackground(Levels Level)
        {
            switch (Level)
            {
                case Levels.LEVEL1:
                    // Every level passes the same three float pairs in this order. A new level
                    // that follows this pattern should keep the pairs in the same slots and change
                    // only the textures.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture12, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture11, 0.4f, 0.25f);
                    // 0.26F and 0.26f are the same float literal; the case of the suffix changes
                    // nothing.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.32f, 0.26F);
                    break;


                // LEVEL2 and LEVEL13 both start with BackgroundTexture3, but their second and
                // third textures differ.
                case Levels.LEVEL2:
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture3, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture1, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture10, 0.32f, 0.26F);
                    break;

                case Levels.LEVEL3:
                    // BackgroundTexture8 is the first layer for LEVEL3, LEVEL6, LEVEL10 and
                    // LEVEL14. LEVEL3 then reuses LEVEL1's second and third textures, 11 and 2.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture8, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture11, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.32f, 0.26F);

                    break;

                case Levels.LEVEL4:
                    // BackgroundTexture7 appears only here, as the first layer of LEVEL4.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture7, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture9, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture1, 0.32f, 0.26F);


                    break;
                case Levels.LEVEL5:
                    // BackgroundTexture5 is the first layer for LEVEL5, LEVEL7, LEVEL8, LEVEL9 and
                    // LEVEL15, so replacing that texture in the universe changes all five.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture5, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture1, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.32f, 0.26F);

                    break;

                case Levels.LEVEL6:
                    // LEVEL6 and LEVEL14 share their first two textures, 8 and 15, and differ only
                    // in the third: 2 here, 1 in LEVEL14.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture8, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture15, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.32f, 0.26F);

                    break;

                case Levels.LEVEL7:
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture5, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture11, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.32f, 0.26F);
                    break;

                case Levels.LEVEL8:
                    // LEVEL7 and LEVEL8 differ only in the third slot: BackgroundTexture2 for
                    // LEVEL7 and BackgroundTexture10 here.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture5, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture11, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture10, 0.32f, 0.26F);
                    break;

                case Levels.LEVEL9:
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture5, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture14, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.32f, 0.26F);
                    break;
                case Levels.LEVEL10:
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture8, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture13, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.32f, 0.26F);
                    break;

                case Levels.LEVEL11:
                    // BackgroundTexture4 is the first layer for LEVEL11 and LEVEL12 and for no
                    // other level.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture4, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture11, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture10, 0.32f, 0.26F);
                    break;

                case Levels.LEVEL12:
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture4, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture15, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture9, 0.32f, 0.26F);
                    break;

                case Levels.LEVEL13:
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture3, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture2, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture1, 0.32f, 0.26F);
                    break;
                case Levels.LEVEL14:
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture8, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture15, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture1, 0.32f, 0.26F);
                    break;

                case Levels.LEVEL15:
                    // LEVEL15 is the only level that puts BackgroundTexture10 in the second slot
                    // instead of the third.
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture5, 0.5f, 0.24f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture10, 0.4f, 0.25f);
                    CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.BACKGROUNDS, BackgroundTexture1, 0.32f, 0.26F);
                    break;

            }


        }




        /// <summary>
        /// Builds a ring of hard structural cells, one per position, in list order. From n
        /// positions it makes n cells and n bridges: n-1 bridges link each cell to the one before
        /// it, and one more links the last cell back to the first. LEVEL3's eight points, for
        /// example, give 8 cells and 8 bridges. With exactly two positions, the closing call links
        /// the same two cells again in reverse order.
        /// </summary>
        public void GenerateClosedStructure(List<Vector2> Positions)
        {
            // The guard is needed because with a single position the loop would not run and the
            // closing call below would bridge the only cell to itself. Null, empty and one-point
            // lists return before any cell is created.
            if (Positions == null || Positions.Count == 0 || Positions.Count == 1) return;


            Cell PreviousCell = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(0));
            // FirstCell holds on to the first cell, because PreviousCell moves along the chain and
            // would otherwise lose it before the closing bridge.
            Cell FirstCell = PreviousCell;
            Cell CurrentCell;
            for (int i = 1; i < Positions.Count; ++i)
            {
                CurrentCell = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(i));
                // Each new cell is bridged only to its predecessor, with the earlier cell passed
                // as the first argument.
                CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(PreviousCell, CurrentCell, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
                PreviousCell = CurrentCell;
            }
            // By this point PreviousCell is the last cell created, so this bridge closes the ring.
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(PreviousCell, FirstCell, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);


        }


        /// <summary>
        /// Builds the same chain as GenerateClosedStructure but leaves it open: n positions give n
        /// cells and n-1 bridges, so each two-point list in LEVEL11 gives 2 cells joined by 1
        /// bridge. A one-point list is also rejected, so it places no cell at all rather than a
        /// single unlinked one.
        /// </summary>
        public void GenerateOpenStructure(List<Vector2> Positions)
        {
            if (Positions == null || Positions.Count == 0 || Positions.Count == 1) return;


            // The first cell is created before the loop so that every cell made inside the loop
            // already has a predecessor to bridge to.
            Cell PreviousCell = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(0));
            Cell CurrentCell;
            for (int i = 1; i < Positions.Count; ++i)
            {
                CurrentCell = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(i));
                CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(PreviousCell, CurrentCell, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
                // Moving PreviousCell forward makes a chain. Without this line every cell would be
                // bridged back to the first one, forming a star.
                PreviousCell = CurrentCell;
            }

        }


        /// <summary>
        /// Builds LEVEL7's fixed frame of 12 hard structural cells and 12 structural bridges. An
        /// inner rectangle has corners A (450,350), B (450,-350), C (-450,-350) and D (-450,350),
        /// with a cell at the middle of each edge. Those eight cells form a closed ring, and each
        /// inner corner has a spoke to the outer corner in the same quadrant, (±1728,±972). The
        /// outer corners are not bridged to one another.
        /// </summary>
        public void GenerateStructure7()
        {
            // CellPosition is rewritten before every cell. Because Vector2 is a struct, the cells
            // already created keep the values they were given.
            CellPosition.X = 450f;
            CellPosition.Y = 350f;
            Cell CellA = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);


            CellPosition.X = 450f;
            CellPosition.Y = -350f;
            Cell CellB = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);


            CellPosition.X = -450f;
            CellPosition.Y = -350f;
            Cell CellC = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);


            CellPosition.X = -450f;
            CellPosition.Y = 350f;
            Cell CellD = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);


            CellPosition.X = 1728f;
            CellPosition.Y = 972f;
            // E has the same signs as A (both positive), so the A–E bridge below runs outward
            // within one quadrant. F, G and H pair with B, C and D in the same way.
            Cell CellE = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);



            CellPosition.X = 1728f;
            CellPosition.Y = -972f;
            Cell CellF = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);




            CellPosition.X = -1728f;
            CellPosition.Y = -972f;
            Cell CellG = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);



            CellPosition.X = -1728f;
            CellPosition.Y = 972f;
            Cell CellH = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);

            // This spoke is the first bridge made, before any edge-midpoint cell exists.
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellA, CellE, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);

            // CellI is reused for all four edge midpoints. Each midpoint's two ring bridges are
            // made right after it is created, because the next reassignment of CellI drops this
            // method's only handle to it.
            CellPosition.X = 450f;
            CellPosition.Y = 0f;
            Cell CellI = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);

            // These two bridges form the ring segment A → (450,0) → B along the edge x = 450.
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellA, CellI, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellI, CellB, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
            // The spoke from B goes to F at (1728,-972), the outer corner in B's quadrant.
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellB, CellF, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);

            // This midpoint sits on the edge y = -350 between B and C.
            CellPosition.X = 0f;
            CellPosition.Y = -350f;
            CellI = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);

            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellB, CellI, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellI, CellC, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellC, CellG, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);

            // This midpoint sits on the edge x = -450 between C and D.
            CellPosition.X = -450f;
            CellPosition.Y = 0f;
            CellI = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);

            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellC, CellI, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellI, CellD, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellD, CellH, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);

            // This last midpoint sits on the edge y = 350 between D and A. The bridge back to A
            // below closes the ring A, (450,0), B, (0,-350), C, (-450,0), D, (0,350), A, which has
            // 8 cells and 8 bridges.
            CellPosition.X = 0f;
            CellPosition.Y = 350f;
            CellI = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, CellPosition);

            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellD, CellI, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);
            CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(CellI, CellA, CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE);





        }

        /// <summary>
        /// Places the hard structural layout for the level. Most cases fill the list, hand it to
        /// GenerateOpenStructure or GenerateClosedStructure, and clear it before the next batch.
        /// The list can be reused because both builders only read it during the call and return
        /// before the next Clear. LEVEL5, and any level without a case, place nothing.
        /// </summary>
        public void GenerateStructure(Levels Level)
        {
            List<Vector2> Positions = new List<Vector2>();
            switch (Level)
            {
                // Two 6-point open chains. The second is the first with both coordinates negated,
                // so it is the same shape turned about the origin, for example (-1728,0) becomes
                // (1728,0) and (-1400,90) becomes (1400,-90). The result is 12 cells and 10
                // bridges.
                case Levels.LEVEL1:
                    {
                        Positions.Clear();
                        Positions.Add(new Vector2(-1728f, 0));
                        Positions.Add(new Vector2(-1400f, 90));
                        Positions.Add(new Vector2(-1100f, 90));
                        Positions.Add(new Vector2(-800f, -50));
                        Positions.Add(new Vector2(-640f, -300));
                        Positions.Add(new Vector2(-550f, -550));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(1728f, 0));
                        Positions.Add(new Vector2(1400f, -90));
                        Positions.Add(new Vector2(1100f, -90));
                        Positions.Add(new Vector2(800f, 50));
                        Positions.Add(new Vector2(640f, 300));
                        Positions.Add(new Vector2(550f, 550));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        break;

                    }
                // Two 5-point arcs, the second being the first with y negated, mirrored across the
                // x axis. The result is 10 cells and 8 bridges.
                case Levels.LEVEL2:
                    {

                        Positions.Clear();

                        Positions.Add(new Vector2(-900f, 700));
                        Positions.Add(new Vector2(-500f, 350));
                        Positions.Add(new Vector2(0f, 250));
                        Positions.Add(new Vector2(500f, 350));
                        Positions.Add(new Vector2(900f, 700));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-900f, -700));
                        Positions.Add(new Vector2(-500f, -350));
                        Positions.Add(new Vector2(0f, -250));
                        Positions.Add(new Vector2(500f, -350));
                        Positions.Add(new Vector2(900f, -700));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        break;

                    }
                // Eight points going around the origin, joined into a closed ring, so the last
                // point (0,500) is bridged back to (450,400). The result is 8 cells and 8 bridges.
                case Levels.LEVEL3:
                    {

                        Positions.Clear();

                        Positions.Add(new Vector2(450f, 400f));
                        Positions.Add(new Vector2(800f, 0f));
                        Positions.Add(new Vector2(450f, -400f));
                        Positions.Add(new Vector2(0f, -500));
                        Positions.Add(new Vector2(-450f, -400f));
                        Positions.Add(new Vector2(-800f, 0f));
                        Positions.Add(new Vector2(-450f, 400f));
                        Positions.Add(new Vector2(0f, 500f));
                        GenerateClosedStructure(Positions);
                        Positions.Clear();

                        break;
                    }
                // Four 5-point open chains that each start at x = 0 and run out to x = 1150 or x =
                // -1150, two at positive y and two at negative y. The result is 20 cells and 16
                // bridges. LEVEL15 repeats exactly these points.
                case Levels.LEVEL4:
                    {

                        Positions.Clear();

                        Positions.Add(new Vector2(0, 250));
                        Positions.Add(new Vector2(350, 350));
                        Positions.Add(new Vector2(600, 250));
                        Positions.Add(new Vector2(900, 300));
                        Positions.Add(new Vector2(1150, 280));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(0, 600));
                        Positions.Add(new Vector2(-350, 650));
                        Positions.Add(new Vector2(-600, 550));
                        Positions.Add(new Vector2(-900, 650));
                        Positions.Add(new Vector2(-1150, 600));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(0, -650));
                        Positions.Add(new Vector2(350, -550));
                        Positions.Add(new Vector2(600, -650));
                        Positions.Add(new Vector2(900, -500));
                        Positions.Add(new Vector2(1150, -680));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(0, -200));
                        Positions.Add(new Vector2(-350, -250));
                        Positions.Add(new Vector2(-600, -150));
                        Positions.Add(new Vector2(-900, -250));
                        Positions.Add(new Vector2(-1150, -200));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();


                        break;
                    }

                // No structure is placed for this level; the list is only cleared.
                case Levels.LEVEL5:
                    {

                        Positions.Clear();




                        break;
                    }

                // Eight separate cells with no bridges between them, because
                // GenerateIndependentCell is called directly instead of through a chain builder.
                // The indices 0 to 7 must match the eight Add calls; fewer points would make
                // ElementAt throw ArgumentOutOfRangeException.
                case Levels.LEVEL6:
                    {

                        Positions.Clear();

                        Positions.Add(new Vector2(600, 300));
                        Positions.Add(new Vector2(600, -300));
                        Positions.Add(new Vector2(-600, 300));
                        Positions.Add(new Vector2(-600, -300));
                        Positions.Add(new Vector2(0, 600));
                        Positions.Add(new Vector2(0, -600));
                        Positions.Add(new Vector2(1000, 0));
                        Positions.Add(new Vector2(-1000, 0));

                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(0));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(1));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(2));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(3));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(4));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(5));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(6));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(7));

                        Positions.Clear();



                        break;
                    }
                // Hands off to the fixed layout in GenerateStructure7, which does not read this
                // list.
                case Levels.LEVEL7:
                    {

                        Positions.Clear();

                        GenerateStructure7();

                        Positions.Clear();

                        break;
                    }

                // Four 5-point arms, one in each quadrant, each a copy of the others with the
                // signs of x and y flipped. Each arm runs from (±300,±200) out to (±1400,±800).
                // The result is 20 cells and 16 bridges.
                case Levels.LEVEL8:
                    {


                        Positions.Clear();

                        Positions.Add(new Vector2(-300f, 200f));
                        Positions.Add(new Vector2(-650f, 400f));
                        Positions.Add(new Vector2(-800f, 650f));
                        Positions.Add(new Vector2(-1150f, 700f));
                        Positions.Add(new Vector2(-1400f, 800f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-300f, -200f));
                        Positions.Add(new Vector2(-650f, -400f));
                        Positions.Add(new Vector2(-800f, -650f));
                        Positions.Add(new Vector2(-1150f, -700f));
                        Positions.Add(new Vector2(-1400f, -800f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();



                        Positions.Add(new Vector2(300f, -200f));
                        Positions.Add(new Vector2(650f, -400f));
                        Positions.Add(new Vector2(800f, -650f));
                        Positions.Add(new Vector2(1150f, -700f));
                        Positions.Add(new Vector2(1400f, -800f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();


                        Positions.Add(new Vector2(300f, 200f));
                        Positions.Add(new Vector2(650f, 400f));
                        Positions.Add(new Vector2(800f, 650f));
                        Positions.Add(new Vector2(1150f, 700f));
                        Positions.Add(new Vector2(1400f, 800f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();


                        break;
                    }
                // Four 3-point spokes along the axes. Their outer ends are at x = ±1728 or y =
                // ±972, and their inner ends stop 250 or 230 units from the origin. No cell sits
                // at the origin, so the four spokes stay separate chains: 12 cells and 8 bridges.
                case Levels.LEVEL9:
                    {
                        Positions.Clear();
                        Positions.Add(new Vector2(1728, 0));
                        Positions.Add(new Vector2(960, 0));
                        Positions.Add(new Vector2(250, 0));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-1728f, 0));
                        Positions.Add(new Vector2(-960f, 0));
                        Positions.Add(new Vector2(-250f, 0));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();


                        Positions.Add(new Vector2(0, 972));
                        Positions.Add(new Vector2(0, 560));
                        Positions.Add(new Vector2(0, 230));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();


                        Positions.Add(new Vector2(0, -972));
                        Positions.Add(new Vector2(0, -560));
                        Positions.Add(new Vector2(0, -230));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();








                        break;
                    }
                // One 8-point open chain zigzagging across x = 0 from (0,900) to (-100,-850). The
                // result is 8 cells and 7 bridges.
                case Levels.LEVEL10:
                    {

                        Positions.Clear();


                        Positions.Add(new Vector2(0, 900));
                        Positions.Add(new Vector2(150, 650));
                        Positions.Add(new Vector2(-100, 350));
                        Positions.Add(new Vector2(200, 150));
                        Positions.Add(new Vector2(170, -150));
                        Positions.Add(new Vector2(-100, -350));
                        Positions.Add(new Vector2(100, -700));
                        Positions.Add(new Vector2(-100, -850));
                        GenerateOpenStructure(Positions);

                        Positions.Clear();


                        break;

                    }



                // Sixteen separate two-point segments, so 32 cells and 16 bridges. They come in
                // four groups of four, and each group is one segment copied into all four
                // quadrants by flipping the signs of x and y.
                case Levels.LEVEL11:
                    {
                        Positions.Clear();
                        Positions.Add(new Vector2(345f, 300f));
                        Positions.Add(new Vector2(690f, 114f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-345f, 300f));
                        Positions.Add(new Vector2(-690f, 114f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(345f, -300f));
                        Positions.Add(new Vector2(690f, -114f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-345f, -300f));
                        Positions.Add(new Vector2(-690f, -114f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();



                        // The second group moves further out from the origin, from (±345,±570) to
                        // (±690,±770).
                        Positions.Add(new Vector2(345f, 570f));
                        Positions.Add(new Vector2(690f, 770f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-345f, 570f));
                        Positions.Add(new Vector2(-690f, 770f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(345f, -570f));
                        Positions.Add(new Vector2(690f, -770f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-345f, -570f));
                        Positions.Add(new Vector2(-690f, -770f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();



                        // The third group runs from (±1035,±194) to (±1380,±388).
                        Positions.Add(new Vector2(1035f, 194f));
                        Positions.Add(new Vector2(1380f, 388f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-1035f, 194f));
                        Positions.Add(new Vector2(-1380f, 388f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(1035f, -194f));
                        Positions.Add(new Vector2(1380f, -388f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-1035f, -194f));
                        Positions.Add(new Vector2(-1380f, -388f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();



                        // The fourth group runs from (±1035,±776) back inward in y to
                        // (±1380,±582).
                        Positions.Add(new Vector2(1035f, 776f));
                        Positions.Add(new Vector2(1380f, 582f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-1035f, 776f));
                        Positions.Add(new Vector2(-1380f, 582f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(1035f, -776f));
                        Positions.Add(new Vector2(1380f, -582f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(-1035f, -776f));
                        Positions.Add(new Vector2(-1380f, -582f));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();


                        break;

                    }


                // Two 4-point open chains, one at positive y and one at negative y. The result is
                // 8 cells and 6 bridges.
                case Levels.LEVEL12:
                    {
                        Positions.Clear();
                        Positions.Add(new Vector2(200, 200));
                        Positions.Add(new Vector2(-100f, 350));
                        Positions.Add(new Vector2(150f, 650));
                        Positions.Add(new Vector2(-200f, 700));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(150f, -200));
                        Positions.Add(new Vector2(-100f, -350));
                        Positions.Add(new Vector2(150f, -650));
                        Positions.Add(new Vector2(-200f, -700));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        break;
                    }

                // The same two chains as LEVEL1, point for point, so both levels get the same
                // structure.
                case Levels.LEVEL13:
                    {

                        Positions.Clear();

                        Positions.Add(new Vector2(-1728f, 0));
                        Positions.Add(new Vector2(-1400f, 90));
                        Positions.Add(new Vector2(-1100f, 90));
                        Positions.Add(new Vector2(-800f, -50));
                        Positions.Add(new Vector2(-640f, -300));
                        Positions.Add(new Vector2(-550f, -550));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();

                        Positions.Add(new Vector2(1728f, 0));
                        Positions.Add(new Vector2(1400f, -90));
                        Positions.Add(new Vector2(1100f, -90));
                        Positions.Add(new Vector2(800f, 50));
                        Positions.Add(new Vector2(640f, 300));
                        Positions.Add(new Vector2(550f, 550));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();
                        break;
                    }

                // The same eight unlinked cells as LEVEL6, made with the same direct calls, so the
                // same rule about indices 0 to 7 matching the Add calls applies.
                case Levels.LEVEL14:
                    {

                        Positions.Clear();

                        Positions.Add(new Vector2(600, 300));
                        Positions.Add(new Vector2(600, -300));
                        Positions.Add(new Vector2(-600, 300));
                        Positions.Add(new Vector2(-600, -300));
                        Positions.Add(new Vector2(0, 600));
                        Positions.Add(new Vector2(0, -600));
                        Positions.Add(new Vector2(1000, 0));
                        Positions.Add(new Vector2(-1000, 0));

                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(0));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(1));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(2));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(3));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(4));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(5));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(6));
                        CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.HARD_STRUCTURAL_CELL, Positions.ElementAt(7));
                        Positions.Clear();

                        break;

                    }

                // The same four chains as LEVEL4, point for point.
                case Levels.LEVEL15:
                    {

                        Positions.Clear();


                        Positions.Add(new Vector2(0, 250));
                        Positions.Add(new Vector2(350, 350));
                        Positions.Add(new Vector2(600, 250));
                        Positions.Add(new Vector2(900, 300));
                        Positions.Add(new Vector2(1150, 280));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();



                        Positions.Add(new Vector2(0, 600));
                        Positions.Add(new Vector2(-350, 650));
                        Positions.Add(new Vector2(-600, 550));
                        Positions.Add(new Vector2(-900, 650));
                        Positions.Add(new Vector2(-1150, 600));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();



                        Positions.Add(new Vector2(0, -650));
                        Positions.Add(new Vector2(350, -550));
                        Positions.Add(new Vector2(600, -650));
                        Positions.Add(new Vector2(900, -500));
                        Positions.Add(new Vector2(1150, -680));
                        GenerateOpenStructure(Positions);
                        Positions.Clear();



                        Positions.Add(new Vector2(0, -200));
                        Positions.Add(new Vector2(-350, -250));
                        Positions.Add(new Vector2(-600, -150));
                        Positions.Add(new Vector2(-900, -250));
                        Positions.Add(new Vector2(-1150, -200));
                        GenerateOpenStructure(Positions);




                        Positions.Clear();


                        break;




                    }
            }


            Positions.Clear();
            Positions = null;
        }


        /// <summary>
        /// Builds a column of Size soft structural cells starting at Origin, with each cell 40
        /// units further along +Y than the one before. Each cell is linked to its predecessor with
        /// a HEALTHY_HARD_DISTANCE bridge rather than the STRUCTURAL_BRIDGE used for the hard
        /// structures. Size 5 from (0,-100) places cells at y -100, -60, -20, 20 and 60, joined by
        /// 4 bridges.
        /// </summary>
        public void GenerateTentacle(int Size, Vector2 Origin)
        {
            // Size 0 or 1 places nothing. A negative Size gets past this check, creates the first
            // cell, and then skips the loop, leaving one unlinked cell.
            if (Size == 0 || Size == 1) return;
            // Origin is a struct received by value, and all stepping is done on the Position
            // field, so the caller's vector is never changed.
            Position.X = Origin.X;
            Position.Y = Origin.Y;
            Cell PreviousCell = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.SOFT_STRUCTURAL_CELL, Position);
            Cell CurrentCell;
            for (int i = 1; i < Size; ++i)
            {

                // The step happens before the cell is created, so the loop's first cell lands 40
                // units past the origin cell and never on top of it.
                Position.Y += 40;
                CurrentCell = CellularUniverse1.CellGenerator1.GenerateIndependentCell(CellTypes.SOFT_STRUCTURAL_CELL, Position);
                CellularUniverse1.LinkGenerator1.GeneratePlasmaBridge(PreviousCell, CurrentCell, CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE);


                // Moving PreviousCell forward makes each bridge join neighbouring cells, so the
                // result is a chain and not a fan out of the first cell.
                PreviousCell = CurrentCell;
            }






        }
        /// <summary>
        /// Builds one fixed 5-cell tentacle starting at (0,-100), giving cells at y -100, -60, -20,
        /// 20 and 60 on x = 0.
        /// </summary>
        public void GenerateTentacle1()
        {
            Tentacle1Origin.X = 0;
            Tentacle1Origin.Y = -100;

            GenerateTentacle(5, Tentacle1Origin);
        }






    }
}
