using System;
using HiveMind1;

namespace Infection
{
    /// <summary>
    /// Specializes BinaryCollisionModel for collisions between Projectiles and Bridges.
    /// </summary>
    class ProjectileBridgeCollisions : BinaryCollisionModel
    {
        // References

        /// <summary>
        /// Reference to the Projectile.
        /// </summary>
        private Projectile Projectile1;

        /// <summary>
        /// Reference to the CellCellPlasmaBridge.
        /// </summary>
        private CellCellPlasmaBridge CellCellPlasmaBridge1;

        /// <summary>
        /// Reference to the CircleSegmentIntersectionGeometry for collision computation.
        /// </summary>
        private CircleSegmentIntersectionGeometry CollisionGeometry;

        /// <summary>
        /// Center vector of the possible collision areas.
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 CollisionPossibleCenter;

        /// <summary>
        /// Auxiliary vector for computing possible collisions.
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 CollisionPossibleLenght;

        /// <summary>
        /// The half width of the CellCellPlasmaBridge used as the collision distance.
        /// </summary>
        private float CircleSegmentDistance;

        // Constructor

        /// <summary>
        /// Constructor of ProjectileBridgeCollisions.
        /// </summary>
        public ProjectileBridgeCollisions() : base((int)Cellular_Universe_Entities.PROJECTILES,(int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES) 
        {
            // Create CollisionGeometry;
            CollisionGeometry = new CircleSegmentIntersectionGeometry();
        }

        // Other methods

        /// <summary>
        /// Specializes the ManageCollisions method for Projectiles and Bridges.
        /// </summary>
        public override void ManageCollisions()
        {
            // Check for void entity families
            if (EntityFamily1Reference.ActiveEntitiesCount == 0 || EntityFamily2Reference.ActiveEntitiesCount == 0)
            {
                // With no projectiles or no bridges there is nothing to test.
                return;
            }

            // OBS_01: Collision detection must always start with the projectiles to improve performance

            // Check for collisions between Projectiles and CellCellPlasmaBridges
            for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++)
            {
                // Projectiles form the outer loop, so dead ones are skipped before any bridge is
                // tested.
                Projectile1 = (Projectile)EntityFamily1Reference.ActiveEntitiesList[i];

                // Check if projectile is alive
                if (!Projectile1.Alive)
                {
                    continue;
                }

                for (int j = 0; j < EntityFamily2Reference.ActiveEntitiesCount; j++)
                {
                    // A projectile spent on an earlier bridge cuts no more.
                    if (!Projectile1.Alive)
                    {
                        break;
                    }
                    CellCellPlasmaBridge1 = (CellCellPlasmaBridge)EntityFamily2Reference.ActiveEntitiesList[j];

                    // A cheap bounding-box test on the x axis comes first, using the bridge's
                    // midpoint and half extent widened by the projectile radius. The y axis is
                    // tested only if x passes.
                    CollisionPossibleCenter.X = (CellCellPlasmaBridge1.P1.X + CellCellPlasmaBridge1.P2.X)/2;
                    CollisionPossibleLenght.X = Math.Abs(CellCellPlasmaBridge1.P2.X - CellCellPlasmaBridge1.P1.X) / 2;

                    // Check possible collision in the x axis
                    if (Math.Abs(Projectile1.Position.X - CollisionPossibleCenter.X) > Projectile1.Radius + CollisionPossibleLenght.X)
                    {
                        continue;
                    }

                    CollisionPossibleCenter.Y =  (CellCellPlasmaBridge1.P1.Y + CellCellPlasmaBridge1.P2.Y)/2;
                    CollisionPossibleLenght.Y =  Math.Abs(CellCellPlasmaBridge1.P2.Y  - CellCellPlasmaBridge1.P1.Y ) / 2;

                    // Check possible collision in the y axis
                    if (Math.Abs(Projectile1.Position.Y  - CollisionPossibleCenter.Y)  > Projectile1.Radius + CollisionPossibleLenght.Y)
                    {
                        continue;
                    }

                    // Now do collision computation

                    CircleSegmentDistance = CellCellPlasmaBridge1.Width/2;

                    // Set geometry and compute
                    CollisionGeometry.SetReferentialGeometry(ref Projectile1.Position, ref CircleSegmentDistance, ref CellCellPlasmaBridge1.P1, ref CellCellPlasmaBridge1.P2);
                    // After this call, IntersectionDistance >= 0 means the projectile touches the
                    // bridge's band of half-width Width/2. SegmentDistance is the position along
                    // the bridge. Hits within 2 units of either end are ignored so a shot at a
                    // cell body does not cut its links.
                    CollisionGeometry.ComputeBinaryGeometry();

                    if (CollisionGeometry.IntersectionDistance >= 0 && CollisionGeometry.SegmentDistance >= 2 && CollisionGeometry.SegmentDistance <= CollisionGeometry.SegmentScalar - 2)
                    {
                        if (Projectile1.ProjectileType == ProjectileTypes.ANTIBODY)
                        {
                            // Antibodies with zero speed do not break bridges.
                            if (Projectile1.Speed.X == 0 && Projectile1.Speed.Y == 0)
                            {
                                continue;
                            }

                            // Bridges whose Cell1 is the player's TCell, such as its own limbs,
                            // are never cut by antibodies.
                            if (CellCellPlasmaBridge1.Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL)
                            {

                                continue;
                            }

                            // Non-structural bridges are retracted and destroyed, and the antibody
                            // is used up. Structural bridges only absorb the antibody.
                            if (CellCellPlasmaBridge1.CellCellPlasmaBridgeType != CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE)
                            {
                                ((CellularUniverse)CurrentUniverse).LimbGenerator1.RetractLimbs(CellCellPlasmaBridge1, Projectile1.Position);
                                ((CellularUniverse)CurrentUniverse).LinkGenerator1.DestroyBridge(CellCellPlasmaBridge1);

                                ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateRotatingOrganicParticles(Projectile1.Position, CellCellPlasmaBridge1.Width/2.5f, 6, false);

                                // The sound plays only when the hit is inside the drawing zone.
                                // The particles are generated either way.
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Projectile1.Position))
                                {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateBreakingSound();
                                }

                                ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                            }
                            else
                            {
                                ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Projectile1.Position, Projectile1.Radius, 9, false);
                                
                                if (CurrentUniverse.Drawings.InsideDrawingZone(ref Projectile1.Position))
                                {
                                    ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateMovingSound();
                                }

                                ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                            }
                        }
                        else // Antigen
                        {
                            // Antigens pass through non-structural bridges and are stopped only by
                            // structural ones.
                            if (CellCellPlasmaBridge1.CellCellPlasmaBridgeType == CellCellPlasmaBridgeTypes.STRUCTURAL_BRIDGE)
                            {
                                ((CellularUniverse)CurrentUniverse).ParticleGenerator1.GenerateStaticOrganicParticles(Projectile1.Position, Projectile1.Radius, 9, true);

                                ((CellularUniverse)CurrentUniverse).ProjectileGenerator1.KillProjectile(Projectile1);
                            }
                        }
                    }
                }
            }
        }
    }
}
