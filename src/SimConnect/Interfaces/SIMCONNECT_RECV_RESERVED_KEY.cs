/*
 * Adds two string fields, szChoiceReserved and szReservedKey, to SIMCONNECT_RECV.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_RESERVED_KEY : SIMCONNECT_RECV
	{
		public string szChoiceReserved;

		public string szReservedKey;
	}
}
