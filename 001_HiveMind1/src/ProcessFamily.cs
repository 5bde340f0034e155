/*
 * Manages a fixed-capacity pool of processes held in three arrays: new ones wait in the created
 * list, live ones sit packed in the active list, and ones marked for removal queue in the
 * destroyed list. The add methods and DestroyProcess change states, fill these lists and set
 * NeedsUpdating, and UpdateFamily then applies the changes, first clearing destroyed entries and
 * then promoting created ones into active slots. UpdateActiveProcesses runs the UpdateProcess hook
 * on each live process, while subclasses supply CreateProcess and UpdateProcess.
 */
namespace HiveMind1
{
    using System;

    public class ProcessFamily
    {
        public Universe CurrentUniverse;
        public ProcessSpace CurrentProcessSpace;
        public EntitySpace CurrentEntitySpace;
        public int ProcessFamilyName;
        public int ProcessFamilySize;
        public float ProcessFamilyFrequency;
        internal bool NeedsUpdating;
        internal bool IsActive;

        /// <summary>
        /// Entries from 0 up to ActiveProcessesCount are packed, and each process's
        /// ActiveProcessIndex equals its slot here, which RemoveProcess relies on to find and move
        /// entries.
        /// </summary>
        public Process[] ActiveProcessesList;
        public int ActiveProcessesCount;
        private Process[] CreatedProcessesList;
        private int CreatedProcessesCount;
        private Process[] DestroyedProcessesList;
        private int DestroyedProcessesCount;

        public ProcessFamily(
            int ProcessFamilyName,
            int ProcessFamilySize
        )
        {
            this.ProcessFamilyName = ProcessFamilyName;
            this.ProcessFamilySize = ProcessFamilySize;

            IsActive = true;
            ProcessFamilyFrequency = 1;
            NeedsUpdating = false;

            ActiveProcessesList = new Process[ProcessFamilySize];
            ActiveProcessesCount = 0;
            CreatedProcessesList = new Process[ProcessFamilySize];
            CreatedProcessesCount = 0;
            DestroyedProcessesList = new Process[ProcessFamilySize];
            DestroyedProcessesCount = 0;
        }

        /// <summary>
        /// Tears down every process in all three lists and empties them without promoting anything,
        /// leaving the family empty but still usable.
        /// </summary>
        public void Reset()
        {
            int I;

            for ( I = 0; I < ActiveProcessesCount; I++ )
            {
                // A process destroyed but not yet removed is also in the destroyed list, which
                // tears it down once below.
                if ( ActiveProcessesList[I].LifeCycleState != ProcessLifeCycleStates.DESTROYED )
                    ActiveProcessesList[I].DestroyProcess();
                ActiveProcessesList[I] = null;
            }
            ActiveProcessesCount = 0;

            // Pending processes not yet destroyed are torn down here; destroyed ones are left to
            // the loop over the destroyed list.
            for ( I = 0; I < CreatedProcessesCount; I++ )
            {
                if ( CreatedProcessesList[I].LifeCycleState != ProcessLifeCycleStates.DESTROYED )
                    CreatedProcessesList[I].DestroyProcess();
                CreatedProcessesList[I] = null;
            }
            CreatedProcessesCount = 0;

            for ( I = 0; I < DestroyedProcessesCount; I++ )
            {
                DestroyedProcessesList[I].DestroyProcess();
                DestroyedProcessesList[I] = null;
            }
            DestroyedProcessesCount = 0;

            NeedsUpdating = false;
        }

        /// <summary>
        /// After this the arrays are null, so later adds or updates would hit null arrays; Reset
        /// alone keeps the family reusable.
        /// </summary>
        public void Destroy()
        {
            Reset();

            ActiveProcessesList = null;
            CreatedProcessesList = null;
            DestroyedProcessesList = null;
        }

        /// <summary>
        /// Swap-remove: tears down the process at its slot and moves the last active entry into the
        /// gap, fixing that entry's index so the array stays packed. Example: with 5 active and
        /// removal at slot 1, the count becomes 4 and the process from slot 4 moves to slot 1.
        /// </summary>
        private void RemoveProcess(
            Process ProcessReference
        )
        {
            // Decrementing first makes ActiveProcessesCount the index of the last live entry.
            ActiveProcessesCount--;
            int Index;

            Index = ProcessReference.ActiveProcessIndex;
            ActiveProcessesList[Index].DestroyProcess();
            ActiveProcessesList[Index] = null;

            // If the removed entry was already last, nothing needs to move.
            if ( Index != ActiveProcessesCount )
            {
                ActiveProcessesList[Index] =
                 ActiveProcessesList[ActiveProcessesCount];
                ActiveProcessesList[Index].ActiveProcessIndex =
                 Index;
                ActiveProcessesList[ActiveProcessesCount] = null;
            }
        }

        /// <summary>
        /// Factory hook for subclasses; it receives the arguments given to AddNewProcess.
        /// </summary>
        protected virtual Process CreateProcess(
            params Object[] Properties
        )
        {
            return null;
        }

        public Process AddNewProcess(
            params Object[] Properties
        )
        {
            // Pending and live processes both count toward capacity, including ones already marked
            // destroyed, since they stay in their lists until UpdateFamily runs; a full family
            // returns null.
            if ( CreatedProcessesCount +
                ActiveProcessesCount < ProcessFamilySize )
            {
                Process NewProcess =
                 CreateProcess( Properties );
                NewProcess.CurrentUniverse = CurrentUniverse;

                // ADDED marks the process as waiting in the created list; it becomes ACTIVE when
                // UpdateFamily promotes it.
                NewProcess.LifeCycleState =
                 ProcessLifeCycleStates.ADDED;
                CreatedProcessesList[CreatedProcessesCount] = NewProcess;
                CreatedProcessesCount++;

                NeedsUpdating = true;

                return NewProcess;
            }
            else
            { return null; }
        }

