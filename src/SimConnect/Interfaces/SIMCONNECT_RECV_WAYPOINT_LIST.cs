/*
 * Declares a facilities-list receive type whose rgData field holds an array of waypoint facility
 * entries.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_WAYPOINT_LIST : SIMCONNECT_RECV_FACILITIES_LIST
	{
		public SIMCONNECT_DATA_FACILITY_WAYPOINT[] rgData;
	}
}
