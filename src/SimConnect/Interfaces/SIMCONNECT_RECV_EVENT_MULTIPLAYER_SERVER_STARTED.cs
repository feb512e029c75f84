namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>Contains the arguments for a SIMCONNECT_RECV_EVENT_MULTIPLAYER_SERVER_STARTED event.</summary>
    public class SIMCONNECT_RECV_EVENT_MULTIPLAYER_SERVER_STARTED : SIMCONNECT_RECV_EVENT
    {
    }
}
