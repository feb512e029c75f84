/*
 * Declares a receive type that adds no fields to SIMCONNECT_RECV.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_QUIT : SIMCONNECT_RECV
	{
	}
}
