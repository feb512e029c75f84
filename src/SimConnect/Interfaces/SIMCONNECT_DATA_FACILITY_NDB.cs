namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// NDB Datenstruktur
    /// </summary>
    public class SIMCONNECT_DATA_FACILITY_NDB : SIMCONNECT_DATA_FACILITY_WAYPOINT
    {
        /// <summary>
        /// Frequency
        /// </summary>
        public uint fFrequency;
    }

}
