/*
 * Resolves contacts between each pair of active cells once per call. Pairs far apart on either
 * axis are skipped cheaply. For the rest, a shared CircleCircleIntersectionGeometry gives
 * RadialDistance and RadiusSum, which pick one of three outcomes: overlap, a thin touch band
 * Surface wide, or no contact. In both contact outcomes the pair's cell types decide whether one
 * cell or both are pushed apart and have their motion changed, and healthy cluster or accumulator
 * cells may first ask the universe's LinkGenerator1 for a plasma bridge. After any push, a moved
 * confined or accumulator cell has its behavior's Core set to its new position.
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
using Microsoft.Xna.Framework.Storage;
using HiveMind1;
namespace Infection
{
    /// <summary>
    /// This class implements the binary collision model between cells: overlapping cells are separated, their speeds are updated and plasma bridges may be created between them.
    /// </summary>
    internal class CellCellCollisions : BinaryCollisionModel
    {
        /// <summary>
        /// Width of the contact band just outside touching circles, in the same units as Position
        /// and Radius; it also widens the bounding test and is passed to every separation call.
        /// </summary>
        const float Surface = 2;
        /// <summary>
        /// The pair under test, overwritten on each inner step; nothing about a pair is kept
        /// between calls.
        /// </summary>
        private Cell Cell1, Cell2;
        /// <summary>
        /// One geometry object serves every pair, so each pair must be loaded into it and computed
        /// before its RadialDistance or RadiusSum are read.
        /// </summary>
        private CircleCircleIntersectionGeometry CollisionGeometry;

        /// <summary>
        /// CellCellCollisions: constructor that simply does all the basic initializations.
        /// </summary>
        public CellCellCollisions()
            : base((int)Cellular_Universe_Entities.CELLS, (int)Cellular_Universe_Entities.CELLS)
        {
            // Built once here and reused by every call of ManageCollisions.
            CollisionGeometry = new CircleCircleIntersectionGeometry();
        }

        /// <summary>
        /// ManageCollisions: it controls the behavior of collisions for the two Cell families... depending on their types, they will have a specified model of action
        /// </summary>
        public override void ManageCollisions()
        {
            // With no active cell in either family there is no pair to test, so the loops are
            // skipped.
            if (EntityFamily1Reference.ActiveEntitiesCount == 0 || EntityFamily2Reference.ActiveEntitiesCount == 0)
            {
                return;
            }
            // The constructor names CELLS for both families, so the inner loop starts at i + 1.
            // Each unordered pair is visited once and no cell is tested against itself: with 4
            // active cells the pairs are (0,1), (0,2), (0,3), (1,2), (1,3), (2,3), six in all.
            for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++)
            {
                Cell1 = (Cell)EntityFamily1Reference.ActiveEntitiesList[i];
                for (int j = i + 1; j < EntityFamily2Reference.ActiveEntitiesCount; j++)
                {
                    // Cell1 always has the lower list index, so which cell a branch below moves
                    // depends on list order as well as on type.
                    Cell2 = (Cell)EntityFamily2Reference.ActiveEntitiesList[j];
                    
                    // A cheap axis-aligned bounding test skips the exact circle geometry for pairs
                    // far apart on either axis; the Surface band below is kept in.
                    if ((Math.Abs(Cell1.Position.X - Cell2.Position.X) > Cell1.Radius+ Cell2.Radius + Surface) || (Math.Abs(Cell1.Position.Y - Cell2.Position.Y) > Cell1.Radius + Cell2.Radius + Surface))
                    {
                        continue;
                    }
                    
                    // Loads both cells' positions and radii into the shared geometry by ref.
                    CollisionGeometry.SetReferentialGeometry(ref Cell1.Position, ref Cell1.Radius, ref Cell2.Position, ref Cell2.Radius);
                    // Computes this pair's distance and radius sum; the tests below read only
                    // these results.
                    CollisionGeometry.ComputeBinaryGeometry();
                    // Overlap case: the centers are closer than the sum of radii, e.g. radii 10
                    // and 12 with centers 21 apart.
                    if (CollisionGeometry.RadialDistance < CollisionGeometry.RadiusSum)
                    {

                        // When Cell2 is hard, moving or not, only Cell1 is pushed out and
                        // reflected, whatever Cell1's type; two overlapping hard cells are
                        // therefore resolved by moving the lower-index one.
                        if ((Cell2.CellType == CellTypes.HARD_MOVING_STRUCTURAL_CELL) || (Cell2.CellType == CellTypes.HARD_STRUCTURAL_CELL))
                        {
                            Transformations.SeparateCircle1(CollisionGeometry, ref Cell1.Position, Surface);
                            // Only Cell1's speed is reflected off the contact; Cell2's speed is
                            // left as it was.
                            Transformations.ReflectSpeedCircle1(CollisionGeometry, ref Cell1.Speed);
                            // Confined and accumulator cells both keep a Core in a
                            // ConfinedCellBehavior, reset here to the pushed cell's new position.
                            if (Cell1.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                            else if (Cell1.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                        }
                        else if ((Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL)||(Cell1.CellType == CellTypes.HARD_MOVING_STRUCTURAL_CELL)||(Cell1.CellType == CellTypes.HARD_STRUCTURAL_CELL))
                        {
                            // Reached only when Cell2 is not hard: a user-controlled T cell or
                            // hard cell at the lower index then stays put, and only Cell2 is
                            // pushed and reflected.
                            Transformations.SeparateCircle2(CollisionGeometry, ref Cell2.Position, Surface);
                            Transformations.ReflectSpeedCircle2(CollisionGeometry, ref Cell2.Speed);
                            // Only Cell2 has moved, so only its Core may need resetting.
                            if (Cell2.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                            else if (Cell2.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                        }
                        else
                        {

                            // Two cluster cells not yet neighbors get a bidirectional bridge.
                            // LocalCellularNeighborhood is the list CellCellLink adds its two
                            // cells to and removes them from, so the Contains test stops a second
                            // bridge while a link joins them.
                            if ((Cell1.CellType == CellTypes.CLUSTER_HEALTHY_CELL) && (Cell2.CellType == CellTypes.CLUSTER_HEALTHY_CELL) && (!Cell1.LocalCellularNeighborhood.Contains(Cell2)))
                            {
                                ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Cell1, Cell2, CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION);
                            }
                            else if ((Cell1.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell2.CellType != CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell2.CellType != CellTypes.CLUSTER_HEALTHY_CELL) && (Cell2.CellType != CellTypes.MOVER_HEALTHY_CELL) && (Cell2.CellType != CellTypes.SOFT_STRUCTURAL_CELL) && (!Cell2.Infected))
                            {
                                // An accumulator links to an uninfected cell of any type but
                                // accumulator, cluster, mover or soft structural, and only while
                                // it has fewer than nine neighbors: with eight it may take one
                                // more, with nine it takes none.
                                if ((Cell1.LocalCellularNeighborhood.Count() < 9) && !Cell1.LocalCellularNeighborhood.Contains(Cell2))
                                {
                                    ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Cell1, Cell2, CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION);
                                }
                            }
                            else if ((Cell2.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell1.CellType != CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell1.CellType != CellTypes.CLUSTER_HEALTHY_CELL) && (Cell1.CellType != CellTypes.MOVER_HEALTHY_CELL) && (Cell1.CellType != CellTypes.SOFT_STRUCTURAL_CELL) && (!Cell1.Infected))
                            {
                                // Mirror of the case above for an accumulator at the higher index;
                                // the arguments are swapped so the accumulator is passed first to
                                // GeneratePlasmaBridge.
                                if ((Cell2.LocalCellularNeighborhood.Count() < 9) && !Cell2.LocalCellularNeighborhood.Contains(Cell1))
                                {
                                    ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Cell2, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION);
                                }
                            }

                            // Bridge or not, both cells are then pushed apart, so a new bridge
                            // never replaces the physical response.
                            Transformations.SeparateCircles(CollisionGeometry, ref Cell1.Position, ref Cell2.Position, Surface);
                            // Both speeds change here, unlike the one-sided reflections of the
                            // hard-cell branches.
                            Transformations.ElasticCollisionCircles(CollisionGeometry, ref Cell1.Speed, ref Cell2.Speed);
                            // Both cells may have moved, so each one's Core is checked in its own
                            // if rather than chained across cells.
                            if (Cell1.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                            else if (Cell1.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                            if (Cell2.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                            else if (Cell2.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                        }
                    }

                    else if (CollisionGeometry.RadialDistance < CollisionGeometry.RadiusSum + Surface)
                    {

                        // Touch band: the distance lies from RadiusSum up to RadiusSum + Surface.
                        // With radii 10 and 12 and Surface 2, distances from 22 up to but not
                        // including 24 fall here, and from 24 on nothing happens.
                        if ((Cell2.CellType == CellTypes.HARD_MOVING_STRUCTURAL_CELL) || (Cell2.CellType == CellTypes.HARD_STRUCTURAL_CELL))
                        {
                            // The same type rules as in the overlap case pick which cell moves.
                            // Here the moved cell's speed goes through a surface collision that
                            // also takes its acceleration, instead of a reflection.
                            Transformations.SeparateCircle1(CollisionGeometry, ref Cell1.Position, Surface);
                            // Updates Cell1's Acceleration and Speed together; Cell2 is left as it
                            // is.
                            Transformations.SurfaceCollisionCircle(CollisionGeometry, ref Cell1.Acceleration, ref Cell1.Speed);
                            if (Cell1.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                            else if (Cell1.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                        }
                        else if ((Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL) || (Cell1.CellType == CellTypes.HARD_MOVING_STRUCTURAL_CELL) || (Cell1.CellType == CellTypes.HARD_STRUCTURAL_CELL))
                        {
                            // Only Cell2 is separated. The single-pair SurfaceCollisionCircles
                            // overload then updates its acceleration and speed.
                            Transformations.SeparateCircle2(CollisionGeometry, ref Cell2.Position, Surface);
                            Transformations.SurfaceCollisionCircles(CollisionGeometry, ref Cell2.Acceleration, ref Cell2.Speed);
                            if (Cell2.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                            else if (Cell2.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                        }
                        else
                        {
                            // The bridge rules repeat those of the overlap case, so a bridge can
                            // form as soon as two cells come within Surface of touching.
                            if ((Cell1.CellType == CellTypes.CLUSTER_HEALTHY_CELL) && (Cell2.CellType == CellTypes.CLUSTER_HEALTHY_CELL) && (!Cell1.LocalCellularNeighborhood.Contains(Cell2)))
                            {
                                ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Cell1, Cell2, CellCellPlasmaBridgeTypes.HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION);
                            }
                            else if ((Cell1.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell2.CellType != CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell2.CellType != CellTypes.CLUSTER_HEALTHY_CELL) && (Cell2.CellType != CellTypes.MOVER_HEALTHY_CELL) && (Cell2.CellType != CellTypes.SOFT_STRUCTURAL_CELL) && (!Cell2.Infected))
                            {
                                // The same limit of fewer than nine neighbors holds here.
                                if ((Cell1.LocalCellularNeighborhood.Count() < 9) && !Cell1.LocalCellularNeighborhood.Contains(Cell2))
                                {
                                    ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Cell1, Cell2, CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION);
                                }
                            }
                            else if ((Cell2.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell1.CellType != CellTypes.ACCUMULATOR_HEALTHY_CELL) && (Cell1.CellType != CellTypes.CLUSTER_HEALTHY_CELL) && (Cell1.CellType != CellTypes.MOVER_HEALTHY_CELL) && (Cell1.CellType != CellTypes.SOFT_STRUCTURAL_CELL) && (!Cell1.Infected))
                            {
                                // Mirrored again, so the accumulator is passed first.
                                if ((Cell2.LocalCellularNeighborhood.Count() < 9) && !Cell2.LocalCellularNeighborhood.Contains(Cell1))
                                {
                                    ((CellularUniverse)CurrentUniverse).LinkGenerator1.GeneratePlasmaBridge(Cell2, Cell1, CellCellPlasmaBridgeTypes.HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION);
                                }
                            }
                            // Both cells are separated. The two-pair SurfaceCollisionCircles
                            // overload then updates accelerations and speeds of both.
                            Transformations.SeparateCircles(CollisionGeometry, ref Cell1.Position, ref Cell2.Position, Surface);
                            Transformations.SurfaceCollisionCircles(CollisionGeometry, ref Cell1.Acceleration, ref Cell1.Speed, ref Cell2.Acceleration, ref Cell2.Speed);
                            // Each moved confined or accumulator cell gets its Core reset in its
                            // own check, Cell1 here and Cell2 below.
                            if (Cell1.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                            else if (Cell1.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.X = Cell1.Position.X;
                                ((ConfinedCellBehavior)Cell1.CellularBehavior1).Core.Y = Cell1.Position.Y;
                            }
                            if (Cell2.CellType == CellTypes.CONFINED_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                            else if (Cell2.CellType == CellTypes.ACCUMULATOR_HEALTHY_CELL)
                            {
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.X = Cell2.Position.X;
                                ((ConfinedCellBehavior)Cell2.CellularBehavior1).Core.Y = Cell2.Position.Y;
                            }
                        }
                    }

                    else
                    {   // no collision
                    }
                }
            }
        }
    }
}
