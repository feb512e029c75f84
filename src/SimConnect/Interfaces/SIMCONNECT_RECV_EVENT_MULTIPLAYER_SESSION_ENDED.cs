namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>Contains the arguments for a SIMCONNECT_RECV_EVENT_MULTIPLAYER_SESSION_ENDED event.</summary>
    public class SIMCONNECT_RECV_EVENT_MULTIPLAYER_SESSION_ENDED : SIMCONNECT_RECV_EVENT
    {
    }
}
