using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// The client data area the dynamic data objects are declared with ([ClientDataStruct]).
    /// </summary>
    internal static class vIXROREN_SC_DYN_DATA
    {
        internal const string NAME = "IXROREN_SC_DYN_DATA";
        internal const uint DATA_ID = 1;
    }

    /// <summary>
    /// Takes the requests and writes of a dynamic data object to its connection.
    /// </summary>
    internal static class SimConnectDataAPI
    {
        private static SimConnect Connection(DynamicSimConnectDataBase data)
        {
            return (SimConnect)data.SimConnect ?? throw new System.InvalidOperationException("object has not been attached to SimConnect instance");
        }

        /// <summary>
        /// Requests the object's values for each period and returns the request id.
        /// </summary>
        internal static uint RequestUpdates(DynamicSimConnectDataBase data, uint dataID, uint definitionID, uint objectID, SIMCONNECT_PERIOD updatePeriod, SIMCONNECT_DATA_REQUEST_FLAG flags, uint origin, uint interval, uint limit)
        {
            Connection(data);
            uint requestID = data.RequestID != 0 ? data.RequestID : SimConnectManager.GetRequestID();
            data.SetObjectInformation(objectID, requestID, definitionID);
            data.RequestUpdates(requestID, objectID, updatePeriod, flags == SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, origin, interval, limit);
            return requestID;
        }

        /// <summary>
        /// Requests the values once; every item raises ValueChanged when they arrive.
        /// </summary>
        internal static void RequestData(DynamicSimConnectDataBase data, uint dataID, uint definitionID)
        {
            SimConnect simConnect = Connection(data);
            foreach (DynamicSimConnectDataItem item in data.DataItems)
            {
                item.ForcedUpdate = true;
            }
            simConnect.RequestDataOnSimObject(SimConnectManager.GetRequestID(), data.ObjectID, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, data);
        }

        /// <summary>
        /// Writes the object's values to the simulator.
        /// </summary>
        internal static void SendData(DynamicSimConnectDataBase data, uint dataID, uint definitionID)
        {
            Connection(data).SetDataOnSimObject(data.ObjectID, data);
        }
    }
}
