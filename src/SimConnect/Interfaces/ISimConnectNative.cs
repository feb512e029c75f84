/*
 * Declares the low-level, ID-based call surface for a simulator connection, extending the same
 * event and base interfaces as ISimConnectManaged, whose Native property returns this type.
 * Callers pass their own uint IDs for requests, client events, groups and definitions, and nearly
 * every member returns an int. Many members come as overload ladders in which each longer form
 * repeats the shorter one's parameters in order and appends one more, so reaching a later value
 * means passing every earlier one. Data calls take a numeric define ID, a System.Type, an object
 * instance or an ISimConnectDynamic, and C# overload resolution picks the form.
 */
using System;
using System.Collections;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    public interface ISimConnectNative : ISimConnectEvents, ISimConnectBase
    {
        int AddClientEventToNotificationGroup(uint eGroupID, uint eEventID);
        int AddClientEventToNotificationGroup(uint eGroupID, uint eEventID, bool bMaskable);
        int AICreateEnrouteATCAircraft(string szContainerTitle, string szTailNumber, int iFlightNumber, string szFlightPlanPath, double dFlightPlanPosition, bool bTouchAndGo, uint eRequestID);
        int AICreateNonATCAircraft(string szContainerTitle, string szTailNumber, SIMCONNECT_DATA_INITPOSITION InitPos, uint eRequestID);
        int AICreateParkedATCAircraft(string szContainerTitle, string szTailNumber, string szAirportID, uint eRequestID);
        int AICreateSimulatedObject(string szContainerTitle, SIMCONNECT_DATA_INITPOSITION InitPos, uint eRequestID);
        int AIReleaseControl(uint dwObjectID, uint eRequestID);
        int AIRemoveObject(uint dwObjectID, uint eRequestID);
        int AISetAircraftFlightPlan(uint dwObjectID, string szFlightPlanPath, uint eRequestID);
        int CameraSetRelative6DOF(float fDeltaX, float fDeltaY, float fDeltaZ, float fPitchDeg, float fBankDeg, float fHeadingDeg);
        int ClearDataDefinition(uint eDefineID);
        int ClearInputGroup(uint eGroupID);
        int ClearNotificationGroup(uint eGroupID);
        int CompleteCustomMissionAction(Guid guidInstanceId);
        /// <summary>
        /// Takes only a Type and no ID or flags, unlike MapClientDataNameToID, which pairs a name
        /// with a caller-chosen eClientDataID.
        /// </summary>
        int CreateClientData(Type dataType);
        int ExecuteMissionAction(Guid guidInstanceId);
        int FlightLoad(string szFileName);
        int FlightPlanLoad(string szFileName);
        int FlightSave(string szFileName, string szTitle, string szDescription, uint Flags);
        int MapClientDataNameToID(string szClientDataName, uint eClientDataID);
        /// <summary>
        /// The one-argument form passes no event name, so only the implementation determines what
        /// the ID is mapped to.
        /// </summary>
        int MapClientEventToSimEvent(uint eEventID);
        int MapClientEventToSimEvent(uint eEventID, string EventName);
        /// <summary>
        /// Five overloads grow from a down event alone to down and up events with their values and
        /// bMaskable; to set eUpEventID a caller must also pass DownValue.
        /// </summary>
        int MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID);
        int MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue);
        int MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue, uint eUpEventID);
        int MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue, uint eUpEventID, uint UpValue);
        int MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue, uint eUpEventID, uint UpValue, bool bMaskable);
        int MenuAddItem(string szMenuItem, uint eMenuEventID, uint dwData);
        int MenuAddSubItem(uint eMenuEventID, string szMenuItem, uint eSubMenuEventID, uint dwData);
        int MenuDeleteItem(uint eMenuEventID);
        int MenuDeleteSubItem(uint eMenuEventID, uint eSubMenuEventID);
        /// <summary>
        /// Both registration methods return uint where most members return int, yet
        /// UnregisterDataDefinition takes the Type again rather than that number.
        /// </summary>
        uint RegisterClientDataDefintion(Type type);
        uint RegisterDataDefinition(Type type);
        int RemoveClientEvent(uint eGroupID, uint eEventID);
        int RemoveInputEvent(uint eGroupID, string szInputDefinition);
        /// <summary>
        /// A System.Type argument always binds to the Type overload, since Type is more specific
        /// than object; any other instance binds to the object overload, and the same split holds
        /// at every rung of this ladder.
        /// </summary>
        int RequestClientData(uint eRequestID, Type dataType);
        int RequestClientData(uint eRequestID, object dataInstance);
        /// <summary>
        /// From here each pair appends one value in the fixed order Period, Flags, origin,
        /// interval, limit; for example, setting limit requires passing origin and interval too.
        /// </summary>
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, Type dataType);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, object dataInstance);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, Type dataType);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, object dataInstance);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, Type dataType);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, object dataInstance);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, Type dataType);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, object dataInstance);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, Type dataType);
        int RequestClientData(uint eRequestID, SIMCONNECT_CLIENT_DATA_PERIOD Period, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, object dataInstance);
        /// <summary>
        /// Forms taking an ISimConnectDynamic exist only with Period alone or with the full Flags,
        /// origin, interval and limit list, so a dynamic instance with flags but no origin still
        /// needs the full form.
        /// </summary>
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, uint defineID);
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, uint defineID);
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, ISimConnectDynamic dataInstance);
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint defineID);
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint defineID);
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint defineID);
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, uint defineID);
        int RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, ISimConnectDynamic dataInstance);
        /// <summary>
        /// Passing a System.Type binds to this non-generic form, because C# prefers a non-generic
        /// method when both match equally; any other reference type infers T in the generic form
        /// below.
        /// </summary>
        int RequestDataOnSimObjectType(uint eRequestID, uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type, Type dataType);
        int RequestDataOnSimObjectType<T>(uint eRequestID, uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type, T dataInstance) where T : class;
        int RequestDataOnUserSimObject(uint eRequestID, uint defineID);
        /// <summary>
        /// Only the two shortest user-object forms take an ISimConnectDynamic; once Flags is
        /// needed, the caller must supply a numeric defineID.
        /// </summary>
        int RequestDataOnUserSimObject(uint eRequestID, ISimConnectDynamic dataInstance);
        int RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, uint defineID);
        int RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, ISimConnectDynamic dataInstance);
        int RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint defineID);
        int RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint defineID);
        int RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint defineID);
        int RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, uint defineID);
        /// <summary>
        /// Here the list type comes before eRequestID, the reverse of most requests, and
        /// SubscribeToFacilities uses the same order.
        /// </summary>
        int RequestFacilitiesList(SIMCONNECT_FACILITY_LIST_TYPE type, uint eRequestID);
        int RequestNotificationGroup(uint eGroupID);
        int RequestNotificationGroup(uint eGroupID, uint Flags);
        /// <summary>
        /// Overloads pass zero to three key choices in turn; a second choice cannot be given
        /// without a first.
        /// </summary>
        int RequestReservedKey(uint eEventID);
        int RequestReservedKey(uint eEventID, string szKeyChoice1);
        int RequestReservedKey(uint eEventID, string szKeyChoice1, string szKeyChoice2);
        int RequestReservedKey(uint eEventID, string szKeyChoice1, string szKeyChoice2, string szKeyChoice3);
        /// <summary>
        /// Unlike the managed RequestSystemState, which takes only a state name and returns
        /// nothing, this form needs a caller-chosen request ID and returns an int.
        /// </summary>
        int RequestSystemState(uint eRequestID, string szState);
        int SetClientData(object pDataSet);
        int SetClientData(SIMCONNECT_CLIENT_DATA_SET_FLAG Flags, object pDataSet);
        /// <summary>
        /// Any IEnumerable argument, including an array, a List or even a string, binds to the
        /// IEnumerable overload as the more specific match; other objects bind to the object
        /// overload, and the user-object forms below follow the same rule.
        /// </summary>
        int SetDataOnSimObject(uint dwObjectID, object pDataSet);
        int SetDataOnSimObject(uint dwObjectID, IEnumerable DataSet);
        int SetDataOnSimObject(uint dwObjectID, SIMCONNECT_DATA_SET_FLAG Flags, object pDataSet);
        int SetDataOnSimObject(uint dwObjectID, SIMCONNECT_DATA_SET_FLAG Flags, IEnumerable DataSet);
        int SetDataOnUserSimObject(object pDataSet);
        int SetDataOnUserSimObject(IEnumerable DataSet);
        int SetDataOnUserSimObject(SIMCONNECT_DATA_SET_FLAG Flags, object pDataSet);
        int SetDataOnUserSimObject(SIMCONNECT_DATA_SET_FLAG Flags, IEnumerable DataSet);
        int SetInputGroupPriority(uint eGroupID, uint uPriority);
        int SetInputGroupState(uint eGroupID, uint dwState);
        int SetNotificationGroupPriority(uint eGroupID, uint uPriority);
        int SetSystemEventState(uint eEventID, SIMCONNECT_STATE dwState);
        int SetSystemState(string szState, uint dwInteger, float fFloat, string szString);
        int SubscribeToFacilities(SIMCONNECT_FACILITY_LIST_TYPE type, uint eRequestID);
        /// <summary>
        /// The caller supplies the event ID paired with the system event name;
        /// UnsubscribeFromSystemEvent takes back only that ID.
        /// </summary>
        int SubscribeToSystemEvent(uint eEventID, string SystemEventName);
        /// <summary>
        /// An array binds to the string[] form; a single string binds to the string form, since
        /// string does not convert to string[].
        /// </summary>
        int Text(SIMCONNECT_TEXT_TYPE eType, float fTimeSeconds, uint eRequestID, string[] strArray);
        int Text(SIMCONNECT_TEXT_TYPE eType, float fTimeSeconds, uint eRequestID, string strText);
        /// <summary>
        /// A SIMCONNECT_GROUP_PRIORITY argument binds to the priority forms and a uint to the
        /// eGroupID forms, since C# has no implicit enum-to-uint conversion; with three arguments
        /// the third is a group ID or priority, never dwData, which needs a fourth.
        /// </summary>
        int TransmitClientEvent(uint dwObjectID, uint eEventID, SIMCONNECT_GROUP_PRIORITY ePriority);
        int TransmitClientEvent(uint dwObjectID, uint eEventID, uint eGroupID);
        int TransmitClientEvent(uint dwObjectID, uint eEventID, uint dwData, SIMCONNECT_GROUP_PRIORITY ePriority);
        int TransmitClientEvent(uint dwObjectID, uint eEventID, uint dwData, uint eGroupID);
        /// <summary>
        /// With four arguments the fourth value's type picks the form: a SIMCONNECT_EVENT_FLAG
        /// selects this one, where the third value is eGroupID, while a priority or a uint selects
        /// the two above, where the third is dwData.
        /// </summary>
        int TransmitClientEvent(uint dwObjectID, uint eEventID, uint eGroupID, SIMCONNECT_EVENT_FLAG Flags);
        int TransmitClientEvent(uint dwObjectID, uint eEventID, uint dwData, uint eGroupID, SIMCONNECT_EVENT_FLAG Flags);
        /// <summary>
        /// These user-object forms mirror the six above without dwObjectID and follow the same
        /// binding rules.
        /// </summary>
        int TransmitClientEventToUser(uint eEventID, SIMCONNECT_GROUP_PRIORITY ePriority);
        int TransmitClientEventToUser(uint eEventID, uint eGroupID);
        int TransmitClientEventToUser(uint eEventID, uint dwData, SIMCONNECT_GROUP_PRIORITY ePriority);
        int TransmitClientEventToUser(uint eEventID, uint dwData, uint eGroupID);
        int TransmitClientEventToUser(uint eEventID, uint eGroupID, SIMCONNECT_EVENT_FLAG Flags);
        int TransmitClientEventToUser(uint eEventID, uint dwData, uint eGroupID, SIMCONNECT_EVENT_FLAG Flags);
        void UnregisterDataDefinition(Type type);
        int UnsubscribeFromSystemEvent(uint eEventID);
        /// <summary>
        /// Takes only the list type and no request ID, unlike SubscribeToFacilities.
        /// </summary>
        int UnsubscribeToFacilities(SIMCONNECT_FACILITY_LIST_TYPE type);
        int WeatherCreateStation(uint eRequestID, string szICAO, string szName, float lat, float lon, float alt);
        /// <summary>
        /// Nine overloads grow from six parameters to fourteen, each appending one float in the
        /// order coreRate, coreTurbulence, sinkRate, sinkTurbulence, coreSize, coreTransitionSize,
        /// sinkLayerSize, sinkTransitionSize; for example, setting sinkRate needs the
        /// nine-parameter form with coreRate and coreTurbulence too.
        /// </summary>
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate, float coreTurbulence);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate, float coreTurbulence, float sinkRate);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate, float coreTurbulence, float sinkRate, float sinkTurbulence);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate, float coreTurbulence, float sinkRate, float sinkTurbulence, float coreSize);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate, float coreTurbulence, float sinkRate, float sinkTurbulence, float coreSize, float coreTransitionSize);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate, float coreTurbulence, float sinkRate, float sinkTurbulence, float coreSize, float coreTransitionSize, float sinkLayerSize);
        int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt, float radius, float height, float coreRate, float coreTurbulence, float sinkRate, float sinkTurbulence, float coreSize, float coreTransitionSize, float sinkLayerSize, float sinkTransitionSize);
        int WeatherRemoveStation(uint eRequestID, string szICAO);
        /// <summary>
        /// Takes an object ID, not the eRequestID given to WeatherCreateThermal, so the thermal's
        /// object ID must be known separately.
        /// </summary>
        int WeatherRemoveThermal(uint eObjectID);
        /// <summary>
        /// Bounds run minLat, minLon, minAlt, then maxLat, maxLon, maxAlt; the second form adds
        /// dwFlags.
        /// </summary>
        int WeatherRequestCloudState(uint eRequestID, float minLat, float minLon, float minAlt, float maxLat, float maxLon, float maxAlt);
        int WeatherRequestCloudState(uint eRequestID, float minLat, float minLon, float minAlt, float maxLat, float maxLon, float maxAlt, uint dwFlags);
        int WeatherRequestInterpolatedObservation(uint eRequestID, float lat, float lon, float alt);
        int WeatherRequestObservationAtNearestStation(uint eRequestID, float lat, float lon);
        int WeatherRequestObservationAtStation(uint eRequestID, string szICAO);
        int WeatherSetDynamicUpdateRate(uint dwRate);
        int WeatherSetModeCustom();
        int WeatherSetModeGlobal();
        int WeatherSetModeServer(uint dwPort, uint dwSeconds);
        int WeatherSetModeTheme(string szThemeName);
        int WeatherSetObservation(uint Seconds, string szMETAR);
    }
}
