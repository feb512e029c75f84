namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>Contains the arguments for a SIMCONNECT_RECV_EVENT_RACE_END event.</summary>
    public class SIMCONNECT_RECV_EVENT_RACE_END : SIMCONNECT_RECV_EVENT
    {
        /// <summary>The race index for this racer</summary>
		public uint dwRacerNumber;
        /// <summary>The data for this racer</summary>
        public SIMCONNECT_DATA_RACE_RESULT RacerData;
    }
}
