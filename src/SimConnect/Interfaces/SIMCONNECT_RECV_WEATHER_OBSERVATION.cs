/*
 * Pairs a request ID with the string field szMetar in a SIMCONNECT_RECV subtype.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_WEATHER_OBSERVATION : SIMCONNECT_RECV
	{
		public uint dwRequestID;

		public string szMetar;
	}
}
