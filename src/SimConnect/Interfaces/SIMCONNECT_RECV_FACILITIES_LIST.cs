namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>Contains the arguments for a SIMCONNECT_RECV_ID.FACILITIES_LIST.</summary>
    public class SIMCONNECT_RECV_FACILITIES_LIST : SIMCONNECT_RECV
    {
        /// <summary>Request-ID</summary>
        public uint dwRequestID;
        /// <summary>Size of the array</summary>
        public uint dwArraySize;
        /// <summary>Number of the entry</summary>
        public uint dwentrynumber;
        /// <summary>Out of 'x'</summary>
		public uint dwoutof;
    }
}