        public bool AddExistingProcess(
            Process NewProcess
        )
        {
            // A destroyed process is torn down instead of added, and one in ADDED or ACTIVE state
            // is rejected, which keeps it from being listed twice in this family.
            if ( NewProcess.LifeCycleState ==
                    ProcessLifeCycleStates.DESTROYED )
            {
                NewProcess.DestroyProcess();
                return false;
            }
            else
            {
                if ( NewProcess.LifeCycleState ==
                  ProcessLifeCycleStates.CREATED &&
                  CreatedProcessesCount + ActiveProcessesCount <
                  ProcessFamilySize )
                {
                    NewProcess.CurrentUniverse = CurrentUniverse;

                    NewProcess.LifeCycleState =
                     ProcessLifeCycleStates.ADDED;
                    CreatedProcessesList[CreatedProcessesCount] = NewProcess;
                    CreatedProcessesCount++;

                    NeedsUpdating = true;

                    return true;
                }
                else
                { return false; }
            }
        }

        /// <summary>
        /// A process already DESTROYED matches no branch, so it is never queued twice. CREATED and
        /// ADDED processes get index -1 so UpdateFamily tears them down directly, while ACTIVE ones
        /// keep their slot index for RemoveProcess.
        /// </summary>
        public void DestroyProcess(
            Process ProcessReference
        )
        {
            if ( ProcessReference.LifeCycleState ==
                    ProcessLifeCycleStates.CREATED )
            {
                DestroyedProcessesList[DestroyedProcessesCount] =
                 ProcessReference;
                ProcessReference.LifeCycleState =
                 ProcessLifeCycleStates.DESTROYED;
                ProcessReference.ActiveProcessIndex = -1;
                DestroyedProcessesCount++;

                NeedsUpdating = true;
            }
            else
            {
                if ( ProcessReference.LifeCycleState ==
                        ProcessLifeCycleStates.ADDED )
                {
                    DestroyedProcessesList[DestroyedProcessesCount] =
                     ProcessReference;
                    ProcessReference.LifeCycleState =
                     ProcessLifeCycleStates.DESTROYED;
                    ProcessReference.ActiveProcessIndex = -1;
                    DestroyedProcessesCount++;

                    NeedsUpdating = true;
                }
                else
                {
                    if ( ProcessReference.LifeCycleState ==
                            ProcessLifeCycleStates.ACTIVE )
                    {
                        DestroyedProcessesList[DestroyedProcessesCount] =
                         ProcessReference;
                        ProcessReference.LifeCycleState =
                         ProcessLifeCycleStates.DESTROYED;
                        DestroyedProcessesCount++;

                        NeedsUpdating = true;
                    }
                }
            }
        }

        protected virtual void UpdateProcess(
            Process CurrentProcess
        )
        {
        }

        internal void UpdateActiveProcesses()
        {
            for ( int I = 0; I < ActiveProcessesCount; I++ )
            {
                // Processes destroyed since the last UpdateFamily still sit in the active list, so
                // they are skipped here.
                if ( ActiveProcessesList[I].LifeCycleState ==
                        ProcessLifeCycleStates.DESTROYED )
                { continue; }

                UpdateProcess( ActiveProcessesList[I] );
            }
        }

        /// <summary>
        /// Order matters: destroyed entries are cleared before created ones are promoted, so slots
        /// freed by swap-removal are reused and a process destroyed while pending is never
        /// promoted.
        /// </summary>
        internal void UpdateFamily()
        {
            for ( int I = 0; I < DestroyedProcessesCount; I++ )
            {
                // Index -1 means the process never reached the active list, so it is torn down
                // directly; otherwise RemoveProcess frees its active slot.
                if ( DestroyedProcessesList[I].ActiveProcessIndex == -1 )
                {
                    DestroyedProcessesList[I].DestroyProcess();
                    DestroyedProcessesList[I] = null;
                }
                else
                { RemoveProcess( DestroyedProcessesList[I] ); }
            }
            DestroyedProcessesCount = 0;

            for ( int I = 0; I < CreatedProcessesCount; I++ )
            {
                // Pending processes destroyed before promotion are dropped here; their teardown
                // already ran in the loop above.
                if ( CreatedProcessesList[I].LifeCycleState ==
                        ProcessLifeCycleStates.DESTROYED )
                { CreatedProcessesList[I] = null; }
                else
                {
                    // Promoted processes are appended after the last live entry, and their index
                    // is set to that slot so later swap-removal can find them.
                    ActiveProcessesList[ActiveProcessesCount] =
                     CreatedProcessesList[I];
                    ActiveProcessesList[ActiveProcessesCount].ActiveProcessIndex
                     = ActiveProcessesCount;

                    ActiveProcessesList[ActiveProcessesCount].LifeCycleState =
                     ProcessLifeCycleStates.ACTIVE;
                    ActiveProcessesCount++;

                    CreatedProcessesList[I] = null;
                }
            }
            CreatedProcessesCount = 0;

            NeedsUpdating = false;
        }
    }

    internal enum ProcessLifeCycleStates : int
    {
        CREATED, ADDED, ACTIVE, DESTROYED
    }
}
