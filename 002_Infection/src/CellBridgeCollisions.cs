/*
 * Resolves collisions between living cells and plasma bridges that the cell is not linked to.
 * ManageCollisions tests every active cell against every active bridge. A cheap bounding-box test
 * comes first, then a circle/segment geometry test. Each accepted contact gets a response chosen
 * by two things: how deep it is, and the bridge and cell types. The response either moves only the
 * cell, breaks the bridge, pushes the bridge's two end cells, or moves all three. The pair fields,
 * the geometry object and the bounding-box vectors are scratch state, reused and overwritten for
 * every pair, so they only mean something during a ManageCollisions call.
 */
using DynamicalEnvironment;
using HiveMind1;
using Microsoft.Xna.Framework;

namespace Infection
{
    /// <summary>
    /// CellBridgeCollisions defines collision management between cells
    /// and plasma bridges in a cellular universe.
    /// </summary>
    class CellBridgeCollisions : BinaryCollisionModel
    {
        /// <summary>
        /// Current pair under test. Both are overwritten on every loop pass and keep the last pair
        /// after ManageCollisions returns.
        /// </summary>
        Cell Cell1;
        CellCellPlasmaBridge CellCellPlasmaBridge1;

        /// <summary>
        /// CollisionGeometry computes circle/segment collision
        /// geometry between a cell and a bridge.
        /// </summary>
        CircleSegmentIntersectionGeometry CollisionGeometry;

        /// <summary>
        /// Collision area bounding box variables, maintained separated to avoid creating new vectors.
        /// </summary>
        Vector2 CollisionPossibleCenter;
        /// <summary>
        /// Half of the bridge's extent on each axis, measured from its endpoints only. The bridge
        /// width is not part of the box.
        /// </summary>
        Vector2 CollisionPossibleLenght;

