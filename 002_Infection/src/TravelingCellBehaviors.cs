/*
 * Drives every TravelingCellBehavior process. On each update, a cell may randomly pick a new
 * direction regardless of its speed. It then takes a random step only while its speed is below the
 * behavior's SpeedLimit.
 */
namespace Infection {
    using HiveMind1;
    using Microsoft.Xna.Framework;
    class TravelingCellBehaviors : ProcessFamily {

        
        
        
        // CURRENT FREE CELL REFERENCES
        public TravelingCellBehavior TravelingCellBehavior1;
        /// <summary>
        /// These scratch fields are overwritten on each UpdateProcess call with the process being
        /// handled and its cell.
        /// </summary>
        public Cell Cell1;



        // CONSTRUCTOR METHOD
        public TravelingCellBehaviors(int ProcessFamilyName, int ProcessFamilySize) : base(ProcessFamilyName, ProcessFamilySize) {
            ProcessFamilyFrequency = 0.3f;
        }

        // CREATE PROCESS METHOD
        protected override Process CreateProcess(params object[] Properties) {
            // The only property expected is the Cell at index 0.
            return new TravelingCellBehavior(ProcessFamilyName, (Cell)Properties[0]);
        }



        // UPDATE PROCESS METHOD
        protected override void UpdateProcess(Process CurrentProcess) {
            TravelingCellBehavior1 = (TravelingCellBehavior)CurrentProcess;
            Cell1 = TravelingCellBehavior1.Cell1;
            
            // DIRECTION CHANGE
            if (CurrentUniverse.Randomness.NextDouble() < TravelingCellBehavior1.DirectionChangeChance) TravelingCellBehavior1.ChangeDirection();

            // MOVEMENT
            if (Cell1.Speed.Length() < TravelingCellBehavior1.SpeedLimit) {
                // A move is tried only below SpeedLimit, which stops repeated pushes from building
                // up speed without bound.
                if (CurrentUniverse.Randomness.NextDouble() < TravelingCellBehavior1.MovementChance) TravelingCellBehavior1.Move();
            }

        }
    }
}
