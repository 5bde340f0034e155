/*
 * Defines a cell entity on top of a dynamical circle. It carries a type, health, infection and
 * life flags, neighborhood and link lists and a sensor, and offers nearest-cell queries plus
 * commands for its limbs and links. Each query scans the active entities of the cell's own family,
 * skips itself and its local neighbors, and filters by a condition. It keeps matches sorted by
 * distance in ClosestCellsList, with index-aligned distances in ClosestCellsDistances, capped at
 * Quantity. ReachClosestCells pairs those results with limbs by index, so a query must run before
 * it.
 */
#region UsingRegion
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Infection
{
    //This is the cell definition, it will be represented by
    //a central body with pseudopods arising from it.
    //Each cell has a label indicating its type.
    class Cell : DynamicalEnvironment.DynamicalCircle
    {
        //Static variables for the cell.
        public const float MinHealth = 50F;
        public const float MaxHealth = 255F;
        //Dynamic variables for the cell.
        public CellTypes CellType;
        public Texture2D CellTexture;
        public float Health;
        public bool Infected;
        /// <summary>
        /// Set true in the constructor; Infected and Health keep the C# defaults false and 0 until
        /// other code assigns them.
        /// </summary>
        public bool Alive;
        /// <summary>
        /// Filled by the query methods in ascending distance order, and entry i pairs with entry i
        /// of ClosestCellsDistances. Every query clears both lists at its start, so the next query
        /// replaces the previous result.
        /// </summary>
        public List<Cell> ClosestCellsList;
        public List<float> ClosestCellsDistances;
        /// <summary>
        /// ReachClosestCells and ReachCell pick limbs from this list by position and pair them with
        /// target cells.
        /// </summary>
        public List<Limb> LocalLimbNeighborhood;
        /// <summary>
        /// Cells in this list are skipped by every query, and ReachClosestCells also refuses them
        /// as targets.
        /// </summary>
        public List<Cell> LocalCellularNeighborhood;
        public CellularCooperatingGroup CellularCooperatingGroup1;
        public CellularBehavior CellularBehavior1;
        /// <summary>
        /// RetractAllLinks, RetractMyLinks and RetractLinks enumerate this list and hand each
        /// chosen link's bridge to the universe's limb and link generators.
        /// </summary>
        public List<CellCellLink> CellCellLinkList;
        public List<CellLimbLink> CellLimbLinkList;
        public LocalCellularCooperation LocalCellularCooperation1;
        public CellularCooperatingSystem CellularCooperatingSystem1;
        public ExternalVirusCellularSensor SensorMap;
        /// <summary>
        /// Scratch vector overwritten for each scanned cell in the queries; after a query it holds
        /// the offset to the last cell scanned, not to the nearest one.
        /// </summary>
        Vector2 CellCellVector;

        //Each Cell must have a default constructor.
        public Cell(int EntityFamilyName, 
                    Vector2 Position,
                    float Radius,
                    Texture2D CellTexture)
            : base(EntityFamilyName)
        {
            // Position and Radius are inherited from the base circle; only the family name goes
            // through the base constructor.
            this.Position = Position;
            this.Radius = Radius;
            this.CellTexture = CellTexture;
            //Initialize the lists.
            ClosestCellsList = new List<Cell>();
            ClosestCellsDistances = new List<float>();
            LocalLimbNeighborhood = new List<Limb>();
            LocalCellularNeighborhood = new List<Cell>();
            CellCellLinkList = new List<CellCellLink>();
            CellLimbLinkList = new List<CellLimbLink>();
            SensorMap = new ExternalVirusCellularSensor();
            Alive = true;
        }

        //Overrides destroy function to destroy its extensions.
        public override void DestroyEntity()
        {
            //Objects set to null...
            CellTexture = null;
            // Each list is cleared before its reference is dropped, so any other holder of the
            // same list object also sees it empty. After this method, any query or limb or link
            // command on this cell throws a NullReferenceException.
            ClosestCellsList.Clear();
            ClosestCellsList = null;
            ClosestCellsDistances.Clear();
            ClosestCellsDistances = null;
            LocalLimbNeighborhood.Clear();
            LocalLimbNeighborhood = null;
            LocalCellularNeighborhood.Clear();
            LocalCellularNeighborhood = null;
            CellularCooperatingGroup1 = null;
            CellularBehavior1 = null;
            CellCellLinkList.Clear();
            CellCellLinkList = null;
            CellLimbLinkList.Clear();
            CellLimbLinkList = null;
            LocalCellularCooperation1 = null;
            CellularCooperatingSystem1 = null;
            // The base teardown runs last, after this class has released its own references.
            base.DestroyEntity();
        }

        /// <summary>
        /// Drops the farthest entry once an insertion has put the list past Quantity.
        /// </summary>
        private void TrimClosestCells(List<Cell> ClosestCellsList, int Quantity)
        {
            // Before an insertion the list holds at most Quantity entries, so one Insert gives at
            // most Quantity + 1. A single removal at index Quantity, the farthest entry, restores
            // the cap. The distance at the same index goes too, keeping the two lists aligned.
            // Distances are always trimmed from the field, even when a caller's list is passed in.
            if (ClosestCellsList.Count > Quantity)
            {
                ClosestCellsList.RemoveAt(Quantity);
                ClosestCellsDistances.RemoveAt(Quantity);
            }
        }

        //Helper functions.
        //Gets the closest cells ordered by distance a Collection by default.
        //Healthy.
        public void GetClosestHealthyCells(int Quantity)
        {
            //This gets closest healthy cells, not only the ones that are limit candidates...
            Cell OtherCell;
            Cells CurrentCells;
            // Candidates come from the entity family named by this cell's EntityFamilyName, so
            // only cells of the same family are considered. The cast requires that family to be a
            // Cells collection.
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            // Both lists are reset here, so a call always starts from empty, and a Quantity of 0
            // leaves them empty.
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            // Only the first ActiveEntitiesCount entries of ActiveEntitiesList are scanned.
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                // Center-to-center distance with radii not subtracted; e.g. centers (0,0) and
                // (3,4) give 5.
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                // Healthy here means not infected and neither a user-controlled T cell nor a hard
                // structural cell; the overload taking a list checks only Infected.
                if (!OtherCell.Infected &&
                    OtherCell.CellType != CellTypes.USER_CONTROLLED_TCELL &&
                    OtherCell.CellType != CellTypes.HARD_STRUCTURAL_CELL)
                {
                    Inserted = false;
                    // Inserting in the middle trims the list back to Quantity; for example with
                    // Quantity 2 and entries [5, 8], inserting 3 gives [3, 5].
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        // Strict less-than places a new cell after any already listed at the same
                        // distance, so ties keep scan order. For example, with [4, 7] a new 7 is
                        // not inserted inside the loop.
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    // Reached when the new distance is not below any listed one, and the cell is
                    // appended only while the list is short of Quantity. With Quantity 3 and
                    // distances arriving 7, 4, 9, 2, the list goes [7], [4, 7], [4, 7, 9]. Then 2
                    // is inserted at 0 and 9 is trimmed, giving [2, 4, 7].
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Infected.
        public void GetClosestInfectedCells(int Quantity)
        {
            Cell OtherCell;
            Cells CurrentCells;
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                // Only the Infected flag is tested, so infected cells of any CellType qualify.
                if (OtherCell.Infected)
                {
                    Inserted = false;
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Healthy.
        public void GetClosestHealthyCells(List<Cell> ClosestCellsList, int Quantity)
        {
            // Same scan as the Quantity-only healthy query, but the cells go into the caller's
            // list, which shadows the field. Distances are still written to the field
            // ClosestCellsDistances, and the field ClosestCellsList is left untouched.
            Cell OtherCell;
            Cells CurrentCells;
            //This gets closest interpreted cells, not only the ones that are limit candidates...
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                // Only Infected is checked here, so uninfected user-controlled T cells and hard
                // structural cells are included, unlike in the Quantity-only healthy query.
                if (!OtherCell.Infected)
                {
                    Inserted = false;
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Closest infected entities.
        //Infected.
        public void GetClosestInfectedCells(List<Cell> ClosestCellsList, int Quantity)
        {
            // Matching cells go into the caller's list while distances go to the field
            // ClosestCellsDistances, so this call also replaces the distances stored by the
            // field's last query.
            Cell OtherCell;
            Cells CurrentCells;
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                if (OtherCell.Infected)
                {
                    Inserted = false;
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Not local. Cell type.
        public void GetClosestCells(CellTypes CellType, int Quantity)
        {
            //This gets closest interpreted cells, not only the ones that are limit candidates...
            Cell OtherCell;
            // Selects by exact CellType match, with no check of Infected.
            Cells CurrentCells;
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                if (OtherCell.CellType == CellType)
                {
                    Inserted = false;
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Not local. All cell types.
        public void GetClosestCells(float Reach, int Quantity)
        {
            //This gets closest interpreted cells, not only the ones that are limit candidates...
            Cell OtherCell;
            // Reach is a strict bound: a cell exactly Reach away is excluded, and a Reach of 0 or
            // less yields an empty list.
            Cells CurrentCells;
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                if (CellCellDistance < Reach)
                {
                    Inserted = false;
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Not local. Cell type.
        public void GetClosestCells(List<Cell> ClosestCellsList, CellTypes CellType, int Quantity)
        {
            //This gets closest interpreted cells, not only the ones that are limit candidates...
            Cell OtherCell;
            // Caller-list variant of the type filter; distances still go to the field
            // ClosestCellsDistances.
            Cells CurrentCells;
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                if (OtherCell.CellType == CellType)
                {
                    Inserted = false;
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Not local. All cell types.
        public void GetClosestCells(List<Cell> ClosestCellsList, float Reach, int Quantity)
        {
            //This gets closest interpreted cells, not only the ones that are limit candidates...
            Cell OtherCell;
            // Caller-list variant of the reach filter; a cell at exactly Reach is excluded here
            // too.
            Cells CurrentCells;
            CurrentCells = (Cells)CurrentUniverse.CurrentEntitySpace.EntityFamilies[EntityFamilyName];
            ClosestCellsList.Clear();
            ClosestCellsDistances.Clear();
            float CellCellDistance;
            bool Inserted;
            for (int i = 0; i < CurrentCells.ActiveEntitiesCount; i++)
            {
                OtherCell = (Cell)CurrentCells.ActiveEntitiesList[i];
                //Not itself and not a local neighbor cell.
                if (OtherCell == this || LocalCellularNeighborhood.Contains(OtherCell))
                {
                    continue;
                }
                CellCellVector.X = OtherCell.Position.X - Position.X;
                CellCellVector.Y = OtherCell.Position.Y - Position.Y;
                CellCellDistance = CellCellVector.Length();
                if (CellCellDistance < Reach)
                {
                    Inserted = false;
                    for (int j = 0; j < ClosestCellsList.Count && j < Quantity; j++)
                    {
                        if (CellCellDistance < ClosestCellsDistances.ElementAt<float>(j))
                        {
                            ClosestCellsList.Insert(j, OtherCell);
                            ClosestCellsDistances.Insert(j, CellCellDistance);
                            TrimClosestCells(ClosestCellsList, Quantity);
                            Inserted = true;
                            break;
                        }
                    }
                    if (!Inserted && ClosestCellsList.Count < Quantity)
                    {
                        ClosestCellsList.Add(OtherCell);
                        ClosestCellsDistances.Add(CellCellDistance);
                    }
                }
            }
        }

        //Removes a type of cell from the list.
        public void RemoveFromClosestCells(CellTypes CellType)
        {
            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // element into position i. For example, types [A, B, B, C] with B removed leave [A,
            // C].
            for (int i = 0; i < ClosestCellsList.Count; )
            {
                if (ClosestCellsList.ElementAt<Cell>(i).CellType == CellType)
                {
                    ClosestCellsList.RemoveAt(i);
                    continue;
                }
                i++;
            }
        }
        
        //Removes a type of cell from the list.
        //Custom.
        public void RemoveFromClosestCells(List<Cell> ClosestCellsList, CellTypes CellType)
        {
            // Works on the caller's list with the same in-place index handling as the field
            // version.
            for (int i = 0; i < ClosestCellsList.Count; )
            {
                if (ClosestCellsList.ElementAt<Cell>(i).CellType == CellType)
                {
                    ClosestCellsList.RemoveAt(i);
                    continue;
                }
                i++;
            }
        }

        //Makes the limbs reach the closest cells.
        public void ReachClosestCells()
        {
            // Limb i is sent to the i-th closest cell, so the count is capped by the shorter list.
            // With 3 limbs and 5 listed cells only the 3 nearest are targeted, and limbs beyond
            // the list length keep their state.
            int LimbsQuantity = System.Math.Min(LocalLimbNeighborhood.Count, ClosestCellsList.Count);
            for (int i = 0; i < LimbsQuantity; i++)
            {
                // A listed cell may have joined the local neighborhood since the query ran; such a
                // target is skipped and its limb is left as it was.
                if (!LocalCellularNeighborhood.Contains(ClosestCellsList.ElementAt<Cell>(i)))
                {
                    LocalLimbNeighborhood.ElementAt<Limb>(i).LimbBehavior1.LimbBehaviorState = 
                        LimbBehaviorStates.REACHING;
                    LocalLimbNeighborhood.ElementAt<Limb>(i).LimbBehavior1.DestinationCell = 
                        ClosestCellsList.ElementAt<Cell>(i);
                }
            }
        }
        //Makes a cell link this particular cell to another particular cell, not necessarily new.
        public void ReachCell(Cell Cell1)
        {
            // With no limbs nothing changes; the request is not kept for later.
            if (LocalLimbNeighborhood.Count == 0)
            {
                return;
            }
            for (int i = 0; i < LocalLimbNeighborhood.Count; i++)
            {
                // Only the first limb not already reaching is redirected, so one call sets at most
                // one limb, replacing its previous destination. If every limb is reaching, Cell1
                // is ignored.
                if (LocalLimbNeighborhood.ElementAt<Limb>(i).LimbBehavior1.LimbBehaviorState !=
                    LimbBehaviorStates.REACHING)
                {
                    LocalLimbNeighborhood.ElementAt<Limb>(i).LimbBehavior1.LimbBehaviorState =
                        LimbBehaviorStates.REACHING;
                    LocalLimbNeighborhood.ElementAt<Limb>(i).LimbBehavior1.DestinationCell =
                        Cell1;
                    return;
                }
            }
        }
        //Makes all cells refuse self linking.
        public void RetractAllLinks()
        {
            // For every link, the limb holding its bridge is retracted before the bridge itself is
            // destroyed, both through the current universe's generators. The universe must be a
            // CellularUniverse for the cast to succeed.
            foreach (CellCellLink Link in CellCellLinkList)
            {
                ((CellularUniverse)CurrentUniverse).LimbGenerator1.RetractLimb(this, Link.CellCellPlasmaBridge1);
                ((CellularUniverse)CurrentUniverse).LinkGenerator1.DestroyBridge(Link.CellCellPlasmaBridge1);
            }
        }
        /// <summary>
        /// Same steps as RetractAllLinks, but only for links whose Cell1 is this cell; links where
        /// this cell is the other end stay.
        /// </summary>
        public void RetractMyLinks()
        {
            foreach (CellCellLink Link in CellCellLinkList)
            {
                if (Link.Cell1 == this)
                {
                    ((CellularUniverse)CurrentUniverse).LimbGenerator1.RetractLimb(this, Link.CellCellPlasmaBridge1);
                    ((CellularUniverse)CurrentUniverse).LinkGenerator1.DestroyBridge(Link.CellCellPlasmaBridge1);
                }
            }
        }
        //Makes all cells refuse self linking by type.
        public void RetractLinks(CellCellPlasmaBridgeTypes CellCellPlasmaBridgeType)
        {
            foreach (CellCellLink Link in CellCellLinkList)
            {
                // Links are chosen by their bridge's type rather than by which end this cell is.
                if (Link.CellCellPlasmaBridge1.CellCellPlasmaBridgeType == CellCellPlasmaBridgeType)
                {
                    ((CellularUniverse)CurrentUniverse).LimbGenerator1.RetractLimb(this, Link.CellCellPlasmaBridge1);
                    ((CellularUniverse)CurrentUniverse).LinkGenerator1.DestroyBridge(Link.CellCellPlasmaBridge1);
                }
            }
        }
        //Makes the limbs hold its position.
        public void HoldLimbs()
        {
            // Sets every limb to SEARCHING and clears its target, which undoes any REACHING set by
            // ReachCell or ReachClosestCells.
            foreach (Limb ListedLimb in LocalLimbNeighborhood)
            {
                ListedLimb.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.SEARCHING;
                ListedLimb.LimbBehavior1.DestinationCell = null;
            }
        }
        //Makes the limbs retract.
        public void RetractLimbs()
        {
            // Sets every limb to RETRACTING and clears its target.
            foreach (Limb ListedLimb in LocalLimbNeighborhood)
            {
                ListedLimb.LimbBehavior1.LimbBehaviorState = LimbBehaviorStates.RETRACTING;
                ListedLimb.LimbBehavior1.DestinationCell = null;
            }
        }
    }
}
