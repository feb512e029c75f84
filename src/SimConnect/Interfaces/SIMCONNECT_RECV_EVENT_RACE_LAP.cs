namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>Contains the arguments for a SIMCONNECT_RECV_EVENT_RACE_LAP event.</summary>
    public class SIMCONNECT_RECV_EVENT_RACE_LAP : SIMCONNECT_RECV_EVENT
    {
        /// <summary>The lap index this data is for</summary>
        public uint dwLapIndex;
        /// <summary>The data for this racer</summary>
        public SIMCONNECT_DATA_RACE_RESULT RacerData;
    }
}
