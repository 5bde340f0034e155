/*
 * Gives cells a random jitter: each update, a cell that is slower than its behavior's SpeedLimit
 * moves with probability MovementChance. About one move in twenty inside the drawing zone also
 * plays a moving sound.
 */
#region Using Directives


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using HiveMind1;

#endregion

namespace Infection
{
	class BrownianCellBehaviors : ProcessFamily
	{	
		#region Properties

        // Assingned
        public BrownianCellBehavior BrownianCellBehavior1;
        public Cell Cell1;

		#endregion

        #region Constructors

        public BrownianCellBehaviors(int ProcessFamilyName, int ProcessFamilySize)  
			: base(ProcessFamilyName, ProcessFamilySize)
		{			
			ProcessFamilyFrequency = 0.3f;
		}

		#endregion
		
		#region Abstract Methods

		protected override Process CreateProcess(params object[] Properties)
		{
			// Properties[0] must be the Cell to drive; any other type makes the cast throw.
			return new BrownianCellBehavior(ProcessFamilyName, (Cell)Properties[0]);
		}		
		
		protected override void UpdateProcess(Process CurrentProcess)
		{
			// These fields are per-call scratch and end up holding whatever process was updated
			// last.
			BrownianCellBehavior1 = (BrownianCellBehavior)CurrentProcess;
			Cell1 = BrownianCellBehavior1.Cell1;

			// Speed is compared by vector length, so a speed of (3,4) has length 5 and may still
			// move under a limit of 6.
			if (Cell1.Speed.Length() < BrownianCellBehavior1.SpeedLimit)
			{
				if (CurrentUniverse.Randomness.NextDouble() < BrownianCellBehavior1.MovementChance)
				{
					// Next(20) yields 0 to 19, so this matches one time in twenty; the && skips
					// the zone test otherwise.
					if (CurrentUniverse.Randomness.Next(20) == 10
                        && CurrentUniverse.Drawings.InsideDrawingZone(ref Cell1.Position))
                    {                        
                        ((CellularUniverse)CurrentUniverse).SoundGenerator1.GenerateMovingSound();
                    }

					BrownianCellBehavior1.Move();
				}
			}
		}
        #endregion
	}
}
