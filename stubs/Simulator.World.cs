// Weather, AI objects, missions and camera, client data and facilities of the simulator stand-in
// (see Simulator.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SimulatorStandIn
{
    /// <summary>
    /// A weather station: where it is and its METAR.
    /// </summary>
    internal sealed class Station
    {
        public string Icao;
        public string Name;
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public string Metar;
    }

    /// <summary>
    /// A client data area: its size, its data, and the client that created it.
    /// </summary>
    internal sealed class ClientArea
    {
        public string Name;
        public bool ReadOnly;
        public Client Creator;
        public byte[] Data;
    }

    public sealed partial class Simulator
    {
        internal const uint ObjectAircraft = 2, ObjectGround = 5;
        internal const uint ModeTheme = 0, ModeRealWorld = 1, ModeCustom = 2, ModeGlobal = 3;
        internal const int FacilitiesPerPacket = 3;
        internal const double FacilityRangeMeters = 100000;

        private readonly List<Station> stations = new List<Station>();
        private readonly Dictionary<uint, float[]> thermals = new Dictionary<uint, float[]>();
        private uint nextObjectId = 100;
        private uint weatherMode = ModeTheme;

        private readonly Dictionary<string, ClientArea> areas = new Dictionary<string, ClientArea>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<Client, Dictionary<uint, string>> areaNames = new Dictionary<Client, Dictionary<uint, string>>();
        private readonly Dictionary<Client, Dictionary<uint, List<uint[]>>> clientDefinitions = new Dictionary<Client, Dictionary<uint, List<uint[]>>>();
        private readonly List<DataRequest> clientRequests = new List<DataRequest>();

        /// <summary>
        /// Each client's facility subscriptions by type: the request id and the idents last sent.
        /// </summary>
        private readonly Dictionary<Client, Dictionary<uint, Tuple<uint, string>>> facilitySubscriptions = new Dictionary<Client, Dictionary<uint, Tuple<uint, string>>>();

        private static double D(string text) => double.Parse(text, CultureInfo.InvariantCulture);

        private void RegisterWorldHandlers()
        {
            foreach (string[] s in Section("stations"))
            {
                stations.Add(new Station { Icao = s[0], Name = s[1], Latitude = D(s[2]), Longitude = D(s[3]), Altitude = D(s[4]), Metar = s[5] });
            }
            RegisterWeatherHandlers();
            RegisterObjectHandlers();
            RegisterClientDataHandlers();
            RegisterFacilityHandlers();
        }

        #region weather

        private Station Nearest(double latitude, double longitude)
        {
            return stations.OrderBy(s => Math.Pow(s.Latitude - latitude, 2) + Math.Pow((s.Longitude - longitude) * Math.Cos(latitude * Math.PI / 180), 2)).FirstOrDefault();
        }

        private void Observation(Client client, Request request, uint requestId, Station station)
        {
            if (station == null)
            {
                client.Exception(request, ExceptionId.NameUnrecognized, 1);
                return;
            }
            client.Send(RecvId.WeatherObservation, new Reply().UInt(requestId).StringZ(station.Metar));
        }

        private void WeatherMode(uint mode)
        {
            weatherMode = mode;
            SystemEvent("WeatherModeChanged", RecvId.EventWeatherMode, mode);
        }

        private void RegisterWeatherHandlers()
        {
            // The real interpolated request blends observations of nearby stations at the given
            // altitude. This stub reads only latitude and longitude, leaves the altitude unread,
            // and answers with the nearest station's METAR, the same as the nearest-station
            // request.
            On(SendId.WeatherRequestInterpolatedObservation, 16, (client, request) =>
                Observation(client, request, request.ReadUInt(), Nearest(request.ReadFloat(), request.ReadFloat())));
            On(SendId.WeatherRequestObservationAtStation, 9, (client, request) =>
            {
                uint requestId = request.ReadUInt();
                string icao = request.ReadString(5);
                Observation(client, request, requestId, stations.FirstOrDefault(s => s.Icao.Equals(icao, StringComparison.OrdinalIgnoreCase)));
            });
            On(SendId.WeatherRequestObservationAtNearestStation, 12, (client, request) =>
                Observation(client, request, request.ReadUInt(), Nearest(request.ReadFloat(), request.ReadFloat())));
            On(SendId.WeatherCreateStation, 4 + 5 + 256 + 12, (client, request) =>
            {
                request.ReadUInt();
                var station = new Station { Icao = request.ReadString(5), Name = request.ReadString(256), Latitude = request.ReadFloat(), Longitude = request.ReadFloat(), Altitude = request.ReadFloat() };
                station.Metar = station.Icao + " AUTO";
                stations.RemoveAll(s => s.Icao.Equals(station.Icao, StringComparison.OrdinalIgnoreCase));
                stations.Add(station);
            });
            On(SendId.WeatherRemoveStation, 9, (client, request) =>
            {
                request.ReadUInt();
                string icao = request.ReadString(5);
                if (stations.RemoveAll(s => s.Icao.Equals(icao, StringComparison.OrdinalIgnoreCase)) == 0)
                {
                    client.Exception(request, ExceptionId.NameUnrecognized, 1);
                }
            });
            On(SendId.WeatherSetObservation, -1, (client, request) =>
            {
                request.ReadUInt();
                string metar = request.ReadStringZ();
                Station station = stations.FirstOrDefault(s => metar.StartsWith(s.Icao + " ", StringComparison.OrdinalIgnoreCase));
                if (station == null)
                {
                    client.Exception(request, ExceptionId.NameUnrecognized, 1);
                    return;
                }
                station.Metar = metar;
            });
            // The real server mode uses the port and the update interval that the request carries.
            // This stub reads neither and only changes the mode.
            On(SendId.WeatherSetModeServer, 8, (client, request) => WeatherMode(ModeRealWorld));
            On(SendId.WeatherSetModeTheme, 256, (client, request) =>
            {
                // The real theme request loads the named weather theme. This stub only logs the
                // name.
                Print($"client {client.Id} sets the weather theme {request.ReadString(256)}");
                WeatherMode(ModeTheme);
            });
            On(SendId.WeatherSetModeGlobal, 0, (client, request) => WeatherMode(ModeGlobal));
            On(SendId.WeatherSetModeCustom, 0, (client, request) => WeatherMode(ModeCustom));
            // The real call changes how often the weather is refreshed. This stub only logs the
            // value.
            On(SendId.WeatherSetDynamicUpdateRate, 4, (client, request) => Print($"client {client.Id} sets the weather update rate to {request.ReadUInt()} s"));
            On(SendId.WeatherRequestCloudState, 32, (client, request) =>
            {
                uint requestId = request.ReadUInt();
                float minLat = request.ReadFloat(), minLon = request.ReadFloat(), minAlt = request.ReadFloat();
                float maxLat = request.ReadFloat(), maxLon = request.ReadFloat(), maxAlt = request.ReadFloat();
                // A 64 by 64 grid over the box: a cell holding a station whose METAR reports cloud
                // is marked.
                var grid = new byte[64 * 64];
                foreach (Station s in stations.Where(s => s.Metar.Split(' ').Any(t => t.StartsWith("FEW") || t.StartsWith("SCT") || t.StartsWith("BKN") || t.StartsWith("OVC"))))
                {
                    int row = (int)((s.Latitude - minLat) / (maxLat - minLat) * 64), column = (int)((s.Longitude - minLon) / (maxLon - minLon) * 64);
                    if (row >= 0 && row < 64 && column >= 0 && column < 64)
                    {
                        // The real cloud state gives each cell a density from 0 to 255. This stub
                        // writes only 0 or 1, taken from station METARs alone.
                        grid[row * 64 + column] = 1;
                    }
                }
                client.Send(RecvId.CloudState, new Reply().UInt(requestId).UInt((uint)grid.Length).Bytes(grid));
            });
            On(SendId.WeatherCreateThermal, 4 + 13 * 4, (client, request) =>
            {
                uint requestId = request.ReadUInt();
                float[] thermal = Enumerable.Range(0, 13).Select(i => request.ReadFloat()).ToArray();
                uint id = nextObjectId++;
                thermals[id] = thermal;
                // The real call creates a thermal that acts on aircraft. This stub only stores the
                // 13 values and logs three of them, so the thermal affects nothing.
                Print($"client {client.Id} creates thermal {id}: radius {thermal[3]} m, core rate {thermal[5]} m/s, sink rate {thermal[7]} m/s");
                client.Send(RecvId.AssignedObjectId, new Reply().UInt(requestId).UInt(id));
            });
            On(SendId.WeatherRemoveThermal, 4, (client, request) =>
            {
                if (!thermals.Remove(request.ReadUInt()))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                }
            });
        }

        #endregion

        #region AI objects, missions and camera

        private void Create(Client client, uint requestId, uint type, string title, string tail, double[] position, uint onGround, uint airspeed)
        {
            var created = new SimObject { Id = nextObjectId++, Type = type, Owner = client };
            foreach (Variable v in User.Variables.Values)
            {
                created.Variables[v.Name] = v.Copy();
            }
            string[] names = { "PLANE LATITUDE", "PLANE LONGITUDE", "PLANE ALTITUDE", "PLANE PITCH DEGREES", "PLANE BANK DEGREES", "PLANE HEADING DEGREES TRUE" };
            string[] units = { "degrees", "degrees", "feet", "degrees", "degrees", "degrees" };
            for (int i = 0; i < names.Length; i++)
            {
                SetNumber(created, names[i], units[i], position[i]);
            }
            SetNumber(created, "SIM ON GROUND", "bool", onGround);
            SetNumber(created, "AIRSPEED INDICATED", "knots", airspeed);
            created.Variables["TITLE"].Text = title;
            created.Variables["ATC ID"].Text = tail;
            objects[created.Id] = created;
            client.Send(RecvId.AssignedObjectId, new Reply().UInt(requestId).UInt(created.Id));
            SystemEvent("ObjectAdded", RecvId.EventObjectAddRemove, created.Id, new Reply().UInt(type));
        }

        private static double[] InitPosition(Request request, out uint onGround, out uint airspeed)
        {
            double[] position = Enumerable.Range(0, 6).Select(i => request.ReadDouble()).ToArray();
            onGround = request.ReadUInt();
            airspeed = request.ReadUInt();
            return position;
        }

        private SimObject Created(Client client, Request request)
        {
            SimObject found = FindObject(request.ReadUInt());
            if (found == null || found.Id == UserObject)
            {
                client.Exception(request, ExceptionId.UnrecognizedId, 0);
                return null;
            }
            return found;
        }

        private void RegisterObjectHandlers()
        {
            On(SendId.AICreateParkedATCAircraft, 256 + 12 + 5 + 4, (client, request) =>
            {
                string title = request.ReadString(256), tail = request.ReadString(12), icao = request.ReadString(5);
                uint requestId = request.ReadUInt();
                string[] airport = Section("airports").FirstOrDefault(a => a[0].Equals(icao, StringComparison.OrdinalIgnoreCase));
                if (airport == null)
                {
                    client.Exception(request, ExceptionId.NameUnrecognized, 2);
                    return;
                }
                // The real call places the aircraft at a parking spot of the airport. This stub
                // places it at the airport's listed point, level and with heading zero, converting
                // the listed altitude from meters to feet.
                Create(client, requestId, ObjectAircraft, title, tail, new[] { D(airport[1]), D(airport[2]), D(airport[3]) / 0.3048, 0, 0, 0 }, 1, 0);
            });
            On(SendId.AICreateEnrouteATCAircraft, 256 + 12 + 4 + 260 + 8 + 4 + 4, (client, request) =>
            {
                string title = request.ReadString(256), tail = request.ReadString(12);
                int flight = request.ReadInt();
                string plan = request.ReadString(260);
                request.ReadDouble();
                request.ReadUInt();
                uint requestId = request.ReadUInt();
                Print($"client {client.Id}: flight {flight} follows {plan}");
                // The flight plan is not read: the aircraft starts where the user aircraft is.
                Create(client, requestId, ObjectAircraft, title, tail, new[] { Number(User, "PLANE LATITUDE", "degrees"), Number(User, "PLANE LONGITUDE", "degrees"), Number(User, "PLANE ALTITUDE", "feet"), 0, 0, 0 }, 0, (uint)Number(User, "AIRSPEED INDICATED", "knots"));
            });
            On(SendId.AICreateNonATCAircraft, 256 + 12 + 56 + 4, (client, request) =>
            {
                string title = request.ReadString(256), tail = request.ReadString(12);
                double[] position = InitPosition(request, out uint onGround, out uint airspeed);
                Create(client, request.ReadUInt(), ObjectAircraft, title, tail, position, onGround, airspeed);
            });
            On(SendId.AICreateSimulatedObject, 256 + 56 + 4, (client, request) =>
            {
                string title = request.ReadString(256);
                double[] position = InitPosition(request, out uint onGround, out uint airspeed);
                Create(client, request.ReadUInt(), ObjectGround, title, "", position, onGround, airspeed);
            });
            On(SendId.AIReleaseControl, 8, (client, request) =>
            {
                SimObject released = Created(client, request);
                if (released != null)
                {
                    released.Owner = null;
                    Print($"client {client.Id} releases object {released.Id}");
                }
            });
            On(SendId.AIRemoveObject, 8, (client, request) =>
            {
                SimObject removed = Created(client, request);
                if (removed != null)
                {
                    objects.Remove(removed.Id);
                    SystemEvent("ObjectRemoved", RecvId.EventObjectAddRemove, removed.Id, new Reply().UInt(removed.Type));
                }
            });
            On(SendId.AISetAircraftFlightPlan, 4 + 260 + 4, (client, request) =>
            {
                SimObject aircraft = Created(client, request);
                if (aircraft != null)
                {
                    // The real call loads the plan for the aircraft to fly. This stub only logs
                    // its path.
                    Print($"object {aircraft.Id} follows flight plan {request.ReadString(260)}");
                }
            });
            On(SendId.ExecuteMissionAction, 16, (client, request) =>
            {
                Guid action = request.ReadGuid();
                SystemEvent("CustomMissionActionExecuted", RecvId.CustomAction, 0, new Reply().Guid(action).UInt(0).StringZ($"executed by {client.Name}"));
            });
            On(SendId.CompleteCustomMissionAction, 16, (client, request) => Print($"client {client.Id} completed mission action {request.ReadGuid()}"));
            On(SendId.CameraSetRelative6DOF, 24, (client, request) =>
            {
                float[] move = Enumerable.Range(0, 6).Select(i => request.ReadFloat()).ToArray();
                // The real call moves the user's view camera. This stub only logs the offsets.
                Print($"client {client.Id} moves the camera by ({move[0]}, {move[1]}, {move[2]}) m, pitch {move[3]}, bank {move[4]}, heading {move[5]} degrees");
            });
        }

        #endregion

        #region client data

        private ClientArea Area(Client client, uint clientDataId)
        {
            return Of(areaNames, client).TryGetValue(clientDataId, out string name) && areas.TryGetValue(name, out ClientArea area) ? area : null;
        }

        private static uint SizeOf(uint sizeOrType)
        {
            // The negative values name types: INT8, INT16, INT32, INT64, FLOAT32, FLOAT64.
            int[] sizes = { 1, 2, 4, 8, 4, 8 };
            int type = -(int)sizeOrType;
            return type >= 1 && type <= 6 ? (uint)sizes[type - 1] : sizeOrType;
        }

        private void RegisterClientDataHandlers()
        {
            On(SendId.MapClientDataNameToID, 256 + 4, (client, request) =>
            {
                string name = request.ReadString(256);
                Of(areaNames, client)[request.ReadUInt()] = name;
            });
            On(SendId.CreateClientData, 12, (client, request) =>
            {
                uint id = request.ReadUInt(), size = request.ReadUInt(), flags = request.ReadUInt();
                if (!Of(areaNames, client).TryGetValue(id, out string name) || areas.ContainsKey(name))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                areas[name] = new ClientArea { Name = name, ReadOnly = (flags & 1) != 0, Creator = client, Data = new byte[size] };
            });
            On(SendId.AddToClientDataDefinition, 20, (client, request) =>
            {
                uint defineId = request.ReadUInt(), offset = request.ReadUInt(), size = SizeOf(request.ReadUInt());
                // The real definition takes an epsilon, the smallest change that counts for
                // changed-only requests. This stub reads the value and drops it, so SendClientData
                // compares values byte for byte.
                request.ReadFloat();
                uint datumId = request.ReadUInt();
                if (!Of(clientDefinitions, client).TryGetValue(defineId, out List<uint[]> datums))
                {
                    Of(clientDefinitions, client)[defineId] = datums = new List<uint[]>();
                }
                datums.Add(new[] { offset, size, datumId });
            });
            On(SendId.ClearClientDataDefinition, 4, (client, request) =>
            {
                if (!Of(clientDefinitions, client).Remove(request.ReadUInt()))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                }
            });
            On(SendId.RequestClientData, 32, (client, request) =>
            {
                uint clientDataId = request.ReadUInt();
                var rq = new DataRequest { Client = client, RequestId = request.ReadUInt(), DefineId = request.ReadUInt(), Period = request.ReadUInt(), Flags = request.ReadUInt(), Origin = request.ReadUInt(), Interval = request.ReadUInt(), Limit = request.ReadUInt() };
                ClientArea area = Area(client, clientDataId);
                if (area == null || !Of(clientDefinitions, client).ContainsKey(rq.DefineId))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, area == null ? 0u : 2u);
                    return;
                }
                rq.Area = area.Name;
                clientRequests.RemoveAll(r => r.Client == client && r.RequestId == rq.RequestId);
                if (rq.Period == PeriodOnce)
                {
                    SendClientData(rq, area);
                }
                else if (rq.Period != PeriodNever)
                {
                    clientRequests.Add(rq);
                }
            });
            On(SendId.SetClientData, -1, (client, request) =>
            {
                ClientArea area = Area(client, request.ReadUInt());
                uint defineId = request.ReadUInt(), flags = request.ReadUInt();
                request.ReadUInt();
                byte[] data = request.ReadBytes((int)request.ReadUInt());
                if (area == null || !Of(clientDefinitions, client).TryGetValue(defineId, out List<uint[]> datums))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, area == null ? 0u : 1u);
                    return;
                }
                if (area.ReadOnly && area.Creator != client)
                {
                    client.Exception(request, ExceptionId.Error, 0);
                    return;
                }
                int at = 0;
                foreach (uint[] datum in datums)
                {
                    uint datumId = (flags & 1) != 0 ? BitConverter.ToUInt32(data, (at += 4) - 4) : 0;
                    uint[] target = (flags & 1) != 0 ? datums.First(d => d[2] == datumId) : datum;
                    Array.Copy(data, at, area.Data, target[0], Math.Min(target[1], area.Data.Length - target[0]));
                    at += (int)target[1];
                }
                foreach (DataRequest rq in clientRequests.Where(r => r.Area == area.Name && r.Period == ClientPeriodOnSet).ToList())
                {
                    SendClientData(rq, area);
                }
            });
        }

        internal const uint ClientPeriodOnSet = 3;

        private bool SendClientData(DataRequest rq, ClientArea area)
        {
            List<uint[]> datums = Of(clientDefinitions, rq.Client)[rq.DefineId];
            object[] values = datums.Select(d => (object)System.Convert.ToBase64String(area.Data, (int)d[0], (int)Math.Min(d[1], area.Data.Length - d[0]))).ToArray();
            bool[] moved = values.Select((v, i) => rq.Last == null || !Equals(rq.Last[i], v)).ToArray();
            if ((rq.Flags & FlagChanged) != 0 && !moved.Contains(true))
            {
                return false;
            }
            var data = new Reply();
            uint count = 0;
            for (int i = 0; i < datums.Count; i++)
            {
                if ((rq.Flags & (FlagChanged | FlagTagged)) == (FlagChanged | FlagTagged) && !moved[i])
                {
                    continue;
                }
                if ((rq.Flags & FlagTagged) != 0)
                {
                    data.UInt(datums[i][2]);
                }
                data.Bytes(System.Convert.FromBase64String((string)values[i]));
                count++;
            }
            rq.Last = values;
            rq.Client.Send(RecvId.ClientData, new Reply().UInt(rq.RequestId).UInt(UserObject).UInt(rq.DefineId).UInt(rq.Flags).UInt(1).UInt(1).UInt(count).Bytes(data.ToArray()));
            return true;
        }

        private void ClientDataPeriod(uint period)
        {
            foreach (DataRequest rq in clientRequests.Where(r => r.Period == period).ToList())
            {
                if (!rq.Due())
                {
                    continue;
                }
                if (!areas.TryGetValue(rq.Area, out ClientArea area))
                {
                    clientRequests.Remove(rq);
                    continue;
                }
                if (SendClientData(rq, area) && rq.Done())
                {
                    clientRequests.Remove(rq);
                }
            }
        }

        #endregion

        #region facilities

        private static readonly RecvId[] FacilityLists = { RecvId.AirportList, RecvId.WaypointList, RecvId.NdbList, RecvId.VorList };
        private static readonly string[] FacilitySections = { "airports", "waypoints", "ndbs", "vors" };

        /// <summary>
        /// The facilities of a type, all of them or those in range of the user aircraft.
        /// </summary>
        private List<string[]> Facilities(uint type, bool inRange)
        {
            double latitude = Number(User, "PLANE LATITUDE", "degrees"), longitude = Number(User, "PLANE LONGITUDE", "degrees");
            return Section(FacilitySections[type]).Where(f => !inRange || Distance(latitude, longitude, D(f[1]), D(f[2])) <= FacilityRangeMeters).ToList();
        }

        /// <summary>
        /// The list in packets of at most FacilitiesPerPacket entries, numbered from 0.
        /// </summary>
        private static void SendFacilities(Client client, uint type, uint requestId, List<string[]> list)
        {
            int packets = Math.Max(1, (list.Count + FacilitiesPerPacket - 1) / FacilitiesPerPacket);
            for (int p = 0; p < packets; p++)
            {
                List<string[]> part = list.Skip(p * FacilitiesPerPacket).Take(FacilitiesPerPacket).ToList();
                var reply = new Reply().UInt(requestId).UInt((uint)part.Count).UInt((uint)p).UInt((uint)packets);
                foreach (string[] f in part)
                {
                    reply.String(f[0], 9).Double(D(f[1])).Double(D(f[2])).Double(D(f[3]));
                    if (type >= 1) reply.Float((float)D(f[4]));
                    if (type >= 2) reply.UInt(uint.Parse(f[5]));
                    if (type == 3) reply.UInt(uint.Parse(f[6])).Float((float)D(f[7])).Double(D(f[8])).Double(D(f[9])).Double(D(f[10])).Float((float)D(f[11]));
                }
                client.Send(FacilityLists[type], reply);
            }
        }

        private void RegisterFacilityHandlers()
        {
            On(SendId.RequestFacilitiesList, 8, (client, request) =>
            {
                uint type = request.ReadUInt(), requestId = request.ReadUInt();
                if (type > 3)
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                SendFacilities(client, type, requestId, Facilities(type, false));
            });
            On(SendId.SubscribeToFacilities, 8, (client, request) =>
            {
                uint type = request.ReadUInt(), requestId = request.ReadUInt();
                if (type > 3)
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                Of(facilitySubscriptions, client)[type] = Tuple.Create(requestId, (string)null);
                FacilityPeriod();
            });
            On(SendId.UnsubscribeToFacilities, 4, (client, request) =>
            {
                if (!Of(facilitySubscriptions, client).Remove(request.ReadUInt()))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                }
            });
        }

        /// <summary>
        /// Sends each subscription its facilities in range when they differ from what it was sent.
        /// </summary>
        private void FacilityPeriod()
        {
            foreach (var subscriptions in facilitySubscriptions)
            {
                foreach (uint type in subscriptions.Value.Keys.ToList())
                {
                    List<string[]> list = Facilities(type, true);
                    string idents = string.Join(",", list.Select(f => f[0]));
                    if (idents != subscriptions.Value[type].Item2)
                    {
                        subscriptions.Value[type] = Tuple.Create(subscriptions.Value[type].Item1, idents);
                        SendFacilities(subscriptions.Key, type, subscriptions.Value[type].Item1, list);
                    }
                }
            }
        }

        #endregion

        private void ForgetWorld(Client client)
        {
            areaNames.Remove(client);
            clientDefinitions.Remove(client);
            clientRequests.RemoveAll(r => r.Client == client);
            facilitySubscriptions.Remove(client);
        }
    }
}
