/*
 * Declares the public surface of a connection. ISimConnect declares no members of its own and only
 * joins four interfaces, so one reference reaches all of their members. The generic
 * EventHandler<TSender, TArgs> lets a handler get a typed sender and arguments of any type. Each
 * receive delegate takes the connection and the structure of one received message kind, listed in
 * the same order as SIMCONNECT_RECV_ID from EXCEPTION onward. The enums carry their numbers
 * implicitly, so their member order is part of the wire format.
 */
using System;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// A connection to the simulator: the union of the interfaces the SimConnect class lists.
    /// </summary>
    public interface ISimConnect : ISimConnectEvents, ISimConnectBase, ISimConnectNative, ISimConnectManaged
    {
    }

    /// <summary>
    /// An event handler with a typed sender; TArgs need not derive from EventArgs.
    /// </summary>
    public delegate void EventHandler<TSender, TArgs>(TSender sender, TArgs e);

    #region receive handlers (sender is the connection)
    /// <summary>
    /// The only handler in this group that gets an Exception rather than a received structure.
    /// </summary>
    public delegate void NetworkErrorHandler(ISimConnect sender, Exception exception);
    public delegate void RecvExceptionEventHandler(ISimConnect sender, SIMCONNECT_RECV_EXCEPTION data);
    public delegate void RecvOpenEventHandler(ISimConnect sender, SIMCONNECT_RECV_OPEN data);
    public delegate void RecvQuitEventHandler(ISimConnect sender, SIMCONNECT_RECV_QUIT data);
    public delegate void RecvEventEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT data);
    public delegate void RecvEventObjectAddremoveEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE data);
    public delegate void RecvEventFilenameEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_FILENAME data);
    public delegate void RecvEventFrameEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_FRAME data);
    public delegate void RecvSimobjectDataEventHandler(ISimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data);
    public delegate void RecvSimobjectDataBytypeEventHandler(ISimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE data);
    public delegate void RecvWeatherObservationEventHandler(ISimConnect sender, SIMCONNECT_RECV_WEATHER_OBSERVATION data);
    public delegate void RecvCloudStateEventHandler(ISimConnect sender, SIMCONNECT_RECV_CLOUD_STATE data);
    public delegate void RecvAssignedObjectIdEventHandler(ISimConnect sender, SIMCONNECT_RECV_ASSIGNED_OBJECT_ID data);
    public delegate void RecvReservedKeyEventHandler(ISimConnect sender, SIMCONNECT_RECV_RESERVED_KEY data);
    public delegate void RecvCustomActionEventHandler(ISimConnect sender, SIMCONNECT_RECV_CUSTOM_ACTION data);
    public delegate void RecvSystemStateEventHandler(ISimConnect sender, SIMCONNECT_RECV_SYSTEM_STATE data);
    public delegate void RecvClientDataEventHandler(ISimConnect sender, SIMCONNECT_RECV_CLIENT_DATA data);
    public delegate void RecvEventWeatherModeEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_WEATHER_MODE data);
    public delegate void RecvAirportListEventHandler(ISimConnect sender, SIMCONNECT_RECV_AIRPORT_LIST data);
    public delegate void RecvVorListEventHandler(ISimConnect sender, SIMCONNECT_RECV_VOR_LIST data);
    public delegate void RecvNdbListEventHandler(ISimConnect sender, SIMCONNECT_RECV_NDB_LIST data);
    public delegate void RecvWaypointListEventHandler(ISimConnect sender, SIMCONNECT_RECV_WAYPOINT_LIST data);
    public delegate void RecvEventMultiplayerServerStartedEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_MULTIPLAYER_SERVER_STARTED data);
    public delegate void RecvEventMultiplayerClientStartedEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_MULTIPLAYER_CLIENT_STARTED data);
    public delegate void RecvEventMultiplayerSessionEndedEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_MULTIPLAYER_SESSION_ENDED data);
    public delegate void RecvEventRaceEndEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_RACE_END data);
    public delegate void RecvEventRaceLapEventHandler(ISimConnect sender, SIMCONNECT_RECV_EVENT_RACE_LAP data);
    #endregion

    #region wire enums (values as SimConnect's own)
    /// <summary>
    /// Values count up from 0 in declaration order: NULL is 0, EXCEPTION 1, OPEN 2, EVENT 4,
    /// SIMOBJECT_DATA 8, CLIENT_DATA 16, EVENT_RACE_LAP 26. Inserting or moving a member shifts
    /// every value after it.
    /// </summary>
    public enum SIMCONNECT_RECV_ID
    {
        NULL,
        EXCEPTION,
        OPEN,
        QUIT,
        EVENT,
        EVENT_OBJECT_ADDREMOVE,
        EVENT_FILENAME,
        EVENT_FRAME,
        SIMOBJECT_DATA,
        SIMOBJECT_DATA_BYTYPE,
        WEATHER_OBSERVATION,
        CLOUD_STATE,
        ASSIGNED_OBJECT_ID,
        RESERVED_KEY,
        CUSTOM_ACTION,
        SYSTEM_STATE,
        CLIENT_DATA,
        EVENT_WEATHER_MODE,
        AIRPORT_LIST,
        VOR_LIST,
        NDB_LIST,
        WAYPOINT_LIST,
        EVENT_MULTIPLAYER_SERVER_STARTED,
        EVENT_MULTIPLAYER_CLIENT_STARTED,
        EVENT_MULTIPLAYER_SESSION_ENDED,
        EVENT_RACE_END,
        EVENT_RACE_LAP
    }

    /// <summary>
    /// Implicit values run from INVALID 0 through XYZ 16, with MAX at 17.
    /// DataStructureManager.GetDatumType can return INVALID but never MAX. Its SizeOf gives 0 for
    /// INVALID, STRINGV and MAX.
    /// </summary>
    public enum SIMCONNECT_DATATYPE
    {
        INVALID,
        INT32,
        INT64,
        FLOAT32,
        FLOAT64,
        STRING8,
        STRING32,
        STRING64,
        STRING128,
        STRING256,
        STRING260,
        STRINGV,
        INITPOSITION,
        MARKERSTATE,
        WAYPOINT,
        LATLONALT,
        XYZ,
        MAX
    }

    /// <summary>
    /// Three groups, told apart by the value shifted right by 8 bits. SCROLL_* are 0 to 7 and give
    /// 0. PRINT_* run from 0x100 (256) to 263 and give 1. MENU is 0x200 (512) and gives 2.
    /// </summary>
    public enum SIMCONNECT_TEXT_TYPE
    {
        SCROLL_BLACK,
        SCROLL_WHITE,
        SCROLL_RED,
        SCROLL_GREEN,
        SCROLL_BLUE,
        SCROLL_YELLOW,
        SCROLL_MAGENTA,
        SCROLL_CYAN,
        PRINT_BLACK = 0x100,
        PRINT_WHITE,
        PRINT_RED,
        PRINT_GREEN,
        PRINT_BLUE,
        PRINT_YELLOW,
        PRINT_MAGENTA,
        PRINT_CYAN,
        MENU = 0x200
    }
    #endregion
}
