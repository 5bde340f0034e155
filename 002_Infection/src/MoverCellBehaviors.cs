/*
 * Drives the random roaming and grabbing of mover cells as a process family with frequency 0.3. On
 * each update the cell may change direction. It is pushed only while its speed is below the
 * behavior's limit. It also switches between two modes: a grabbing cell may let go and pull its
 * limbs in, and a released cell with exactly five limb links may reach out to nearby cells.
 */
using System;
using HiveMind1;

namespace Infection
{
    class MoverCellBehaviors : ProcessFamily
    {
        /// <summary>
        /// Shared fields that are overwritten for each process in UpdateProcess.
        /// </summary>
        public MoverCellBehavior MoverCellBehavior1;
        public Cell Cell1;

        public MoverCellBehaviors(int ProcessFamilyName, int ProcessFamilySize)
            : base(ProcessFamilyName, ProcessFamilySize)
        {
            ProcessFamilyFrequency = 0.3f;
        }

        protected override Process CreateProcess(params Object[] Properties)
        {
            // Properties[0] must be the Cell this behavior drives.
            return new MoverCellBehavior(ProcessFamilyName, (Cell)Properties[0]);
        }

        protected override void UpdateProcess(Process CurrentProcess)
        {
            MoverCellBehavior1 = (MoverCellBehavior)CurrentProcess;
            Cell1 = MoverCellBehavior1.Cell1;

            if (CurrentUniverse.Randomness.NextDouble() < MoverCellBehavior1.DirectionChangeChance)
            {
                MoverCellBehavior1.ChangeDirection();
            }

            // Pushes happen only below SpeedLimit, so they stop once the cell is moving at or
            // above the limit.
            if (Cell1.Speed.Length() < MoverCellBehavior1.SpeedLimit)
            {
                if (CurrentUniverse.Randomness.NextDouble() < MoverCellBehavior1.MovementChance)
                {
                    MoverCellBehavior1.Move();
                }

            }

            // Release is checked first, so a cell that lets go cannot grab again in the same
            // update.
            if (MoverCellBehavior1.Grabbing && CurrentUniverse.Randomness.NextDouble() < MoverCellBehavior1.ReleaseChance)
            {
                MoverCellBehavior1.Cell1.RetractMyLinks();
                MoverCellBehavior1.Cell1.HoldLimbs();
                MoverCellBehavior1.Grabbing = false;
            }
            else if (MoverCellBehavior1.Cell1.CellLimbLinkList.Count == 5 && CurrentUniverse.Randomness.NextDouble() < MoverCellBehavior1.GrabChance)
            {
                // Looks within five radii for as many cells as there are limb links (five here),
                // then filters out the listed healthy, player and structural types, so the limbs
                // reach only cells of other types.
                MoverCellBehavior1.Cell1.GetClosestCells(5 * Cell1.Radius, MoverCellBehavior1.Cell1.CellLimbLinkList.Count);
                MoverCellBehavior1.Cell1.RemoveFromClosestCells(CellTypes.ACCUMULATOR_HEALTHY_CELL);
                MoverCellBehavior1.Cell1.RemoveFromClosestCells(CellTypes.USER_CONTROLLED_TCELL);
                MoverCellBehavior1.Cell1.RemoveFromClosestCells(CellTypes.MOVER_HEALTHY_CELL);
                MoverCellBehavior1.Cell1.RemoveFromClosestCells(CellTypes.HARD_STRUCTURAL_CELL);
                MoverCellBehavior1.Cell1.RemoveFromClosestCells(CellTypes.CLUSTER_HEALTHY_CELL);
                MoverCellBehavior1.Cell1.RemoveFromClosestCells(CellTypes.SOFT_STRUCTURAL_CELL);
                MoverCellBehavior1.Cell1.ReachClosestCells();
                MoverCellBehavior1.Grabbing = true;
            }
        }
    }
}
