/*
 * A unit of work filed by family name in the process space; Die hands it to that family for
 * destruction and needs CurrentUniverse set.
 */
namespace HiveMind1
{	
	public class Process
	{
		public Universe CurrentUniverse;
		public int ProcessFamilyName;
		internal int ActiveProcessIndex;
		internal ProcessLifeCycleStates LifeCycleState;

		public Process (int ProcessFamilyName)
		{
			this.ProcessFamilyName = ProcessFamilyName;
			ActiveProcessIndex = -1;
			LifeCycleState = ProcessLifeCycleStates.CREATED;
		}

		public void Die () {
			CurrentUniverse.CurrentProcessSpace.ProcessFamilies [ProcessFamilyName].DestroyProcess (this);
		}
		
		public virtual void DestroyProcess() {
			CurrentUniverse = null;
		}
	}
}
