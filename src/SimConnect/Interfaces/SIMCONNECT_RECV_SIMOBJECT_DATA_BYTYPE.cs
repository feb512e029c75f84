/*
 * Declares a second subtype of SIMCONNECT_RECV_DATA_BASE that adds no members.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE : SIMCONNECT_RECV_DATA_BASE
	{
	}
}
