/*
 * Declares the managed connection surface: dynamic data objects, client events addressed by string
 * name, system-event subscriptions and state requests, plus a Native property that exposes the
 * ID-based ISimConnectNative.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
    public interface ISimConnectManaged: ISimConnectEvents, ISimConnectBase
    {
        uint RegisterDynamicObject(ISimConnectDynamic dataObject);
        void UnregisterDynamicObject(ISimConnectDynamic dataObject);
        uint RegisterClientEvent(string eventname);
        int TransmitClientEvent(uint objectID, string eventName, uint parameter = 0);
        int TransmitClientEventToUser(string eventName, uint parameter = 0);
        uint RequestDataOnSimObjectType(uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type, ISimConnectDynamic dataStruct);
        /// <summary>
        /// The string overloads return uint while the enum overloads return int, and passing a
        /// SIMCONNECT_SIMULATION_EVENT value always selects the enum form.
        /// </summary>
        uint SubscribeToSystemEvent(string sEventID);
        int SubscribeToSystemEvent(SIMCONNECT_SIMULATION_EVENT eEventID);

        uint UnsubscribeFromSystemEvent(string sEventID);

        int UnsubscribeFromSystemEvent(SIMCONNECT_SIMULATION_EVENT eEventID);
        void RequestSystemState(string stateName);
        ISimConnectNative Native { get; }
    }
}
