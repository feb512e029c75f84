/*
 * Carries VOR facility data: the inherited NDB and waypoint fields plus flags, a localizer value,
 * and a glide slope position and angle.
 */
using System;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// VOR Datenstruktur
    /// </summary>
    public class SIMCONNECT_DATA_FACILITY_VOR : SIMCONNECT_DATA_FACILITY_NDB
    {
        /// <summary>
        /// Flags
        /// </summary>
        public SIMCONNECT_VOR_FLAGS Flags;
        public float fLocalizer;
        public double GlideLat;
        public double GlideLon;
        public double GlideAlt;
        public float fGlideSlopeAngle;
    }
}
