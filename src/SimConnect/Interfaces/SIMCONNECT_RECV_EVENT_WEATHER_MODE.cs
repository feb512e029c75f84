namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>Contains the arguments for a SIMCONNECT_RECV_EVENT_WEATHER_MODE event.</summary>
    public class SIMCONNECT_RECV_EVENT_WEATHER_MODE : SIMCONNECT_RECV_EVENT
    {
    }
}
