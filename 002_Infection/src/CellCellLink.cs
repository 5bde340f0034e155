using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
namespace Infection
{
    using HiveMind1;
    // Class CellCellLink - Infection
    // Version 3.1: Added references to CellCellPlasmaBridge;  - 17/08/09.
    // Version 3.0: Basic skeleton creation;
    
   
    
    /// <summary>
    /// This class is to handle plasma bridges between cells, the one to be shown
    /// </summary>
    internal class CellCellLink : BinaryLink
    {
        //=====Properties

        public bool HardDistance;
        public bool ElasticDistance;
        public bool HardAngle;
        public bool ElasticAngle;
        public bool Absorption;
        public bool Infection;
        public bool Heal;
        public bool Unidirectional;
        public bool Bidirectional;

        public float NeutralDistance;
        public float Elasticity;
        public float AbsortionSpeed;
        public float FeedingSpeed;
        public float InfectionSpeed;
        public float HealingSpeed;
        public Cell Cell1;
        public Cell Cell2;
        public CellCellPlasmaBridge CellCellPlasmaBridge1;

        /// <summary>
        /// The link registers itself in both cells and ties itself to the bridge. Each cell then
        /// lists the other as a neighbor, which the collision code uses to avoid linking the same
        /// pair twice.
        /// </summary>
        public CellCellLink(int ProcessFamilyName, Cell Cell1, Cell Cell2, CellCellPlasmaBridge CellCellPlasmaBridge1) : base(ProcessFamilyName, Cell1, Cell2, CellCellPlasmaBridge1)
        {
            this.Cell1 = Cell1;
            this.Cell2 = Cell2;
            this.CellCellPlasmaBridge1 = CellCellPlasmaBridge1;
            CellCellPlasmaBridge1.Cell1 = Cell1;
            CellCellPlasmaBridge1.Cell2 = Cell2;
            CellCellPlasmaBridge1.CellCellLink1 = this;
            // The lists are not checked, so constructing a second link for the same pair would add
            // duplicate entries.
            Cell1.CellCellLinkList.Add(this);
            Cell1.LocalCellularNeighborhood.Add(Cell2);
            Cell2.CellCellLinkList.Add(this);
            Cell2.LocalCellularNeighborhood.Add(Cell1);
        }
        /// <summary>
        /// This function prepares data structures to be destroyed or reused, inherited from its parent type.
        /// </summary>
        /// <remarks>
        /// Version 2: Always call base after freeing other data;  - 4/3/09.
        /// </remarks>
        public override void DestroyProcess()
        {
            // The bridge's back-reference is cleared before the link's own reference, so the
            // bridge no longer points at a released link.
            CellCellPlasmaBridge1.CellCellLink1 = null;
            CellCellPlasmaBridge1 = null;
            // The cells are unregistered before the fields are nulled, because the removal needs
            // both cells.
            Cell1.CellCellLinkList.Remove(this);
            Cell1.LocalCellularNeighborhood.Remove(Cell2);
            Cell2.CellCellLinkList.Remove(this);
            Cell2.LocalCellularNeighborhood.Remove(Cell1);
            Cell1 = null;
            Cell2 = null;
            // Base is called last, after the link data is released.
            base.DestroyProcess();
        }
    }
}
