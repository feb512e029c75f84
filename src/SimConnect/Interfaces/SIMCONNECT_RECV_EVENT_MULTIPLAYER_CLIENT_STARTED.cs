namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>Contains the arguments for a SIMCONNECT_RECV_EVENT_MULTIPLAYER_CLIENT_STARTED event.</summary>
    public class SIMCONNECT_RECV_EVENT_MULTIPLAYER_CLIENT_STARTED : SIMCONNECT_RECV_EVENT
    {
    }
}
