/*
 * Carries a request ID together with integer, float and string value slots.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_SYSTEM_STATE : SIMCONNECT_RECV
	{
		public uint dwRequestID;

		public uint dwInteger;

		public float fFloat;

		public string szString;
	}
}
