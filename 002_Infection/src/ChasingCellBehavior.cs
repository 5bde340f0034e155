using DynamicalEnvironment;
using HiveMind1;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Infection
{
    /// <summary>
    /// ChasingCellBehavior moves a cell towards a destination cell
    /// or in random directions with a random speed.
    /// </summary>
    class ChasingCellBehavior : CellularBehavior
    {
        /// <summary>
        /// Chance and timer fields are not used in this file.
        /// </summary>
        public float MovementChance;
        public float ChasingChance;
        public float MinMovementSpeed;
        public float MaxMovementSpeed;
        public float SpeedLimit;
        public Vector2 Direction;
        public Cell DestinationCell;
        public int Timer;
        public int DetonationTime;

        private float SpeedScalar;

        public ChasingCellBehavior(int ProcessFamilyName,
            Cell Cell1, Cell DestinationCell)
            : base(ProcessFamilyName, Cell1)
        {
            this.DestinationCell = DestinationCell;
        }

        public override void DestroyProcess()
        {
            // Releases the target before the base clears the cell link.
            DestinationCell = null;
            base.DestroyProcess();
        }

        /// <summary>
        /// Gets the chasing direction based on cell positions,
        /// maintained separated to avoid unnecessary vector creation.
        /// </summary>
        public void GetChasingDirection()
        {
            // Raw unnormalized offset toward the target; Move normalizes it.
            Direction.X = DestinationCell.Position.X - Cell1.Position.X;
            Direction.Y = DestinationCell.Position.Y - Cell1.Position.Y;
        }

        /// <summary>
        /// Gets a random direction along the two standard axes.
        /// </summary>
        public void GetRandomDirection()
        {
            // Each component is uniform over about -200 to 200, giving a random heading after
            // normalization.
            Direction.X = -200 + 400 * (float)CurrentUniverse.Randomness.NextDouble();
            Direction.Y = -200 + 400 * (float)CurrentUniverse.Randomness.NextDouble();
        }

        /// <summary>
        /// Moves cell in the given direction, defining a random speed magnitude.
        /// </summary>
        public void Move()
        {
            // If the cell sits exactly on its target the offset is zero; a fallback of (1,1)
            // avoids NaN from normalizing.
            if (Direction.X == 0 && Direction.Y == 0)
            {
                Direction.X = 1;
                Direction.Y = 1;
            }
            Direction.Normalize();
            // Speed magnitude is uniform between min and max, e.g. min 2 and max 6 with a draw of
            // 0.5 gives 4.
            SpeedScalar = MinMovementSpeed + (float)CurrentUniverse.Randomness.NextDouble() * (MaxMovementSpeed - MinMovementSpeed);
            // Adds to the current speed instead of replacing it, so repeated moves build up speed.
            Cell1.Speed.X += SpeedScalar * Direction.X;
            Cell1.Speed.Y += SpeedScalar * Direction.Y;
        }
    }
}
