using System.Collections.Concurrent;
using System.Collections.Generic;
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// What a dynamic data object maps: the datums its items added, in order, the units it knows
    /// and the lookup table that resolves "A:" aliases. AllMappings holds one per object.
    /// </summary>
    internal class MappingBase<T>
    {
        internal static readonly ConcurrentDictionary<T, MappingBase<T>> AllMappings = new ConcurrentDictionary<T, MappingBase<T>>();

        internal readonly ConcurrentDictionary<string, string> LookupTable = new ConcurrentDictionary<string, string>();

        private readonly List<string> datums = new List<string>();

        private readonly ConcurrentDictionary<string, int> units = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Adds count slots for the datum and returns the position of the first.
        /// </summary>
        internal int AddToDataDefinition(string datumName, string unitsName, SIMCONNECT_DATATYPE datumType, int count)
        {
            lock (datums)
            {
                int position = datums.Count;
                for (int i = 0; i < count; i++)
                {
                    datums.Add(datumName);
                }
                return position;
            }
        }

        /// <summary>
        /// The id of a unit this mapping knows, or -1.
        /// </summary>
        internal int GetUnitId(string unitsName)
        {
            return units.TryGetValue(unitsName, out int id) ? id : -1;
        }

        internal int RegUnitIfNew(string unitsName)
        {
            lock (units)
            {
                return units.GetOrAdd(unitsName, 1000 + units.Count);
            }
        }
    }
}
