using System;
using System.Collections.Generic;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// The explicit values match SIMCONNECT_PERIOD only up to 2. Value 3 is ON_SET here but
    /// SIM_FRAME there, so casting one enum to the other changes the meaning.
    /// </summary>
    public enum SIMCONNECT_CLIENT_DATA_PERIOD {
        /// <summary>
        /// Not a repeating data pattern.
        /// </summary>
        NEVER = 0,
        /// <summary>
        /// The single data item is requested, or sent. This option is only valid for
        /// <Link>SimConnect_SetClientData</Link>and<Link>SimConnect_RequestClientData</Link>.
        /// </summary>
        ONCE = 1,
        /// <summary>
        /// The data is transferred every visual (rendered) frame.
        /// </summary>
        VISUAL_FRAME = 2,
        /// <summary>
        /// The data is transferred every time it is changed. This option is only valid for
        /// <Link>SimConnect_RequestClientData</Link>.
        /// </summary>
        ON_SET = 3,
        /// <summary>
        /// The data is repeated at 1 second intervals.
        /// </summary>
        SECOND = 4,
    }

    /// <summary>
    /// The flags combine, so CHANGED | TAGGED is 3. TAGGED here is 0x2, while
    /// SIMCONNECT_CLIENT_DATA_SET_FLAG.TAGGED is 0x1.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_CLIENT_DATA_REQUEST_FLAG
    {
        /// <summary>
        /// No flags specified.
        /// </summary>
        DEFAULT = 0,
        /// <summary>
        /// The client will only be sent Client Data when the data values have changed.
        /// </summary>
        CHANGED = 0x1,
        /// <summary>
        /// The client will only be sent Client Data for those data fields for which the
        /// SIMCONNECT_CLIENT_DATA_SET_FLAG_TAGGED value is set.
        /// </summary>
        TAGGED = 0x2,
    }

    /// <summary>
    /// The set-side TAGGED is bit 0x1, unlike the request-side TAGGED at 0x2. A numeric cast
    /// between the two enums changes the meaning.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_CLIENT_DATA_SET_FLAG
    {
        /// <summary>
        /// No flags specified.
        /// </summary>
        DEFAULT = 0,
        /// <summary>
        /// Data will be sent to the client only for the fields that have the
        /// SIMCONNECT_CLIENT_DATA_REQUEST_FLAG_TAGGED data request flag specified.
        /// </summary>
        TAGGED = 0x1,
    }

    /// <summary>
    /// READ_ONLY is the only bit, so any value above 1 carries bits with no member.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_CREATE_CLIENT_DATA_FLAG
    {
        /// <summary>
        /// No flags specified.
        /// </summary>
        DEFAULT = 0,
        /// <summary>
        /// Write access is given to the creator only, read access is available for all other
        /// clients.
        /// </summary>
        READ_ONLY = 0x1,
    }

    /// <summary>
    /// Same bit values as SIMCONNECT_CLIENT_DATA_REQUEST_FLAG, so CHANGED | TAGGED is again 3.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_DATA_REQUEST_FLAG
    {
        /// <summary>
        /// No flags specified.
        /// </summary>
        DEFAULT = 0,
        /// <summary>
        /// The client will only be sent data when the data values have changed.
        /// </summary>
        CHANGED = 0x1,
        /// <summary>
        /// The client will only be sent data for those data fields for which the
        /// SIMCONNECT_DATA_SET_FLAG_TAGGED value is set.
        /// </summary>
        TAGGED = 0x2,
    }

    [Flags]
    public enum SIMCONNECT_DATA_SET_FLAG
    {
        DEFAULT = 0,
        /// <summary>
        /// TAGGED is 0x1 here but 0x2 in SIMCONNECT_DATA_REQUEST_FLAG, so the set-side and
        /// request-side tags are different bits.
        /// </summary>
        TAGGED = 0x00000001
    }

    /// <summary>
    /// With GROUPID_IS_PRIORITY set, the uint group argument of the TransmitClientEvent overloads
    /// is read as a priority, for example (uint)SIMCONNECT_GROUP_PRIORITY.STANDARD.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_EVENT_FLAG
    {
        /// <summary>
        /// Default.
        /// </summary>
        DEFAULT = 0,
        /// <summary>
        /// Event is sent as fast as possible.
        /// </summary>
        FAST_REPEAT_TIMER = 0x1,
        /// <summary>
        /// Event is sent at a rate of once per second.
        /// </summary>
        SLOW_REPEAT_TIMER = 0x2,
        /// <summary>
        /// GroupID is incremented from the last value known to the client add-on, so the add-on
        /// does not know the group priority levels. Higher recently set priorities will already
        /// have been handled, but lower values will be remembered and honored when the group
        /// priority returns to that level.
        /// </summary>
        GROUPID_IS_PRIORITY = 0x00000010,
    }

    /// <summary>
    /// Specifies the type of facilities for which to make a subscription or data request.
    /// </summary>
    public enum SIMCONNECT_FACILITY_LIST_TYPE
    {
        /// <summary>
        /// List of all the airports.
        /// </summary>
        AIRPORT,
        /// <summary>
        /// List all of the waypoints.
        /// </summary>
        WAYPOINT,
        /// <summary>
        /// List all of the NDB navaids.
        /// </summary>
        NDB,
        /// <summary>
        /// List all of the VOR navaids.
        /// </summary>
        VOR,
        /// <summary>
        /// List Count (Max. ID).
        /// </summary>
        COUNT
    }

    /// <summary>
    /// Priorities used for notification groups.
    /// </summary>
    public enum SIMCONNECT_GROUP_PRIORITY : uint
    {
        /// <summary>
        /// The enum is backed by uint because LOWEST, 4000000000, is above int.MaxValue
        /// (2147483647), so an int base would not compile. Smaller numbers rank higher.
        /// </summary>
        HIGHEST = 1,
        HIGHEST_MASKABLE = 10000000,
        STANDARD = 1900000000,
        DEFAULT = 2000000000,
        LOWEST = 4000000000,
    }

    /// <summary>
    /// Lists the options for the ATC result.
    /// </summary>
    public enum SIMCONNECT_MISSION_END
    {
        /// <summary>
        /// Pilot failed the mission.
        /// </summary>
        FAILED,
        /// <summary>
        /// Aircraft crashed.
        /// </summary>
        CRASHED,
        /// <summary>
        /// Pilot succeeded in the mission.
        /// </summary>
        SUCCEEDED,
    }

    /// <summary>
    /// Lists the options for the how often to get the SimObject data.
    /// </summary>
    public enum SIMCONNECT_PERIOD
    {
        /// <summary>
        /// Stop the periodic retrieval. <Link>SimConnect_RequestDataOnSimObject</Link>.
        /// </summary>
        NEVER,
        /// <summary>
        /// Get the SimObject data once.
        /// </summary>
        ONCE,
        /// <summary>
        /// Get the SimObject data every visual (rendered) frame.
        /// </summary>
        VISUAL_FRAME,
        /// <summary>
        /// Get the SimObject data every simulated frame.
        /// </summary>
        SIM_FRAME,
        /// <summary>
        /// Get the SimObject data every second.
        /// </summary>
        SECOND
    }

    /// <summary>
    /// Lists the definitions for simulation events.
    /// </summary>
    public enum SIMCONNECT_SIMULATION_EVENT
    {
        /// <summary>
        /// This event is sent once every second, the parameters holding the relative time since the
        /// last 1 second event.
        /// </summary>
        _1Sec = 0x2000000,
        /// <summary>
        /// This event is sent once every 4 seconds, the parameters holding the relative time since
        /// the last 4 second event.
        /// </summary>
        _4Sec,
        /// <summary>
        /// This event is sent 6 times a second, the parameters holding the relative time since the
        /// last 6 Hz event.
        /// </summary>
        _6Hz,
        /// <summary>
        /// An aircraft has been loaded.
        /// </summary>
        AircraftLoaded,
        /// <summary>
        /// The user aircraft has crashed.
        /// </summary>
        Crashed,
        /// <summary>
        /// The user aircraft crash sequence has completed. This event is only available by
        /// subscription. See <Link>SimConnect_SubscribeToSystemEvent</Link> and
        /// <Link>SimConnect_UnsubscribeFromSystemEvent</Link>.
        /// </summary>
        CrashReset,
        /// <summary>
        /// A flight has been loaded.
        /// </summary>
        FlightLoaded,
        /// <summary>
        /// A flight has been saved.
        /// </summary>
        FlightSaved,
        /// <summary>
        /// A flight plan has been activated.
        /// </summary>
        FlightPlanActivated,
        /// <summary>
        /// A flight plan has been deactivated.
        /// </summary>
        FlightPlanDeactivated,
        /// <summary>
        /// The simulation is in Frame mode, the parameter holds the current simulation frame rate.
        /// </summary>
        Frame,
        /// <summary>
        /// Simulation pause state.
        /// </summary>
        Pause,
        /// <summary>
        /// The simulation is paused.
        /// </summary>
        Paused,
        /// <summary>
        /// State of paused in Frame mode. This is passed through the <Link>SIMCONNECT_RECV
        /// _EVENT</Link>structure, and the parameter can be zero (indicating not paused) or 1 (paused).
        /// </summary>
        PauseFrame,
        /// <summary>
        /// If repositioning in the world the sim is initially paused through the main menu with the
        /// message "Disable Aircraft Control" or "Enable Aircraft Control" issued when completed.
        /// </summary>
        PositionChanged,
        /// <summary>
        /// State of the flight simulator simulating.
        /// </summary>
        Sim,
        /// <summary>
        /// The simulation has restarted.
        /// </summary>
        SimStart,
        /// <summary>
        /// The simulation has stopped.
        /// </summary>
        SimStop,
        /// <summary>
        /// Simulation sound. The parameter is a combination of flags represented by the following
        /// values:
        /// <list type="table">
        /// <listheader>
        /// <term>Flag value</term>
        /// <description>Description</description>
        /// </listheader>
        /// <item>
        /// <term>0</term>
        /// <description>Sound system off.</description>
        /// </item>
        /// <item>
        /// <term>1</term>
        /// <description>Sound system on.</description>
        /// </item>
        /// </list>
        /// </summary>
        Sound,
        /// <summary>
        /// The simulation has been unpaused.
        /// </summary>
        Unpaused,
        /// <summary>
        /// The view has changed.
        /// </summary>
        View,
        /// <summary>
        /// The Weather Mode has changed.
        /// </summary>
        WeatherModeChanged,
        /// <summary>
        /// Tells the client that an object has been added to the simulation.
        /// </summary>
        ObjectAdded,
        /// <summary>
        /// Tells the client that an object has been removed to the simulation.
        /// </summary>
        ObjectRemoved,
        /// <summary>
        /// The current mission has been completed.
        /// </summary>
        MissionCompleted,
        /// <summary>
        /// A Custom Mission Action has been executed.
        /// </summary>
        CustomMissionActionExecuted,
        /// <summary>
        /// A connection to a Multiplayer Server has been started.
        /// </summary>
        MultiplayerClientStarted,
        /// <summary>
        /// A Multiplayer Server session has been started.
        /// </summary>
        MultiplayerServerStarted,
        /// <summary>
        /// Any connection to a Multiplayer Server has been shut down.
        /// </summary>
        MultiplayerSessionEnded,
        /// <summary>
        /// The current race has ended.
        /// </summary>
        RaceEnd,
        /// <summary>
        /// The user has completed a race lap.
        /// </summary>
        RaceLap,
    }

    /// <summary>
    /// Lists the simulation object types.
    /// </summary>
    public enum SIMCONNECT_SIMOBJECT_TYPE
    {
        /// <summary>
        /// All user controlled objects (only available with
        /// SimConnect_RequestDataOnSimObjectType).
        /// </summary>
        USER,
        /// <summary>
        /// All objects of a type. Use this to specify type of object.
        /// </summary>
        ALL,
        /// <summary>
        /// All aircraft objects.
        /// </summary>
        AIRCRAFT,
        /// <summary>
        /// All helicopter objects.
        /// </summary>
        HELICOPTER,
        /// <summary>
        /// All boats.
        /// </summary>
        BOAT,
        /// <summary>
        /// All ground vehicles.
        /// </summary>
        GROUND
    }

    /// <summary>
    /// Test the Sound event parameter with &amp; MASTER: 1 means the sound system is on and 0 means
    /// off.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_SOUND_SYSTEM_EVENT_DATA
    {
        /// <summary>
        /// Master sound flag.
        /// </summary>
        MASTER = 0x1,
    }

    /// <summary>
    /// The values are implicit, OFF being 0 and ON 1, so reordering the members swaps them.
    /// </summary>
    public enum SIMCONNECT_STATE
    {
        OFF,
        ON
    }

    /// <summary>
    /// The bits combine; test each view kind with &amp;. For example, 0x3 holds both cockpit views.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_VIEW_SYSTEM_EVENT_DATA
    {
        COCKPIT_2D = 0x1,
        COCKPIT_VIRTUAL = 0x2,
        ORTHOGONAL = 0x4,
    }

    /// <summary>
    /// The members keep the full SIMCONNECT_RECV_ID_ prefix. The four bits are independent, so 0xF
    /// means nav signal, localizer, glide slope and DME are all present.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_VOR_FLAGS
    {
        SIMCONNECT_RECV_ID_VOR_LIST_HAS_NAV_SIGNAL = 0x00000001,
        SIMCONNECT_RECV_ID_VOR_LIST_HAS_LOCALIZER = 0x00000002,
        SIMCONNECT_RECV_ID_VOR_LIST_HAS_GLIDE_SLOPE = 0x00000004,
        SIMCONNECT_RECV_ID_VOR_LIST_HAS_DME = 0x00000008
    }

    /// <summary>
    /// Waypoint flags.
    /// </summary>
    [Flags]
    public enum SIMCONNECT_WAYPOINT_FLAGS
    {
        /// <summary>
        /// NONE is 0 and the first defined bit is 4, so the values 1 and 2 have no member here. The
        /// flags add up, for example SPEED_REQUESTED | ALTITUDE_IS_AGL is 36.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// The waypoint specifies a required speed (or indicates that the specified speed has been
        /// changed from a previous requested speed).
        /// </summary>
        SPEED_REQUESTED = 4,
        /// <summary>
        /// The waypoint specifies a required throttle (or indicates that the specified throttle
        /// position has been changed from a previous requested speed).
        /// </summary>
        THROTTLE_REQUESTED = 8,
        /// <summary>
        /// The AI will calculate the vertical speed (or indicates that the vertical speed has been
        /// changed to be calculated by the AI).
        /// </summary>
        COMPUTE_VERTICAL_SPEED = 16,
        /// <summary>
        /// The specified waypoint altitude will be an AGL (above ground level) altitude.
        /// </summary>
        ALTITUDE_IS_AGL = 32,
        /// <summary>
        /// The waypoint will allow the Sim to land at a suitable airport. Note that if altitude
        /// isn’t set or set to 0, and this flag is set, then the Sim will load user aircraft on the
        /// ground. The default position is the first entry in the file.
        /// </summary>
        ON_GROUND = 0x00100000,
        /// <summary>
        /// This flag randomly reverses the waypoint type generated at runtime. If it’s a regular
        /// waypoint, it will be turned into a reverse waypoint, and vice versa. Note, waypoint type is
        /// generated at runtime.
        /// </summary>
        REVERSE = 0x00200000,
        /// <summary>
        /// This flag randomly sets the waypoint to wrap to the first waypoint. Set this flag for the
        /// last waypoint in the flight plan to make the AI aircraft return to the beginning of the
        /// flight plan.
        /// </summary>
        WRAP_TO_FIRST = 0x00400000,
    }

    /// <summary>
    /// Weather modes.
    /// </summary>
    public enum SIMCONNECT_WEATHER_MODE
    {
        /// <summary>
        /// No active weather modification.
        /// </summary>
        THEME,
        /// <summary>
        /// Real weather derived from the Microsoft© MSN servers.
        /// </summary>
        RWW,
        /// <summary>
        /// Custom defined weather.
        /// </summary>
        CUSTOM,
        /// <summary>
        /// Global static weather.
        /// </summary>
        GLOBAL,
    }
}
