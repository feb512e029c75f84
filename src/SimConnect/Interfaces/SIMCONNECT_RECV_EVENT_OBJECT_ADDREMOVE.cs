namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>Contains the arguments for a SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE event.</summary>
    public class SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE : SIMCONNECT_RECV_EVENT
    {
        /// <summary>The type of the simulation object</summary>
        public SIMCONNECT_SIMOBJECT_TYPE eObjType;
    }
}
