/*
 * Connects pairs of cells in the cellular universe. For a requested bridge kind it creates a
 * visible bridge entity between the two cell positions, picks a texture for that kind, then
 * creates a link process whose flags and numbers decide how the pair behaves. GeneratePlasmaBridge
 * is the entry point: it calls GetBridgeTexture and then SetPlasmaBridgeLink, and all three switch
 * on the same fifteen bridge kinds. Textures are read from local fields that GetTextures fills
 * from the shared universe, so GetTextures must run before bridges are generated, or every bridge
 * gets a null texture. DestroyBridge marks a bridge dead and ends its link and then the bridge
 * itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;


namespace Infection
{
    /// <summary>
    /// Turns a requested bridge kind into a bridge entity plus its link process. It holds no
    /// per-bridge state: every bridge and link lives in the universe's entity and process spaces,
    /// and this class only keeps texture references and the universe it works in.
    /// </summary>
    class LinkGenerator
    {
        /// <summary>
        /// Local copies of the universe's bridge textures, null until GetTextures runs.
        /// GetBridgeTexture maps every bridge kind onto one of these nine or onto the bone texture
        /// below.
        /// </summary>
        public Texture2D CellCellPlasmaBridgeTexture1;
        public Texture2D CellCellPlasmaBridgeTexture2;
        public Texture2D CellCellPlasmaBridgeTexture3;
        public Texture2D CellCellPlasmaBridgeTexture4;
        public Texture2D CellCellPlasmaBridgeTexture5;
        public Texture2D CellCellPlasmaBridgeTexture6;
        public Texture2D CellCellPlasmaBridgeTexture7;
        public Texture2D CellCellPlasmaBridgeTexture8;
        public Texture2D CellCellPlasmaBridgeTexture9;
        /// <summary>
        /// Used only for STRUCTURAL_BRIDGE bridges.
        /// </summary>
        public Texture2D CellCellBoneTexture1;

        /// <summary>
        /// Supplies the textures, the Randomness source used for texture choice, and the entity and
        /// process spaces in which bridges and links are created.
        /// </summary>
        public CellularUniverse CellularUniverse1;

        #region LinkGenerator(CellularUniverse CellularUniverse1)
        /// <summary>
        /// Only stores the universe. No textures are copied here, so GetTextures has to be called
        /// separately before bridges are built.
        /// </summary>
        public LinkGenerator(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;
        }
        #endregion


        #region GetTextures()
        /// <summary>
        /// Copies texture references one by one from the universe. If the universe later replaces
        /// any of its texture fields, these copies keep the old references until this method is
        /// called again.
        /// </summary>
        public void GetTextures()
        {
            CellCellPlasmaBridgeTexture1 = CellularUniverse1.CellCellPlasmaBridgeTexture1;
            CellCellPlasmaBridgeTexture2 = CellularUniverse1.CellCellPlasmaBridgeTexture2;
            CellCellPlasmaBridgeTexture3 = CellularUniverse1.CellCellPlasmaBridgeTexture3;
            CellCellPlasmaBridgeTexture4 = CellularUniverse1.CellCellPlasmaBridgeTexture4;
            CellCellPlasmaBridgeTexture5 = CellularUniverse1.CellCellPlasmaBridgeTexture5;
            CellCellPlasmaBridgeTexture6 = CellularUniverse1.CellCellPlasmaBridgeTexture6;
            CellCellPlasmaBridgeTexture7 = CellularUniverse1.CellCellPlasmaBridgeTexture7;
            CellCellPlasmaBridgeTexture8 = CellularUniverse1.CellCellPlasmaBridgeTexture8;
            CellCellPlasmaBridgeTexture9 = CellularUniverse1.CellCellPlasmaBridgeTexture9;
            CellCellBoneTexture1 = CellularUniverse1.CellCellBoneTexture1;
        }
        #endregion

        #region GetBridgeTexture(CellCellPlasmaBridgeTypes CellCellPlasmaBridgeType)
        /// <summary>
        /// Maps a bridge kind to its texture. The two healthy elastic-attraction kinds pick between
        /// two textures at random on each call, so two bridges of the same kind can look different.
        /// Each infected strain letter has one texture shared by its two kinds: A uses 5, B 6, C 7,
        /// E 8 and F 9. A kind with no case returns null.
        /// </summary>
        public Texture2D GetBridgeTexture(CellCellPlasmaBridgeTypes CellCellPlasmaBridgeType)
        {
            Texture2D LocalBridgeTexture = null;

            switch (CellCellPlasmaBridgeType)
            {
                case CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION:
                    // Only a result of 1 picks texture 3. Any other result picks texture 4.
                    if (CellularUniverse1.Randomness.Next(2) == 1)
                    {
                        LocalBridgeTexture = CellCellPlasmaBridgeTexture3;
                    }
                    else
                    {
                        LocalBridgeTexture = CellCellPlasmaBridgeTexture4;
                    }
                    break;
                case CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    // Same coin flip as above, between textures 1 and 2.
                    if (CellularUniverse1.Randomness.Next(2) == 1)
                    {
                        LocalBridgeTexture = CellCellPlasmaBridgeTexture1;
                    }
                    else
                    {
                        LocalBridgeTexture = CellCellPlasmaBridgeTexture2;
                    }
                    break;
                // The only kind drawn with the bone texture rather than a plasma texture.
                case CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE:
                    LocalBridgeTexture = CellCellBoneTexture1;
                    break;
                // Reuses texture 3, which the unidirectional elastic case can also pick, so the
                // two kinds can look the same.
                case CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture3;
                    break;
                // Reuses texture 2, one of the two the bidirectional elastic case picks from.
                case CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture2;
                    break;
                // From here on, both kinds of a strain return the same texture, so a strain's
                // feeding bridge and infection bridge look alike.
                case CellCellPlasmaBridgeTypes.TYPE_A_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture5;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_A_ELASTIC_INFECTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture5;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture6;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_B_ELASTIC_INFECTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture6;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture7;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_C_ELASTIC_INFECTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture7;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture8;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_E_ELASTIC_INFECTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture8;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_F_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture9;
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_F_ELASTIC_INFECTION:
                    LocalBridgeTexture = CellCellPlasmaBridgeTexture9;
                    break;
            }

            // Still null when no case matched, or when GetTextures has not run yet.
            return LocalBridgeTexture;
        }
        #endregion

        #region SetPlasmaBridgeLink(CellCellPlasmaBridge CellCellPlasmaBridge1)
        /// <summary>
        /// Creates the link process from the CELL_CELL_LINKS family between the bridge's two cells and sets
        /// its flags and numbers by bridge kind. Cell1, Cell2 and the bridge type must already be
        /// set on the bridge, because they are read here. A kind with no case leaves the link at
        /// whatever defaults the process starts with.
        /// </summary>
        public void SetPlasmaBridgeLink(CellCellPlasmaBridge CellCellPlasmaBridge1)
        {
            // The cast assumes the CELL_CELL_LINKS family builds a CellCellLink; any other type throws
            // InvalidCastException.
            CellCellLink CellCellLink1 = 
                (CellCellLink)CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.CELL_CELL_LINKS,
                    CellCellPlasmaBridge1.Cell1, CellCellPlasmaBridge1.Cell2, CellCellPlasmaBridge1);

            // Every case sets all nine flags explicitly, so none keeps a value the link started
            // with. Unidirectional and Bidirectional are always opposite, and ElasticAngle and
            // HardAngle are false in every case. Numeric fields such as Elasticity, FeedingSpeed,
            // InfectionSpeed, HealingSpeed and AbsortionSpeed are set only in the cases that list
            // them; elsewhere they keep their initial values.
            switch (CellCellPlasmaBridge1.CellCellPlasmaBridgeType)
            {
                // The only kind with Heal set to true. It is one-way, elastic, with a neutral
                // distance of 200 and elasticity 20.
                case CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellLink1.Unidirectional = true;
                    CellCellLink1.Bidirectional = false;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = false;
                    CellCellLink1.Heal = true;
                    CellCellLink1.NeutralDistance = 200;
                    CellCellLink1.Elasticity = 20;
                    // HealingSpeed is assigned only in this case, matching Heal being true only
                    // here.
                    CellCellLink1.HealingSpeed = TCellControl.Healing;
                    break;
                // The healthy two-way elastic link has a longer neutral distance (250) and
                // slightly higher elasticity (22) than the one-way healing link, and no heal,
                // absorption or infection.
                case CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = false;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 250;
                    CellCellLink1.Elasticity = 22;
                    break;
                // Both distance modes are off, along with absorption, infection and heal. The
                // NeutralDistance of 20000 is a hundred times the 200 used by the healthy hard and
                // elastic kinds, and no Elasticity is set.
                case CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = false;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = false;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 20000;
                    break;
                // HardDistance is on and ElasticDistance off, with a neutral distance of 200. No
                // Elasticity is assigned, since the elastic mode is off.
                case CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = false;
                    CellCellLink1.HardDistance = true;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = false;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 200;
                    break;
                // A one-way elastic link with Absorption on. Its speed comes from
                // TCellControl.Absorption. No Elasticity is set, so the link keeps its initial
                // elasticity.
                case CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION:
                    CellCellLink1.Unidirectional = true;
                    CellCellLink1.Bidirectional = false;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = true;
                    CellCellLink1.Infection = false;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 200;
                    // The field is spelled AbsortionSpeed and is assigned only in this case.
                    CellCellLink1.AbsortionSpeed = TCellControl.Absorption;
                    break;
                // Each infected strain has two kinds. The bidirectional one sets FeedingSpeed, and
                // the one-way elastic infection sets InfectionSpeed. For strain A these are 2.55
                // and 0.123, with Elasticity 15 on both.
                case CellCellPlasmaBridgeTypes.TYPE_A_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 240;
                    CellCellLink1.FeedingSpeed = 2.55F;
                    CellCellLink1.Elasticity = 15;
                    break;
                // One-way partner of the strain A feeding link. Its neutral distance is 180,
                // shorter than the 240 of the bidirectional strain A link.
                case CellCellPlasmaBridgeTypes.TYPE_A_ELASTIC_INFECTION:
                    CellCellLink1.Unidirectional = true;
                    CellCellLink1.Bidirectional = false;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 180;
                    CellCellLink1.InfectionSpeed = 0.123F;
                    CellCellLink1.Elasticity = 15;
                    break;
                // Strain B feeds slower than strain A (FeedingSpeed 2 against 2.55) but pulls
                // harder (Elasticity 20 against 15), at the same neutral distance of 240.
                case CellCellPlasmaBridgeTypes.TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 240;
                    CellCellLink1.FeedingSpeed = 2;
                    CellCellLink1.Elasticity = 20;
                    break;
                // Strain B infects slightly faster than strain A (0.134 against 0.123), with
                // neutral distance 220 and Elasticity 19.
                case CellCellPlasmaBridgeTypes.TYPE_B_ELASTIC_INFECTION:
                    CellCellLink1.Unidirectional = true;
                    CellCellLink1.Bidirectional = false;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 220;
                    CellCellLink1.InfectionSpeed = 0.134F;
                    CellCellLink1.Elasticity = 19;
                    break;
                // Strain C's feeding link uses hard distance instead of elastic attraction. Its
                // FeedingSpeed of 6 is the highest of the five strains (2.55, 2, 6, 3, 5).
                case CellCellPlasmaBridgeTypes.TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = false;
                    CellCellLink1.HardDistance = true;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 200;
                    CellCellLink1.FeedingSpeed = 6;
                    break;
                // Strain C's InfectionSpeed of 0.4 is the highest of the five strains (0.123,
                // 0.134, 0.4, 0.3, 0.17). No Elasticity is set even though ElasticDistance is on.
                case CellCellPlasmaBridgeTypes.TYPE_C_ELASTIC_INFECTION:
                    CellCellLink1.Unidirectional = true;
                    CellCellLink1.Bidirectional = false;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 200;
                    CellCellLink1.InfectionSpeed = 0.4F;
                    break;
                // Like strain C, strain E feeds over a hard distance, here at a neutral distance
                // of 240 with FeedingSpeed 3.
                case CellCellPlasmaBridgeTypes.TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = false;
                    CellCellLink1.HardDistance = true;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 240;
                    CellCellLink1.FeedingSpeed = 3;
                    break;
                // Strain E's elastic infection at neutral distance 240 and InfectionSpeed 0.3.
                // Like strain C, it leaves Elasticity at its initial value.
                case CellCellPlasmaBridgeTypes.TYPE_E_ELASTIC_INFECTION:
                    CellCellLink1.Unidirectional = true;
                    CellCellLink1.Bidirectional = false;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 240;
                    CellCellLink1.InfectionSpeed = 0.3F;
                    break;
                // Strain F returns to elastic feeding: neutral distance 230, FeedingSpeed 5,
                // Elasticity 18.
                case CellCellPlasmaBridgeTypes.TYPE_F_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellLink1.Unidirectional = false;
                    CellCellLink1.Bidirectional = true;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 230;
                    CellCellLink1.FeedingSpeed = 5;
                    CellCellLink1.Elasticity = 18;
                    break;
                // Strain F's infection link, at neutral distance 190, InfectionSpeed 0.17 and
                // Elasticity 18.
                case CellCellPlasmaBridgeTypes.TYPE_F_ELASTIC_INFECTION:
                    CellCellLink1.Unidirectional = true;
                    CellCellLink1.Bidirectional = false;
                    CellCellLink1.ElasticDistance = true;
                    CellCellLink1.HardDistance = false;
                    CellCellLink1.ElasticAngle = false;
                    CellCellLink1.HardAngle = false;
                    CellCellLink1.Absorption = false;
                    CellCellLink1.Infection = true;
                    CellCellLink1.Heal = false;
                    CellCellLink1.NeutralDistance = 190;
                    CellCellLink1.InfectionSpeed = 0.17F;
                    CellCellLink1.Elasticity = 18;
                    break;
            }
        }
        #endregion

        #region GeneratePlasmaBridge(Cell Cell1, Cell Cell2, CellCellPlasmaBridgeTypes CellCellPlasmaBridgeType)
        /// <summary>
        /// Builds one bridge and its link for a pair of live cells. Every case runs the same four
        /// steps: create the entity with the kind's texture, attach both cells, record the kind,
        /// then configure the link. A kind outside the fifteen listed creates neither a bridge nor
        /// a link.
        /// </summary>
        public void GeneratePlasmaBridge(Cell Cell1, Cell Cell2, CellCellPlasmaBridgeTypes CellCellPlasmaBridgeType)
        {
            // When either cell is dead the method returns without creating anything, and the
            // caller gets no signal, since the method returns void.
            if ((Cell1.Alive == false) || (Cell2.Alive == false))
            {
                return;
            }

            CellCellPlasmaBridge CellCellPlasmaBridge1;
            // The bridge entity is sized by the smaller of the two radii. For radii 30 and 12, 12
            // is passed to CreateEntity.
            float MinimumRadius = Math.Min(Cell1.Radius, Cell2.Radius);

            switch (CellCellPlasmaBridgeType)
            {
                case CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION:
                    // The CELL_CELL_PLASMA_BRIDGES family must build a CellCellPlasmaBridge, or the cast throws. The
                    // cells and the type are assigned before SetPlasmaBridgeLink, which reads all
                    // three.
                    CellCellPlasmaBridge1 = 
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    // The stored kind comes from the parameter, which in each case equals the kind
                    // passed to GetBridgeTexture, so the texture and the link settings always
                    // describe the same kind.
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    // Same steps as the case above; only the kind given to GetBridgeTexture
                    // differs, and a new random texture choice is made for this bridge.
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.HEALTHY_ABSORPTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                // Structural bridges still get a link process, even though SetPlasmaBridgeLink
                // turns off its distance, absorption, infection and heal flags.
                case CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_A_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_A_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_A_ELASTIC_INFECTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_A_ELASTIC_INFECTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_B_ELASTIC_INFECTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_B_ELASTIC_INFECTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_C_ELASTIC_INFECTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_C_ELASTIC_INFECTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_E_ELASTIC_INFECTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_E_ELASTIC_INFECTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_F_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_F_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
                case CellCellPlasmaBridgeTypes.TYPE_F_ELASTIC_INFECTION:
                    CellCellPlasmaBridge1 =
                        (CellCellPlasmaBridge)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES,
                            MinimumRadius, Cell1.Position, Cell2.Position, GetBridgeTexture(CellCellPlasmaBridgeTypes.TYPE_F_ELASTIC_INFECTION));
                    CellCellPlasmaBridge1.Cell1 = Cell1;
                    CellCellPlasmaBridge1.Cell2 = Cell2;
                    CellCellPlasmaBridge1.CellCellPlasmaBridgeType = CellCellPlasmaBridgeType;
                    SetPlasmaBridgeLink(CellCellPlasmaBridge1);
                    break;
            }
        }
        #endregion

        #region DestroyBridge(CellCellPlasmaBridge CellCellPlasmaBridge1)
        /// <summary>
        /// Tears down a bridge and its link. Alive is cleared first, so the bridge already reads as
        /// dead while both Die calls run, and the link dies before the bridge.
        /// </summary>
        public void DestroyBridge(CellCellPlasmaBridge CellCellPlasmaBridge1)
        {
            CellCellPlasmaBridge1.Alive = false;

            // A bridge whose link field is null skips straight to its own Die.
            if (CellCellPlasmaBridge1.CellCellLink1 != null)
            {
                CellCellPlasmaBridge1.CellCellLink1.Die();
            }

            CellCellPlasmaBridge1.Die();
        }
        #endregion
    }
}