        /// <summary>
        /// Family order matters: family 1 must hold Cell entities and family 2 must hold
        /// CellCellPlasmaBridge entities, because ManageCollisions casts them that way.
        /// </summary>
        public CellBridgeCollisions()
            : base((int)Cellular_Universe_Entities.CELLS, (int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES)
        {
            // One geometry instance is shared by all pairs. It must be reset through
            // SetReferentialGeometry before each ComputeBinaryGeometry.
            CollisionGeometry = new CircleSegmentIntersectionGeometry();
        }

        public override void ManageCollisions()
        {
            // With either family empty there is no pair to test, so both loops are skipped.
            if (EntityFamily1Reference.ActiveEntitiesCount == 0 || EntityFamily2Reference.ActiveEntitiesCount == 0)
            {
                return;
            }
            for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++)
            {
                /// Goes over all cells in cell family 1, but only detects collisions of living cells.
                Cell1 = (Cell)EntityFamily1Reference.ActiveEntitiesList[i];
                // Dead cells are skipped before the inner loop, so they are never tested against
                // any bridge. Bridges are not filtered by liveness here.
                if (!Cell1.Alive)
                {
                    continue;
                }

                for (int j = 0; j < EntityFamily2Reference.ActiveEntitiesCount; j++)
                {
                    CellCellPlasmaBridge1 = (CellCellPlasmaBridge)EntityFamily2Reference.ActiveEntitiesList[j];

                    /// Primary bounding box collision detection for initial collision filtering.
                    CollisionPossibleCenter.X = (CellCellPlasmaBridge1.P1.X + CellCellPlasmaBridge1.P2.X) / 2;
                    // Example: P1.X = 0 and P2.X = 10 give a center of 5 and a half-length of 5. A
                    // cell at X = 20 with radius 4 has |20 - 5| = 15 > 4 + 5, so the pair is
                    // rejected.
                    CollisionPossibleLenght.X = System.Math.Abs(CellCellPlasmaBridge1.P2.X - CellCellPlasmaBridge1.P1.X) / 2;
                    // The X test runs before the Y values are even computed, so pairs far apart on
                    // X cost no Y work.
                    if (System.Math.Abs(Cell1.Position.X - CollisionPossibleCenter.X) > Cell1.Radius + CollisionPossibleLenght.X)
                    {
                        continue;
                    }
                    // Same test on the Y axis. Only pairs whose boxes overlap on both axes reach
                    // the geometry test.
                    CollisionPossibleCenter.Y = (CellCellPlasmaBridge1.P1.Y + CellCellPlasmaBridge1.P2.Y) / 2;
                    CollisionPossibleLenght.Y = System.Math.Abs(CellCellPlasmaBridge1.P2.Y - CellCellPlasmaBridge1.P1.Y) / 2;
                    // A cell near a diagonal bridge can pass both axis tests yet still miss the
                    // segment. The geometry test below settles that case.
                    if (System.Math.Abs(Cell1.Position.Y - CollisionPossibleCenter.Y) > Cell1.Radius + CollisionPossibleLenght.Y)
                    {
                        continue;
                    }

                    /// Detects cell/bridge collisions only between cells and bridges they are not linked to,
                    /// ignoring bridges whose first cell is the user controlled cell.
                    if (!Cell1.CellCellLinkList.Contains(CellCellPlasmaBridge1.CellCellLink1)
                            && (CellCellPlasmaBridge1.Cell1.CellType != CellTypes.USER_CONTROLLED_TCELL))
                    {
                        /// Updates cell/bridge segment collision geometry, computes it
                        /// and then performs collision with rejection, acceleration transmission
                        /// and collision threads.
                        float RefRadius = Cell1.Radius + CellCellPlasmaBridge1.Width / 2;
                        // The circle is enlarged by half the bridge width so the bridge can be
                        // treated as a thin segment. For example, radius 10 and width 6 give 13.
                        // RefRadius is a local because the call takes its arguments by ref.
                        CollisionGeometry.SetReferentialGeometry(ref Cell1.Position,
                            ref RefRadius, ref CellCellPlasmaBridge1.P1, ref CellCellPlasmaBridge1.P2);
                        // Fills IntersectionDistance, SegmentDistance and SegmentScalar, which the
                        // acceptance test and depth choice below read.
                        CollisionGeometry.ComputeBinaryGeometry();
                        // Contacts within one bridge width of either end of the segment, as the
                        // geometry measures it, are ignored. For example, SegmentScalar 100 and
                        // Width 6 accept SegmentDistance from 6 to 94. When SegmentScalar is less
                        // than twice the width, nothing is accepted.
                        if (CollisionGeometry.IntersectionDistance >= 0
                            && CollisionGeometry.SegmentDistance >= CellCellPlasmaBridge1.Width
                            && CollisionGeometry.SegmentDistance <= CollisionGeometry.SegmentScalar - CellCellPlasmaBridge1.Width)
                        {
                            /// Collision treatment for deep intersections.
                            if (CollisionGeometry.IntersectionDistance > 2)
                            {
                                // Vibration happens only for deep hits on the user-controlled
                                // cell. The arguments are passed unchanged to the input manager.
                                if (Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL)
                                {
                                    ((InputManager)CurrentUniverse.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Vibrate(10, 0.3f);
                                }
                                // The bridge type is tested before the cell type. So a hard
                                // structural cell that hits a structural bridge is separated and
                                // reflected, and the bridge is not broken.
                                if (CellCellPlasmaBridge1.CellCellPlasmaBridgeType == CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE)
                                {
                                    /// Structural bridges reflect the cell.
                                    Transformations.SeparateCircle(CollisionGeometry, ref Cell1.Position, 2);
                                    // Separation runs before reflection, and both read the same
                                    // geometry; nothing is recomputed after the cell moves. Only
                                    // the cell changes here, not the bridge's cells.
                                    Transformations.ReflectSpeedCircle(CollisionGeometry, ref Cell1.Speed);
                                }
                                else if (Cell1.CellType == CellTypes.HARD_STRUCTURAL_CELL)
                                {
                                    /// Hard structural cells break bridges, retracting their limbs.
                                    if (CollisionGeometry.IntersectionDistance > CellCellPlasmaBridge1.Width
                                        && CellCellPlasmaBridge1.CellCellPlasmaBridgeType != CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE)
                                    {
                                        // The breaking sound plays only when the bridge center is
                                        // inside the drawing zone. Limb retraction, bridge
                                        // destruction and particles happen either way.
                                        if (CurrentUniverse.Drawings.InsideDrawingZone(ref CellCellPlasmaBridge1.Center))
                                        {
                                            ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateBreakingSound();
                                        }
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.RetractLimbs(CellCellPlasmaBridge1);
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.DestroyBridge(CellCellPlasmaBridge1);

                                        /// Particle generation is referential to the cellular universe.
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellPlasmaBridge1.Center,
                                            CellCellPlasmaBridge1.Width / 2.5f, 4, false);
                                    }
                                    else
                                    {
                                        /// Pushes the bridge cells away, reflecting their speed.
                                        Transformations.SeparateSegment(CollisionGeometry, ref CellCellPlasmaBridge1.Cell1.Position,
                                            ref CellCellPlasmaBridge1.Cell2.Position, 2);
                                        // Only the two bridge end cells are moved and reflected.
                                        // The hard structural cell keeps its position and speed.
                                        Transformations.ReflectSpeedSegment(CollisionGeometry,
                                            ref CellCellPlasmaBridge1.Cell1.Speed, ref CellCellPlasmaBridge1.Cell2.Speed);
                                    }
                                }
                                else
                                {
                                    /// Passes collision velocity both to bridge cells and to cell.
                                    Transformations.SeparateCircleSegment(CollisionGeometry, ref Cell1.Position,
                                        ref CellCellPlasmaBridge1.Cell1.Position, CellCellPlasmaBridge1.Cell1.Radius,
                                        ref CellCellPlasmaBridge1.Cell2.Position, CellCellPlasmaBridge1.Cell2.Radius, 2);
                                    // All three positions are separated first, then speeds are
                                    // exchanged elastically. The bridge end cells' radii are
                                    // passed; Cell1's radius is not.
                                    Transformations.ElasticCollisionCircleSegment(CollisionGeometry,
                                        ref Cell1.Speed, ref CellCellPlasmaBridge1.Cell1.Speed,
                                        CellCellPlasmaBridge1.Cell1.Radius, ref CellCellPlasmaBridge1.Cell2.Speed,
                                        CellCellPlasmaBridge1.Cell2.Radius);
                                }
                            }
                            else
                            {
                                /// Collision treatment for shallow intersections.
                                if (CellCellPlasmaBridge1.CellCellPlasmaBridgeType == CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE)
                                {
                                    /// Structural bridges permit cell acceleration transfer.
                                    Transformations.SeparateCircle(CollisionGeometry, ref Cell1.Position, 2);
                                    // Shallow contact with a structural bridge moves only Cell1's
                                    // position. The surface response is then given Cell1's
                                    // acceleration and speed together with both end cells'
                                    // accelerations.
                                    Transformations.SurfaceCollisionCircleSegment(CollisionGeometry, ref Cell1.Acceleration, ref Cell1.Speed,
                                            ref CellCellPlasmaBridge1.Cell1.Acceleration,
                                            CellCellPlasmaBridge1.Cell1.Radius, ref CellCellPlasmaBridge1.Cell2.Acceleration,
                                            CellCellPlasmaBridge1.Cell2.Radius);
                                }
                                else if (Cell1.CellType == CellTypes.HARD_STRUCTURAL_CELL)
                                {
                                    /// Hard structural cells break bridges, retracting their limbs.
                                    if (CollisionGeometry.IntersectionDistance > CellCellPlasmaBridge1.Width && CellCellPlasmaBridge1.CellCellPlasmaBridgeType != CellCellPlasmaBridgeTypes.HEALTHY_HARD_DISTANCE)
                                    {
                                        ((CellularUniverse)CurrentUniverse).LimbGenerator1.RetractLimbs(CellCellPlasmaBridge1);
                                        ((CellularUniverse)CurrentUniverse).LinkGenerator1.DestroyBridge(CellCellPlasmaBridge1);

                                        /// Particle generation is referential to the cellular universe.
                                        ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(CellCellPlasmaBridge1.Center,
                                            CellCellPlasmaBridge1.Width / 2.5f, 4, false);
                                    }
                                    else
                                    {
                                        /// Pushes the bridge cells away, reflecting their speed.
                                        Transformations.SeparateSegment(CollisionGeometry, ref CellCellPlasmaBridge1.Cell1.Position,
                                            ref CellCellPlasmaBridge1.Cell2.Position, 2);
                                        // This branch runs when the bridge is
                                        // healthy-hard-distance or the depth does not exceed the
                                        // width. Because this path already has
                                        // IntersectionDistance of 2 or less, only bridges narrower
                                        // than 2 can be broken in the shallow case, and here no
                                        // sound is played.
                                        Transformations.ReflectSpeedSegment(CollisionGeometry,
                                            ref CellCellPlasmaBridge1.Cell1.Speed, ref CellCellPlasmaBridge1.Cell2.Speed);
                                    }
                                }
                                else
                                {
                                    /// Passes collision acceleration both to bridge cells and to cell.
                                    Transformations.SeparateCircleSegment(CollisionGeometry, ref Cell1.Position,
                                        ref CellCellPlasmaBridge1.Cell1.Position, CellCellPlasmaBridge1.Cell1.Radius,
                                        ref CellCellPlasmaBridge1.Cell2.Position, CellCellPlasmaBridge1.Cell2.Radius, 2);
                                    // Same separation as the deep case, but the surface response
                                    // works on accelerations instead of an elastic exchange of
                                    // speeds.
                                    Transformations.SurfaceCollisionCircleSegment(CollisionGeometry, ref Cell1.Acceleration, ref Cell1.Speed,
                                            ref CellCellPlasmaBridge1.Cell1.Acceleration,
                                            CellCellPlasmaBridge1.Cell1.Radius, ref CellCellPlasmaBridge1.Cell2.Acceleration,
                                            CellCellPlasmaBridge1.Cell2.Radius);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
