/*
 * Creates projectiles, antibodies and several virus types, through the universe's entity space. It
 * gives each one a type-specific speed, then attaches an acceleration process and a linear
 * movement process to it. Every virus created adds one to the level generator's viral capsule
 * count, and KillProjectile subtracts it again. GetTextures must run after the universe's
 * projectile textures are set and before any generation; otherwise null textures are handed to
 * CreateEntity. GenerateProjectiles draws random directions and defers each creation to
 * GenerateProjectile.
 */
using DynamicalEnvironment;
using HiveMind1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infection
{
    /// <summary>
    /// ProjectileGenerator describes the generation of a projectile,
    /// alongside its behavior.
    /// </summary>
    class ProjectileGenerator
    {
        /// <summary>
        /// The source of textures, managers, entity and process spaces, randomness and the level
        /// generator.
        /// </summary>
        public CellularUniverse CellularUniverse1;

        /// <summary>
        /// Gets the new created projectile
        /// in order to set its attributes.
        /// </summary>
        Projectile NewProjectile;

        /// <summary>
        /// The projectile texture pointers.
        /// </summary>
        public Texture2D ProjectileTexture1;
        /// <summary>
        /// Texture use by type: 1 antibody, 2 type A, 3 type B, 4 type C, 5 type E, 6 type F.
        /// </summary>
        public Texture2D ProjectileTexture2;
        public Texture2D ProjectileTexture3;
        public Texture2D ProjectileTexture4;
        public Texture2D ProjectileTexture5;
        public Texture2D ProjectileTexture6;

        /// <summary>
        /// Scratch direction for GenerateProjectiles only. GenerateProjectile's parameter of the
        /// same name hides it.
        /// </summary>
        private Vector2 Direction;

        /// <summary>
        /// Textures stay null until GetTextures is called.
        /// </summary>
        public ProjectileGenerator(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;
        }

        /// <summary>
        /// Acquiring all projectile textures from the cellular universe.
        /// </summary>
        public void GetTextures()
        {
            // Copies the references as they are at call time. Later replacements in the universe
            // are not seen until this runs again.
            ProjectileTexture1 = CellularUniverse1.ProjectileTexture1;
            ProjectileTexture2 = CellularUniverse1.ProjectileTexture2;
            ProjectileTexture3 = CellularUniverse1.ProjectileTexture3;
            ProjectileTexture4 = CellularUniverse1.ProjectileTexture4;
            ProjectileTexture5 = CellularUniverse1.ProjectileTexture5;
            ProjectileTexture6 = CellularUniverse1.ProjectileTexture6;
        }

        /// <summary>
        /// Singly generates a projectile, defining all its modifiable attributes.
        /// </summary>
        /// <param name="ProjectileType">The projectile type to create.</param>
        /// <param name="Position">The projectile initial position.</param>
        /// <param name="Direction">The projectile initial direction.</param>
        public void GenerateProjectile(ProjectileTypes ProjectileType,
            Vector2 Position, Vector2 Direction)
        {
            /// Gives the projectile a default direction if none was given.
            if (Direction.X == 0 && Direction.Y == 0)
            {
                // A zero vector would normalize to NaN components. (1,1) normalizes to about
                // (0.707, 0.707).
                Direction.X = 1;
                Direction.Y = 1;
            }
            Direction.Normalize();
            // A type without a case here creates nothing.
            switch (ProjectileType)
            {
                case ProjectileTypes.ANTIBODY:
                    Cell TCell = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell;
                    // Antibodies use radius 23 and texture 1. A null result skips all setup, and
                    // the break leaves the method.
                    NewProjectile = (Projectile)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PROJECTILES, Position, 23f, ProjectileTexture1);
                    if (NewProjectile != null)
                    {
                        NewProjectile.ProjectileType = ProjectileTypes.ANTIBODY;
                        // Fixed speed 8 along the unit direction. For example, direction (0.6,
                        // 0.8) gives speed (4.8, 6.4).
                        NewProjectile.Speed.X = 8 * Direction.X;
                        NewProjectile.Speed.Y = 8 * Direction.Y;
                        NewProjectile.Directed = true;
                        // The angle is derived from the speed just set, so this line must follow
                        // the speed assignment.
                        NewProjectile.RotationAngle = Transformations.GetRealAngle(NewProjectile.Speed);
                        // The acceleration process is created with just the projectile, before the
                        // linear movement with its extra arguments.
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewProjectile);
                        // Arguments follow the order LinearMovements.CreateProcess unpacks:
                        // circle, bool, float, bool, float.
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewProjectile, true, 1f,
                            false, 0f);
                    }
                    break;

                case ProjectileTypes.TYPE_A_VIRUS:
                    NewProjectile = (Projectile)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PROJECTILES, Position, 20f, ProjectileTexture2);
                    if (NewProjectile != null)
                    {
                        // Counted only once creation has succeeded. KillProjectile subtracts this
                        // again for every non-antibody.
                        CellularUniverse1.LevelGenerator1.TotalViralCapsules += 1;
                        // X and Y draw separate random factors in [7, 13), so the speed can turn
                        // off Direction. Example: direction (0.6, 0.8) with draws 0.5 and 0 gives
                        // (6, 5.6).
                        NewProjectile.Speed.X = Direction.X * (7 + 6 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.Speed.Y = Direction.Y * (7 + 6 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.ProjectileType = ProjectileTypes.TYPE_A_VIRUS;
                        // Of the projectiles created here, only the virus types set
                        // DieOnSlowMovement; the antibody does not.
                        NewProjectile.DieOnSlowMovement = true;
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewProjectile);
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewProjectile, true, 0.98f,
                            false, 0f);
                    }
                    break;

                case ProjectileTypes.TYPE_B_VIRUS:
                    NewProjectile = (Projectile)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PROJECTILES, Position, 20f, ProjectileTexture3);
                    if (NewProjectile != null)
                    {
                        CellularUniverse1.LevelGenerator1.TotalViralCapsules += 1;
                        // Type B factors lie in [6, 11). Friction argument 0.98f, as for type A.
                        NewProjectile.Speed.X = Direction.X * (6 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.Speed.Y = Direction.Y * (6 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.ProjectileType = ProjectileTypes.TYPE_B_VIRUS;
                        NewProjectile.DieOnSlowMovement = true;
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewProjectile);
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewProjectile, true, 0.98f,
                            false, 0f);
                    }
                    break;

                case ProjectileTypes.TYPE_C_VIRUS:
                    NewProjectile = (Projectile)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PROJECTILES, Position, 20f, ProjectileTexture4);
                    if (NewProjectile != null)
                    {
                        CellularUniverse1.LevelGenerator1.TotalViralCapsules += 1;
                        // Type C uses the same ranges and friction argument as type B.
                        NewProjectile.Speed.X = Direction.X * (6 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.Speed.Y = Direction.Y * (6 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.ProjectileType = ProjectileTypes.TYPE_C_VIRUS;
                        NewProjectile.DieOnSlowMovement = true;
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewProjectile);
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewProjectile, true, 0.98f,
                            false, 0f);
                    }
                    break;

                case ProjectileTypes.TYPE_E_VIRUS:
                    NewProjectile = (Projectile)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PROJECTILES, Position, 20f, ProjectileTexture5);
                    if (NewProjectile != null)
                    {
                        CellularUniverse1.LevelGenerator1.TotalViralCapsules += 1;
                        // Type E factors lie in [5, 10), with friction argument 0.99f instead of
                        // 0.98f.
                        NewProjectile.Speed.X = Direction.X * (5 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.Speed.Y = Direction.Y * (5 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.ProjectileType = ProjectileTypes.TYPE_E_VIRUS;
                        NewProjectile.DieOnSlowMovement = true;
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewProjectile);
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewProjectile, true, 0.99f,
                            false, 0f);
                    }
                    break;

                case ProjectileTypes.TYPE_F_VIRUS:
                    NewProjectile = (Projectile)CellularUniverse1.CurrentEntitySpace.CreateEntity((int)Cellular_Universe_Entities.PROJECTILES, Position, 20f, ProjectileTexture6);
                    if (NewProjectile != null)
                    {
                        CellularUniverse1.LevelGenerator1.TotalViralCapsules += 1;
                        // Type F uses the same ranges and friction argument as type E.
                        NewProjectile.Speed.X = Direction.X * (5 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.Speed.Y = Direction.Y * (5 + 5 * (float)CellularUniverse1.Randomness.NextDouble());
                        NewProjectile.ProjectileType = ProjectileTypes.TYPE_F_VIRUS;
                        NewProjectile.DieOnSlowMovement = true;
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, NewProjectile);
                        CellularUniverse1.CurrentProcessSpace.CreateProcess((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, NewProjectile, true, 0.99f,
                            false, 0f);
                    }
                    break;
            }
        }

        /// <summary>
        /// Generates a burst of projectiles of the same type
        /// with random directions from a certain position.
        /// </summary>
        /// <param name="ProjectileType">The projectile type to create.</param>
        /// <param name="Position">The projectile initial position.</param>
        /// <param name="Quantity">The quantity of projectiles to create.</param>
        public void GenerateProjectiles(ProjectileTypes ProjectileType, Vector2 Position, int Quantity)
        {
            // Runs Quantity times, so zero or a negative value creates nothing.
            for (int i = 1; i <= Quantity; i++)
            {
                // Next(400) returns 0 to 399, so each component lies in -200 to 199 before
                // normalization.
                Direction.X = CellularUniverse1.Randomness.Next(400) - 200;
                Direction.Y = CellularUniverse1.Randomness.Next(400) - 200;
                if (Direction.X == 0 && Direction.Y == 0)
                {
                    Direction.X = 1;
                    Direction.Y = 1;
                }
                Direction.Normalize();
                // GenerateProjectile normalizes again. A direction that is already unit length is
                // left effectively unchanged.
                GenerateProjectile(ProjectileType, Position, Direction);
            }
        }

        /// <summary>
        /// Kills a projectile, ceasing all its motion and disabling its visibility.
        /// </summary>
        public void KillProjectile(Projectile Projectile1)
        {
            // A projectile already dead returns early, so the capsule count drops only once per
            // projectile.
            if (!Projectile1.Alive)
            {
                return;
            }
            Projectile1.Alive = false;
            // Antibodies were never counted, so they are not subtracted.
            if (Projectile1.ProjectileType != ProjectileTypes.ANTIBODY)
            {
                CellularUniverse1.LevelGenerator1.TotalViralCapsules -= 1;
            }
            // The linked processes are ended only when they are set, and before the entity itself
            // dies.
            if (Projectile1.AccelerationDynamic1 != null)
            {
                Projectile1.AccelerationDynamic1.Die();
            }
            if (Projectile1.LinearMovement1 != null)
            {
                Projectile1.LinearMovement1.Die();
            }
            Projectile1.Die();
        }
    }
}
