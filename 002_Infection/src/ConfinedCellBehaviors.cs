/*
 * Drives every ConfinedCellBehavior process. On each update, the cell's Core is pinned to the
 * cell's position while the cell has neighbours. A cell slower than its behavior's SpeedLimit may
 * then take a random step, sometimes with a movement sound.
 */
namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    class ConfinedCellBehaviors : ProcessFamily {




        // CURRENT CELL REFERENCES
        public ConfinedCellBehavior ConfinedCellBehavior1;
        /// <summary>
        /// These scratch fields hold the process being updated. Each UpdateProcess call overwrites
        /// them, so they only describe the most recent call.
        /// </summary>
        public Cell Cell1;



        // ConfinedCellBehaviors CONSTRUCTOR METHOD
        public ConfinedCellBehaviors(int ProcessFamilyName, int ProcessFamilySize)
            : base(ProcessFamilyName, ProcessFamilySize) {
            ProcessFamilyFrequency = 0.3f;
        }


        // CREATE PROCESS METHOD
        protected override Process CreateProcess(params object[] Properties) {
            // The expected property order is the Cell, a Vector2, then a float.
            return new ConfinedCellBehavior(ProcessFamilyName, (Cell)Properties[0], (Vector2)Properties[1], (float)Properties[2]);
        }



        // UPDATE PROCESS METHOD
        protected override void UpdateProcess(Process CurrentProcess) {
            ConfinedCellBehavior1 = (ConfinedCellBehavior)CurrentProcess;
            Cell1 = ConfinedCellBehavior1.Cell1;

            // CORE
            if (Cell1.LocalCellularNeighborhood.Count != 0) {
                // Core follows the cell only while its neighbourhood is non-empty. An isolated
                // cell leaves Core at the last position it had while it still had neighbours.
                ConfinedCellBehavior1.Core.X = Cell1.Position.X;
                ConfinedCellBehavior1.Core.Y = Cell1.Position.Y;
            }

            // MOVEMENT
            if (Cell1.Speed.Length() < ConfinedCellBehavior1.SpeedLimit) {
                if (CurrentUniverse.Randomness.NextDouble() < ConfinedCellBehavior1.MovementChance) {

                    // SOUND EFFECT
                    if (CurrentUniverse.Randomness.Next(20) == 5 && CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position)) {
                        ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateMovingSound();
                    }

                    // A cell already at or above SpeedLimit never gets another push, which keeps
                    // repeated moves from piling up speed.
                    ConfinedCellBehavior1.Move();
                }
            }

        }
    }
}
