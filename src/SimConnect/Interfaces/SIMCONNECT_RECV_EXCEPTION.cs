using System;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>Contains the arguments for a SIMCONNECT_RECV_ID.EXCEPTION.</summary>
    public class SIMCONNECT_RECV_EXCEPTION : SIMCONNECT_RECV
    {
        /// <summary>Unkown SendID</summary>
        public const uint UNKNOWN_SENDID = 0;
        /// <summary>Unknown Index</summary>
        public const uint UNKNOWN_INDEX = 0xffffffff;
        /// <summary>The exception that occured.</summary>
        public uint dwException;
        /// <summary>SendID</summary>
		public uint dwSendID;
        /// <summary>Index</summary>
        public uint dwIndex;
    }
}
