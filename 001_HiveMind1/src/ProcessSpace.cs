namespace HiveMind1
{
	public class ProcessSpace
	{
		// References
		internal Universe CurrentUniverse;
		// Properties
		public int TotalProcessFamilies;
		// Processes
		public ProcessFamily[] ProcessFamilies;
		// God Functions
		public bool IsActive;
		// Selection Chance
		private float Chance;
		
		/// <summary>
		/// The array holds no families yet; every index must be filled through AddFamily before
		/// Reset, Destroy or Update run, as they touch every slot.
		/// </summary>
		public ProcessSpace(int TotalProcessFamilies)
		{
			this.TotalProcessFamilies = TotalProcessFamilies;
			IsActive = true;
			ProcessFamilies = new ProcessFamily[TotalProcessFamilies];
		}
		
		// Restore this family for new use; reset all but universe, so we can only restart universe when activating our Density again;
		public void Reset()
		{
			for(int i=0;i<TotalProcessFamilies;i++)
			{
				ProcessFamilies[i].Reset();
			}
		}
		
		public void Destroy()
		{
			for(int i=0;i<TotalProcessFamilies;i++)
			{
				ProcessFamilies[i].Destroy();
				ProcessFamilies[i] = null;
			}
			ProcessFamilies = null;
		}
		
		// Load a family and link some references
		// Process families needs access to current universe, current process space and CurrentEntitySpace, if needed
		public void AddFamily(ProcessFamily Family)
		{
			// ProcessFamilyName is the slot index; adding a second family with the same name
			// replaces the first in the array.
			ProcessFamilies[Family.ProcessFamilyName] = Family;
			Family.CurrentUniverse = CurrentUniverse;
			Family.CurrentProcessSpace = this;
			// CurrentUniverse and its entity space must be set before families are added.
			Family.CurrentEntitySpace = CurrentUniverse.CurrentEntitySpace;
		}
		
		// Create an instance of this process
		public Process CreateProcess(int ProcessFamilyName, params object[] Properties)
		{
			return ProcessFamilies[ProcessFamilyName].AddNewProcess(Properties);
		}
		
		// Add an existing instance of this process
		public bool AddProcess(Process NewProcess)
		{
			return ProcessFamilies[NewProcess.ProcessFamilyName].AddExistingProcess(NewProcess);
		}
		
		// Add control to some kind of limbo over destroyed processes
		public void DestroyProcess(Process CurrentProcess)
		{
			ProcessFamilies[CurrentProcess.ProcessFamilyName].DestroyProcess(CurrentProcess);
		}
		
		// Update all global configurations for any pending unlocks
		public void UpdateProcessFamilies()
		{
			for(int i=0;i<TotalProcessFamilies;i++)
			{
				if(ProcessFamilies[i].NeedsUpdating)
				{
					ProcessFamilies[i].UpdateFamily();
				}
			}
		}
		
		// Updates all processes in the same order as the enum is defined!
		// In here we also sort of want to check the chance for this to update	
		public void Update()
		{
			for(int i=0;i<TotalProcessFamilies;i++)
			{
				// A random number is drawn for every family, even skipped ones, so the random
				// sequence per tick does not depend on which families are active.
				Chance = (float) CurrentUniverse.Randomness.NextDouble();
				// A frequency of 0 never runs, 1 always runs, and a value between runs with that
				// probability; 0.25 runs on about one tick in four.
				if(ProcessFamilies[i].IsActive && ProcessFamilies[i].ActiveProcessesCount!=0 && ProcessFamilies[i].ProcessFamilyFrequency != 0)
				{
					if(ProcessFamilies[i].ProcessFamilyFrequency==1 || Chance<ProcessFamilies[i].ProcessFamilyFrequency)
					{
						ProcessFamilies[i].UpdateActiveProcesses();
					}
				}				
			}
			
			// Finally do the last step, the virtual handing from one process to the other
			CurrentUniverse.CurrentProcessSpace.UpdateProcessFamilies();
			CurrentUniverse.CurrentEntitySpace.Update();
		}
	}
}
