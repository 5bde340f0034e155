using System.Collections.Generic;

namespace Infection
{
    /// <summary>
    /// A cell's record of what hit it from outside: how many hits of each kind it took.
    /// </summary>
    class ExternalVirusCellularSensor
    {
        public enum VirusTypes { TRASH, }

        public Dictionary<VirusTypes, int> VirusCounts = new Dictionary<VirusTypes, int>();

        public void InsertVirus(VirusTypes VirusType)
        {
            int Count;
            VirusCounts.TryGetValue(VirusType, out Count);
            VirusCounts[VirusType] = Count + 1;
        }
    }
}
