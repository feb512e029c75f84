namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>Frame event structure that contains the frame rate at the time of the event and
    /// the average frame rate (since the previous EVENT_FRAME occurrence) of equations and
    /// animation, not world rendering. To receive this structure, call SubscribeToSystemEvent.
    /// An application can then obtain the average frame rate with the GetSystemState function, using "Framerate".
    /// An application can request either only times, only current frame rate and
	/// simulation speed, or both.</summary>
    public class SIMCONNECT_RECV_EVENT_FRAME : SIMCONNECT_RECV_EVENT
    {
        /// <summary>The rate of procesing the flightmodel per second</summary>
        public float fFrameRate;
        /// <summary>The current simulation speed</summary>
		public float fSimSpeed;
    }
}
