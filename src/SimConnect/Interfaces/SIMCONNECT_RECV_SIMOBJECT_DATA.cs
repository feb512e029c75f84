/*
 * Declares a subtype of SIMCONNECT_RECV_DATA_BASE with no members of its own.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_SIMOBJECT_DATA : SIMCONNECT_RECV_DATA_BASE
	{
	}
}
