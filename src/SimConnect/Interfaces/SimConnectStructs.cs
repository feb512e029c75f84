/*
 * Defines managed shapes for simulator data: initial positions, latitude/longitude/altitude
 * points, marker states, AI waypoints, race results and waypoint facilities. Classes marked
 * DataStruct tag each field with an InternalDataItem index, numbered from zero in declaration
 * order. The small sealed classes each wrap one nested record under a named DataItem. The waypoint
 * class chains its shorter constructors into the six-argument one and fills any omitted value with
 * zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Collections.Generic;

namespace IXROREN.neXt.SimConnect.Interfaces {

    /// <summary>
    /// Adds fMagVar as the only field beyond the inherited airport facility data.
    /// </summary>
    public class SIMCONNECT_DATA_FACILITY_WAYPOINT : SIMCONNECT_DATA_FACILITY_AIRPORT {
        public float fMagVar;
    }


    [DataStruct]
    public class SIMCONNECT_DATA_INITPOSITION {
        [InternalDataItem(0)]
        public double Latitude;

        [InternalDataItem(1)]
        public double Longitude;

        [InternalDataItem(2)]
        public double Altitude;

        [InternalDataItem(3)]
        public double Pitch;

        [InternalDataItem(4)]
        public double Bank;

        [InternalDataItem(5)]
        public double Heading;

        [InternalDataItem(6)]
        public bool OnGround;

        [InternalDataItem(7)]
        public uint Airspeed;

        public SIMCONNECT_DATA_INITPOSITION() {}

        /// <summary>
        /// Parameter names match the field names, so each assignment needs this. to write the field
        /// rather than the parameter.
        /// </summary>
        public SIMCONNECT_DATA_INITPOSITION(
           double Latitude,
           double Longitude,
           double Altitude,
           double Pitch,
           double Bank,
           double Heading,
           bool OnGround,
           uint Airspeed)
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Altitude = Altitude;
            this.Pitch = Pitch;
            this.Bank = Bank;
            this.Heading = Heading;
            this.OnGround = OnGround;
            this.Airspeed = Airspeed;
        }
    }
    [DataStruct]
    public sealed class InitialPosition
    {
        /// <summary>
        /// No initializer, so data stays null until a caller assigns a record.
        /// </summary>
        [DataItem("Initial Position")]
        public SIMCONNECT_DATA_INITPOSITION data;
    }
    [DataStruct]
    public sealed class AIWaypointList
    {
        [DataItem("AI Waypoint List")]
        public SIMCONNECT_DATA_WAYPOINT data;
    }
    [DataStruct]
    public sealed class MarkerState
    {
        [DataItem("Marker State")]
        public SIMCONNECT_DATA_MARKERSTATE data;
    }
    [DataStruct]
    public class SIMCONNECT_DATA_LATLONALT {
        [InternalDataItem(0)]
        public double Latitude;

        [InternalDataItem(1)]
        public double Longitude;

        [InternalDataItem(2)]
        public double Altitude;

        public SIMCONNECT_DATA_LATLONALT() {}

        public SIMCONNECT_DATA_LATLONALT(
        double Latitude,
        double Longitude,
        double Altitude) {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Altitude = Altitude;
        }
    }

    [DataStruct]
    public class SIMCONNECT_DATA_MARKERSTATE {
        /// <summary>
        /// Starts as an empty string, so a record built with the parameterless constructor never
        /// holds a null name.
        /// </summary>
        [InternalDataItem(0, 64)]
        public string szMarkerName = "";

        [InternalDataItem(1)]
        public uint dwMarkerState;

        public SIMCONNECT_DATA_MARKERSTATE() {
        }

        public SIMCONNECT_DATA_MARKERSTATE(string szMarkerName, uint dwMarkerState)
        {
            this.szMarkerName = szMarkerName;
            this.dwMarkerState = dwMarkerState;
        }
    }

    /// <summary>
    /// Unlike the neighbouring classes, this has no DataStruct or InternalDataItem tags, and its
    /// string fields start as null.
    /// </summary>
    public class SIMCONNECT_DATA_RACE_RESULT
    {
        public uint dwNumberOfRacers;

        public Guid MissionGUID;

        public string szPlayerName;

        public string szSessionType;

        public string szAircraft;

        public string szPlayerRole;

        public double fTotalTime;

        public double fPenaltyTime;

        public uint dwIsDisqualified;
    }

    [DataStruct]
    public class SIMCONNECT_DATA_WAYPOINT
    {
        [InternalDataItem(0)]
        public double Latitude;

        [InternalDataItem(1)]
        public double Longitude;

        [InternalDataItem(2)]
        public double Altitude;

        [InternalDataItem(3)]
        public SIMCONNECT_WAYPOINT_FLAGS Flags;

        /// <summary>
        /// The five-argument constructor sets only one of ktsSpeed and percentThrottle and leaves
        /// the other at zero.
        /// </summary>
        [InternalDataItem(4)]
        public double ktsSpeed;
        [InternalDataItem(5)]
        public double percentThrottle;
        public SIMCONNECT_DATA_WAYPOINT()
        {
        }

        public SIMCONNECT_DATA_WAYPOINT(double Latitude,
        double Longitude,
        double Altitude,
        SIMCONNECT_WAYPOINT_FLAGS Flags,
        double ktsSpeed,
        double percentThrottle)
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Altitude = Altitude;
            this.Flags = Flags;
            this.ktsSpeed = ktsSpeed;
            this.percentThrottle = percentThrottle;
        }

        /// <summary>
        /// The THROTTLE_REQUESTED bit decides where SpeedOrThrottle goes, and other flag bits do
        /// not affect the choice. With the bit set and 75, ktsSpeed is 0 and percentThrottle is 75.
        /// Without the bit and 250, ktsSpeed is 250 and percentThrottle is 0.
        /// </summary>
        public SIMCONNECT_DATA_WAYPOINT(double Latitude,
        double Longitude,
        double Altitude,
        SIMCONNECT_WAYPOINT_FLAGS Flags,
        double SpeedOrThrottle)
            : this(Latitude, Longitude, Altitude, Flags,
                (Flags & SIMCONNECT_WAYPOINT_FLAGS.THROTTLE_REQUESTED) == 0 ? SpeedOrThrottle : 0,
                (Flags & SIMCONNECT_WAYPOINT_FLAGS.THROTTLE_REQUESTED) != 0 ? SpeedOrThrottle : 0)
        { }

        /// <summary>
        /// Passes zero for both speed and throttle, and the integer literals widen to double.
        /// </summary>
        public SIMCONNECT_DATA_WAYPOINT(double Latitude,
        double Longitude,
        double Altitude,
        SIMCONNECT_WAYPOINT_FLAGS Flags) : this(Latitude, Longitude, Altitude, Flags, 0, 0) { }

        /// <summary>
        /// The literal 0 converts implicitly to the flags enum, so the waypoint has no flag bits
        /// set and both speed and throttle are zero.
        /// </summary>
        public SIMCONNECT_DATA_WAYPOINT(double Latitude,
        double Longitude,
        double Altitude) : this(Latitude, Longitude, Altitude, 0, 0, 0) {}
    }
}
