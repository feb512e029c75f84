using System;
using System.Runtime.InteropServices;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    [DataStruct()]
    public class SIMCONNECT_DATA_XYZ
    {
        /// <summary>
        /// The index given to each field fixes the order x, y, z, and changing it changes which
        /// component each value maps to.
        /// </summary>
        [InternalDataItem(0)]
        public double x;
        [InternalDataItem(1)]
        public double y;
        [InternalDataItem(2)]
        public double z;
        public SIMCONNECT_DATA_XYZ() { }
        public SIMCONNECT_DATA_XYZ(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
    public class SIMCONNECT_RECV
    {
        public uint dwVersion;
        public SIMCONNECT_RECV_ID dwID;
    }
    public class SIMCONNECT_RECV_AIRPORT_LIST : SIMCONNECT_RECV_FACILITIES_LIST
    {
        // First entry in this array
        public SIMCONNECT_DATA_FACILITY_AIRPORT[] rgData;
    }
    public class SIMCONNECT_RECV_ASSIGNED_OBJECT_ID : SIMCONNECT_RECV
    {
        public UInt32 dwRequestID;    // The ID passed to the associated call, for example RequestDataOnSimobjectType
        public UInt32 dwObjectID;
    }
    public class SIMCONNECT_RECV_EVENT : SIMCONNECT_RECV
    {
        /// <summary>
        /// All bits set (0xffffffff) marks an event that belongs to no known group, so compare
        /// uGroupID against this constant before using it as a group ID.
        /// </summary>
        public const UInt32 UNKNOWN_GROUP = 0xffffffff;
        public uint uGroupID;               // The ID of the group, or the Priority if uGroupID is the highest
        public uint uEventID;               // The ID of the event 
        public uint dwData;                 // The data attached to the event, e.g. an index
        public SIMCONNECT_SIMULATION_EVENT EventID;
    }
    public class SIMCONNECT_RECV_CLIENT_DATA : SIMCONNECT_RECV_DATA_BASE
    {
    };
    public class SIMCONNECT_RECV_CLOUD_STATE : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public byte[] rgData;       // The variable length array of Cloud State data
    }
    public class SIMCONNECT_RECV_CUSTOM_ACTION : SIMCONNECT_RECV_EVENT
    {
        public Guid GuidInstanceId;     // GUID of instance which sent the custom action event
        public UInt32 dwWaitForCompletion;  // Non-zero means client is waiting for send completion event
        public string szPayLoad;
    }
    public class SIMCONNECT_RECV_DATA_BASE : SIMCONNECT_RECV
    {
        public uint dwRequestID;    // The ID passed to the associated call, for example RequestDataOnSimobjectType
        public uint dwObjectID;
        public uint dwDefineID;
        public SIMCONNECT_DATA_REQUEST_FLAG dwFlags;
        /// <summary>
        /// Counting is 1-based, so the last item of a batch arrives when dwentrynumber equals
        /// dwoutof; for 3 items the values run 1, 2, 3.
        /// </summary>
        public uint dwentrynumber;        // Index, starting at 1, indicating which data this is of a total outof data items
        public uint dwoutof;             // The total number of data items being received
        public uint dwDefineCount;        // The number of datum in an element of the array of data being return
        /// <summary>
        /// Declared as object, not a typed array, so the payload's shape depends on dwDefineID and
        /// a reader has to cast it to the type it registered for that definition.
        /// </summary>
        public object dwData;         // Start of an array of data structures of the type requested in the call
    }
    public class SIMCONNECT_RECV_EVENT_FILENAME : SIMCONNECT_RECV_EVENT
    {
        /// <summary>
        /// A leading "\\" is the only thing that separates a file saved by the user from one saved
        /// by the sim, so trimming or normalising the name loses that distinction.
        /// </summary>
        public string szFileName;   // The name of a file saved either by the user (in which case there is a leading "\\" on the name), 
                                  // or by the sim (and there is no leading "\\") UTF-8
        public UInt32 dwFlags;          // Flags, see SIMCONNECT_SAVE_FILE_FLAG
    }
}
