/*
 * Reads the packets the SimConnect server sends over a stream and turns each one into the
 * SIMCONNECT_RECV object of its id, alongside small types the client shares.
 * BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI runs a background thread that reads a 12-byte header and
 * then the rest of the packet, and passes each packet as a MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ to
 * the dispatch callback it was built with. NAIFGDIIPKKCGNLEEHGJFNCODMBDJLNIGIOB.Parse takes such a
 * packet and reads its body field by field in the packed order of the packet's id. The receiver
 * and its Stop method share only the volatile stopping flag: after Stop, no more packets are
 * dispatched and no failure is reported. SimulatorProcess checks whether a simulator process runs
 * on this machine.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface
{
    /// <summary>
    /// A request that waits for the simulator's answer.
    /// </summary>
    internal class PendingRequest
    {
    }

    /// <summary>
    /// An entry of the connection's request maps.
    /// </summary>
    internal class KHNPKLEGPPMGIMPDPDEMNLGKFMBFJELCFHPJ : PendingRequest
    {
    }

    /// <summary>
    /// What a connection is being opened with.
    /// </summary>
    internal class ConnectionContext
    {
    }

    /// <summary>
    /// The state of the client connection (SIMCONNECT_CLIENT_STATE in SimConnect.cs).
    /// </summary>
    internal enum MGLJCBOFKFNEEEJDKOFIEBPDGNMOFDNGMGFH
    {
        /// <summary>
        /// Created is the value 0, so a field of this type that has not been set yet reads as
        /// Created.
        /// </summary>
        Created,
        Opened,
        Closed
    }

    /// <summary>
    /// The order in which a settings-driven Open has tried the IP protocols.
    /// </summary>
    internal enum TRIED_MODES
    {
        /// <summary>
        /// NEITHER is 0, so it is the default before any protocol has been tried.
        /// </summary>
        NEITHER,
        IPv4,
        IPv6
    }

    /// <summary>
    /// The results the packet writers return: 0 when sent, a negative value when not.
    /// </summary>
    internal enum HResult
    {
        OK = 0,
        /// <summary>
        /// unchecked is needed because 0x80004005 is larger than int.MaxValue; the cast wraps it to
        /// -2147467259, the COM E_FAIL code, which makes Fail negative as the summary needs.
        /// </summary>
        Fail = unchecked((int)0x80004005)
    }

    /// <summary>
    /// The object type the data requests name: the user aircraft.
    /// </summary>
    internal static class SERVICE_POINTS
    {
        public const SIMCONNECT_SIMOBJECT_TYPE SIMCONNECT_SIMOBJECT_TYPE_USER = SIMCONNECT_SIMOBJECT_TYPE.USER;
    }

    /// <summary>
    /// Looks for the simulators' processes on this machine.
    /// </summary>
    internal static class SimulatorProcess
    {
        /// <summary>
        /// Returns true at the first name that has at least one process and does not look at the
        /// names after it; with no names given it returns false.
        /// </summary>
        internal static bool IsRunning(params string[] processNames)
        {
            foreach (string name in processNames)
            {
                // GetProcessesByName takes the name without its .exe extension, so "fsx" matches
                // fsx.exe.
                Process[] found = Process.GetProcessesByName(name);
                foreach (Process process in found)
                {
                    // Each Process holds a handle, so all of them are disposed before the result
                    // is chosen; the array's Length is still readable afterwards.
                    process.Dispose();
                }
                if (found.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool IsFsxRunning()
        {
            return IsRunning("fsx");
        }
    }

    /// <summary>
    /// One packet received from the simulator: its header and its body.
    /// </summary>
    internal class MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ
    {
        /// <summary>
        /// Size counts the whole packet, header included, so the body is Size - 12 bytes long.
        /// </summary>
        public uint Size;
        public uint Version;
        public SIMCONNECT_RECV_ID Id;
        public byte[] Body;
    }

    /// <summary>
    /// Reads the packets the simulator sends on its own thread and hands each one on.
    /// </summary>
    internal class BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI
    {
        private readonly Stream stream;
        /// <summary>
        /// The receiver passes itself as the first argument, so one handler can tell which receiver
        /// a packet came from.
        /// </summary>
        private readonly Action<BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI, MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ> dispatch;
        private readonly Action<Exception> failed;
        /// <summary>
        /// Stop writes this flag on the caller's thread and Run reads it on the receiver thread;
        /// volatile makes the write visible to the loop without a lock.
        /// </summary>
        private volatile bool stopping;

        /// <summary>
        /// Nothing is read until Start is called.
        /// </summary>
        public BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI(Stream stream, Action<BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI, MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ> dispatch, Action<Exception> failed)
        {
            this.stream = stream;
            this.dispatch = dispatch;
            this.failed = failed;
        }

        public void Start()
        {
            // A background thread does not keep the process alive once the foreground threads have
            // ended.
            new Thread(Run) { IsBackground = true, Name = "SimConnect receiver" }.Start();
        }

        /// <summary>
        /// Ends the loop; closing the stream ends a read that is waiting.
        /// </summary>
        public void Stop()
        {
            // Setting the flag does not interrupt a read that is blocked; the loop sees it only
            // after that read returns, and a packet completed after this point is dropped rather
            // than dispatched.
            stopping = true;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so this loops until count bytes are in.
        /// For example, with count 12 a read of 5 and then a read of 7 fill the buffer. A read of 0
        /// means the stream has ended, and any bytes already read are thrown away with the null.
        /// </summary>
        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        private void Run()
        {
            try
            {
                while (!stopping)
                {
                    // The header is three uint32 values at offsets 0, 4 and 8 (size, version, id),
                    // in the machine's byte order as BitConverter reads it.
                    byte[] header = ReadExactly(12);
                    if (header == null)
                    {
                        break;
                    }
                    var message = new MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ
                    {
                        Size = BitConverter.ToUInt32(header, 0),
                        Version = BitConverter.ToUInt32(header, 4),
                        Id = (SIMCONNECT_RECV_ID)BitConverter.ToUInt32(header, 8)
                    };
                    // A Size of 24 gives a 12-byte body. A Size of 12 or less gives an empty body
                    // without reading, so the next header starts right after this one.
                    message.Body = message.Size > 12 ? ReadExactly((int)message.Size - 12) : new byte[0];
                    if (message.Body == null)
                    {
                        break;
                    }
                    // A packet that was completed after Stop is dropped rather than dispatched.
                    if (!stopping)
                    {
                        dispatch(this, message);
                    }
                }
                // The loop leaves without stopping only when the stream has ended, which is
                // reported as an EndOfStreamException; a loop ended by Stop reports nothing.
                if (!stopping)
                {
                    failed(new EndOfStreamException("the simulator closed the connection"));
                }
            }
            catch (Exception e)
            {
                // This also catches exceptions thrown by dispatch, and any of them ends the
                // receiver thread. An error caused by closing the stream during Stop is not
                // reported.
                if (!stopping)
                {
                    failed(e);
                }
            }
        }
    }

    /// <summary>
    /// Turns received packets into the SIMCONNECT_RECV_* objects of their ids.
    /// </summary>
    internal class NAIFGDIIPKKCGNLEEHGJFNCODMBDJLNIGIOB
    {
        /// <summary>
        /// Always consumes length bytes, because the field has a fixed width, but keeps only the
        /// text before the first NUL. For example, a 9-byte field holding "KSEA" followed by five
        /// zero bytes gives "KSEA".
        /// </summary>
        internal static string ReadString(BinaryReader reader, int length)
        {
            byte[] bytes = reader.ReadBytes(length);
            int end = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, end < 0 ? bytes.Length : end);
        }

        /// <summary>
        /// Reads up to and including the NUL, which is left out of the text. Without a NUL it stops
        /// at the end of the stream, so it needs a stream with a Length, as the MemoryStream in
        /// Parse has.
        /// </summary>
        internal static string ReadStringZ(BinaryReader reader)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                byte b = reader.ReadByte();
                if (b == 0)
                {
                    break;
                }
                bytes.Add(b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        /// <summary>
        /// Returns the same instance typed as T, so callers can go on to set the fields of the
        /// derived event type. It consumes 12 bytes: the group, the event and the data.
        /// </summary>
        private static T ReadEvent<T>(BinaryReader r, T e) where T : SIMCONNECT_RECV_EVENT
        {
            e.uGroupID = r.ReadUInt32();
            e.uEventID = r.ReadUInt32();
            e.dwData = r.ReadUInt32();
            // System events subscribed by SIMCONNECT_SIMULATION_EVENT come back under its value.
            e.EventID = (SIMCONNECT_SIMULATION_EVENT)e.uEventID;
            return e;
        }

        /// <summary>
        /// Reads seven uint32 fields (28 bytes), then takes every byte left in the body as raw
        /// data. For example, a 36-byte body leaves 8 data bytes.
        /// </summary>
        private static T ReadData<T>(BinaryReader r, T d) where T : SIMCONNECT_RECV_DATA_BASE
        {
            d.dwRequestID = r.ReadUInt32();
            d.dwObjectID = r.ReadUInt32();
            d.dwDefineID = r.ReadUInt32();
            d.dwFlags = (SIMCONNECT_DATA_REQUEST_FLAG)r.ReadUInt32();
            d.dwentrynumber = r.ReadUInt32();
            d.dwoutof = r.ReadUInt32();
            d.dwDefineCount = r.ReadUInt32();
            // The data bytes stay as they came until the connection reads them into an instance.
            d.dwData = r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position));
            return d;
        }

        /// <summary>
        /// Reads only the four list fields; the caller then reads dwArraySize items that follow
        /// them.
        /// </summary>
        private static T ReadList<T>(BinaryReader r, T list) where T : SIMCONNECT_RECV_FACILITIES_LIST
        {
            list.dwRequestID = r.ReadUInt32();
            list.dwArraySize = r.ReadUInt32();
            list.dwentrynumber = r.ReadUInt32();
            list.dwoutof = r.ReadUInt32();
            return list;
        }

        /// <summary>
        /// Reads a packed record with no padding: a 9-byte ICAO code and three doubles, 33 bytes in
        /// all. ReadWaypoint reads these fields first and then adds a float (37 bytes), and ReadNdb
        /// adds a uint32 after that (41 bytes).
        /// </summary>
        private static T ReadAirport<T>(BinaryReader r, T a) where T : SIMCONNECT_DATA_FACILITY_AIRPORT
        {
            a.Icao = ReadString(r, 9);
            a.Latitude = r.ReadDouble();
            a.Longitude = r.ReadDouble();
            a.Altitude = r.ReadDouble();
            return a;
        }

        private static T ReadWaypoint<T>(BinaryReader r, T w) where T : SIMCONNECT_DATA_FACILITY_WAYPOINT
        {
            ReadAirport(r, w).fMagVar = r.ReadSingle();
            return w;
        }

        private static T ReadNdb<T>(BinaryReader r, T n) where T : SIMCONNECT_DATA_FACILITY_NDB
        {
            ReadWaypoint(r, n).fFrequency = r.ReadUInt32();
            return n;
        }

        /// <summary>
        /// Reads 1080 bytes: 4 for the racer count, a 16-byte GUID, four 260-byte texts, two
        /// doubles and a final uint32.
        /// </summary>
        private static SIMCONNECT_DATA_RACE_RESULT ReadRaceResult(BinaryReader r)
        {
            return new SIMCONNECT_DATA_RACE_RESULT
            {
                dwNumberOfRacers = r.ReadUInt32(),
                MissionGUID = new Guid(r.ReadBytes(16)),
                szPlayerName = ReadString(r, 260),
                szSessionType = ReadString(r, 260),
                szAircraft = ReadString(r, 260),
                szPlayerRole = ReadString(r, 260),
                fTotalTime = r.ReadDouble(),
                fPenaltyTime = r.ReadDouble(),
                dwIsDisqualified = r.ReadUInt32()
            };
        }

        /// <summary>
        /// Reads the items one after another from the current position. A count of 0 gives an empty
        /// array.
        /// </summary>
        private static T[] ReadArray<T>(BinaryReader r, uint count, Func<BinaryReader, T> read)
        {
            var items = new T[count];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = read(r);
            }
            return items;
        }

        /// <summary>
        /// The body is read in the packed field order of the packet's id. Bytes left over after a
        /// case are ignored, and a body shorter than its case needs makes BinaryReader throw
        /// EndOfStreamException out of Parse. An id with no case gives a bare SIMCONNECT_RECV that
        /// carries only its version and id.
        /// </summary>
        public SIMCONNECT_RECV Parse(MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ message)
        {
            var r = new BinaryReader(new MemoryStream(message.Body), Encoding.UTF8);
            SIMCONNECT_RECV recv;
            switch (message.Id)
            {
                case SIMCONNECT_RECV_ID.EXCEPTION:
                    recv = new SIMCONNECT_RECV_EXCEPTION { dwException = r.ReadUInt32(), dwSendID = r.ReadUInt32(), dwIndex = r.ReadUInt32() };
                    break;
                case SIMCONNECT_RECV_ID.OPEN:
                    // A 256-byte fixed name, then eight int32 version numbers and two reserved
                    // uint32 values.
                    recv = new SIMCONNECT_RECV_OPEN
                    {
                        ApplicationName = ReadString(r, 256),
                        dwApplicationVersionMajor = r.ReadInt32(),
                        dwApplicationVersionMinor = r.ReadInt32(),
                        dwApplicationBuildMajor = r.ReadInt32(),
                        dwApplicationBuildMinor = r.ReadInt32(),
                        dwSimConnectVersionMajor = r.ReadInt32(),
                        dwSimConnectVersionMinor = r.ReadInt32(),
                        dwSimConnectBuildMajor = r.ReadInt32(),
                        dwSimConnectBuildMinor = r.ReadInt32(),
                        dwReserved1 = r.ReadUInt32(),
                        dwReserved2 = r.ReadUInt32()
                    };
                    break;
                case SIMCONNECT_RECV_ID.QUIT:
                    recv = new SIMCONNECT_RECV_QUIT();
                    break;
                case SIMCONNECT_RECV_ID.EVENT:
                    recv = ReadEvent(r, new SIMCONNECT_RECV_EVENT());
                    break;
                case SIMCONNECT_RECV_ID.EVENT_OBJECT_ADDREMOVE:
                    // ReadEvent returns the derived type, but recv is typed as the base, so the
                    // added object-type field is set through a cast.
                    recv = ReadEvent(r, new SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE());
                    ((SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE)recv).eObjType = (SIMCONNECT_SIMOBJECT_TYPE)r.ReadUInt32();
                    break;
                case SIMCONNECT_RECV_ID.EVENT_FILENAME:
                    // The 12 event bytes are followed by a 260-byte fixed path and a uint32 of
                    // flags.
                    var filename = ReadEvent(r, new SIMCONNECT_RECV_EVENT_FILENAME());
                    filename.szFileName = ReadString(r, 260);
                    filename.dwFlags = r.ReadUInt32();
                    recv = filename;
                    break;
                case SIMCONNECT_RECV_ID.EVENT_FRAME:
                    // Two floats follow the event fields: the frame rate, then the simulation
                    // speed.
                    var frame = ReadEvent(r, new SIMCONNECT_RECV_EVENT_FRAME());
                    frame.fFrameRate = r.ReadSingle();
                    frame.fSimSpeed = r.ReadSingle();
                    recv = frame;
                    break;
                case SIMCONNECT_RECV_ID.SIMOBJECT_DATA:
                    // These three ids share one layout, so ReadData fills each of them the same
                    // way.
                    recv = ReadData(r, new SIMCONNECT_RECV_SIMOBJECT_DATA());
                    break;
                case SIMCONNECT_RECV_ID.SIMOBJECT_DATA_BYTYPE:
                    recv = ReadData(r, new SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE());
                    break;
                case SIMCONNECT_RECV_ID.CLIENT_DATA:
                    recv = ReadData(r, new SIMCONNECT_RECV_CLIENT_DATA());
                    break;
                case SIMCONNECT_RECV_ID.WEATHER_OBSERVATION:
                    // The METAR text has no fixed width; it runs up to its NUL.
                    recv = new SIMCONNECT_RECV_WEATHER_OBSERVATION { dwRequestID = r.ReadUInt32(), szMetar = ReadStringZ(r) };
                    break;
                case SIMCONNECT_RECV_ID.CLOUD_STATE:
                    var cloud = new SIMCONNECT_RECV_CLOUD_STATE { dwRequestID = r.ReadUInt32() };
                    // The cloud data is length-prefixed: a uint32 count, then that many bytes.
                    cloud.rgData = r.ReadBytes((int)r.ReadUInt32());
                    recv = cloud;
                    break;
                case SIMCONNECT_RECV_ID.ASSIGNED_OBJECT_ID:
                    recv = new SIMCONNECT_RECV_ASSIGNED_OBJECT_ID { dwRequestID = r.ReadUInt32(), dwObjectID = r.ReadUInt32() };
                    break;
                case SIMCONNECT_RECV_ID.RESERVED_KEY:
                    // Two fixed-width texts of 30 and 50 bytes.
                    recv = new SIMCONNECT_RECV_RESERVED_KEY { szChoiceReserved = ReadString(r, 30), szReservedKey = ReadString(r, 50) };
                    break;
                case SIMCONNECT_RECV_ID.CUSTOM_ACTION:
                    var action = ReadEvent(r, new SIMCONNECT_RECV_CUSTOM_ACTION());
                    // After the event fields come a 16-byte GUID, a uint32, and then a payload
                    // that runs up to its NUL.
                    action.GuidInstanceId = new Guid(r.ReadBytes(16));
                    action.dwWaitForCompletion = r.ReadUInt32();
                    action.szPayLoad = ReadStringZ(r);
                    recv = action;
                    break;
                case SIMCONNECT_RECV_ID.SYSTEM_STATE:
                    // Three values follow the request id: a uint32, a float and a 260-byte fixed
                    // text.
                    recv = new SIMCONNECT_RECV_SYSTEM_STATE { dwRequestID = r.ReadUInt32(), dwInteger = r.ReadUInt32(), fFloat = r.ReadSingle(), szString = ReadString(r, 260) };
                    break;
                case SIMCONNECT_RECV_ID.EVENT_WEATHER_MODE:
                    recv = ReadEvent(r, new SIMCONNECT_RECV_EVENT_WEATHER_MODE());
                    break;
                case SIMCONNECT_RECV_ID.AIRPORT_LIST:
                    var airports = ReadList(r, new SIMCONNECT_RECV_AIRPORT_LIST());
                    // Each airport takes 33 bytes, so a list of 3 reads 99 bytes after the 16 list
                    // bytes.
                    airports.rgData = ReadArray(r, airports.dwArraySize, x => ReadAirport(x, new SIMCONNECT_DATA_FACILITY_AIRPORT()));
                    recv = airports;
                    break;
                case SIMCONNECT_RECV_ID.VOR_LIST:
                    var vors = ReadList(r, new SIMCONNECT_RECV_VOR_LIST());
                    vors.rgData = ReadArray(r, vors.dwArraySize, x =>
                    {
                        // A VOR starts with the 41 bytes of an NDB, then adds flags, the
                        // localizer, three glide-slope doubles and the angle, 77 bytes in all.
                        var vor = ReadNdb(x, new SIMCONNECT_DATA_FACILITY_VOR());
                        vor.Flags = (SIMCONNECT_VOR_FLAGS)x.ReadUInt32();
                        vor.fLocalizer = x.ReadSingle();
                        vor.GlideLat = x.ReadDouble();
                        vor.GlideLon = x.ReadDouble();
                        vor.GlideAlt = x.ReadDouble();
                        vor.fGlideSlopeAngle = x.ReadSingle();
                        return vor;
                    });
                    recv = vors;
                    break;
                case SIMCONNECT_RECV_ID.NDB_LIST:
                    var ndbs = ReadList(r, new SIMCONNECT_RECV_NDB_LIST());
                    ndbs.rgData = ReadArray(r, ndbs.dwArraySize, x => ReadNdb(x, new SIMCONNECT_DATA_FACILITY_NDB()));
                    recv = ndbs;
                    break;
                case SIMCONNECT_RECV_ID.WAYPOINT_LIST:
                    var waypoints = ReadList(r, new SIMCONNECT_RECV_WAYPOINT_LIST());
                    waypoints.rgData = ReadArray(r, waypoints.dwArraySize, x => ReadWaypoint(x, new SIMCONNECT_DATA_FACILITY_WAYPOINT()));
                    recv = waypoints;
                    break;
                case SIMCONNECT_RECV_ID.EVENT_MULTIPLAYER_SERVER_STARTED:
                    recv = ReadEvent(r, new SIMCONNECT_RECV_EVENT_MULTIPLAYER_SERVER_STARTED());
                    break;
                case SIMCONNECT_RECV_ID.EVENT_MULTIPLAYER_CLIENT_STARTED:
                    recv = ReadEvent(r, new SIMCONNECT_RECV_EVENT_MULTIPLAYER_CLIENT_STARTED());
                    break;
                case SIMCONNECT_RECV_ID.EVENT_MULTIPLAYER_SESSION_ENDED:
                    recv = ReadEvent(r, new SIMCONNECT_RECV_EVENT_MULTIPLAYER_SESSION_ENDED());
                    break;
                case SIMCONNECT_RECV_ID.EVENT_RACE_END:
                    // After the event fields come the racer number and a 1080-byte race result.
                    var end = ReadEvent(r, new SIMCONNECT_RECV_EVENT_RACE_END());
                    end.dwRacerNumber = r.ReadUInt32();
                    end.RacerData = ReadRaceResult(r);
                    recv = end;
                    break;
                case SIMCONNECT_RECV_ID.EVENT_RACE_LAP:
                    // Has the same layout as RACE_END, with the lap index in place of the racer
                    // number.
                    var lap = ReadEvent(r, new SIMCONNECT_RECV_EVENT_RACE_LAP());
                    lap.dwLapIndex = r.ReadUInt32();
                    lap.RacerData = ReadRaceResult(r);
                    recv = lap;
                    break;
                default:
                    recv = new SIMCONNECT_RECV();
                    break;
            }
            // Every case, the default one included, gets its version and id from the header here,
            // not from the body.
            recv.dwVersion = message.Version;
            recv.dwID = message.Id;
            return recv;
        }
    }

    
}
