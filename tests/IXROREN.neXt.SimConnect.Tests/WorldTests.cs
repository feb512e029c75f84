/*
 * Exercises a SimConnect client against a StandIn simulator with xUnit, covering weather, AI
 * objects, mission actions and the camera, client data shared between two connections, and
 * facility lists. Each test opens a StandIn in a using block and connects. It attaches event
 * handlers through Collect before sending any request, then blocks in WaitCount or StandIn.WaitFor
 * until enough messages have arrived. Assertions check the received data or the text in
 * StandIn.Output. The lists that handlers fill are read on the test thread, so both sides lock
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXROREN.neXt.SimConnect.Interfaces;
using Xunit;

namespace IXROREN.neXt.SimConnect.Tests
{
    /// <summary>
    /// Serves as the client data layout that ClientDataIsSharedAndReadOnlyForOthers creates on one
    /// connection and reads on another, round-tripping all three fields.
    /// </summary>
    [ClientDataStruct("TEST_AREA", true)]
    public class SharedArea
    {
        [ClientDataItem(0)]
        public int Counter;
        [ClientDataItem(1)]
        public double Value;
        /// <summary>
        /// Unlike the two numeric fields, the string uses this attribute, and the test expects
        /// "shared" to come back unchanged.
        /// </summary>
        [IXRORENOffset(2, 32)]
        public string Label;
    }

    /// <summary>
    /// Jobs 9 to 12 and 14: weather, AI objects, missions and camera, client data, facilities.
    /// </summary>
    public class WorldTests
    {
        /// <summary>
        /// Builds the list first and then hands subscribe a callback that appends to it. The caller
        /// attaches that callback to an event before Collect returns, so it must run before the
        /// matching request is sent or early replies are lost.
        /// </summary>
        private static List<T> Collect<T>(Action<Action<T>> subscribe)
        {
            var list = new List<T>();
            // The lock matters because handlers may run on a delivery thread while WaitCount and
            // the asserts read the list.
            subscribe(item => { lock (list) list.Add(item); });
            return list;
        }

        private static void WaitCount<T>(List<T> list, int count)
        {
            // Succeeds once the count is at least the target, so surplus messages do not fail
            // here. The message reports progress, for example "3 of 4".
            Assert.True(StandIn.WaitFor(() => { lock (list) return list.Count >= count; }), $"{list.Count} of {count}");
        }

        [Fact]
        public void WeatherObservationsModesCloudsAndThermals()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                // Prefixing the request ID lets one sequence assertion check both the reply text
                // and which request it answers.
                var metars = Collect<string>(add => sc.OnRecvWeatherObservation += (s, d) => add(d.dwRequestID + " " + d.szMetar));
                var exceptions = Collect<SIMCONNECT_RECV_EXCEPTION>(add => sc.OnRecvException += (s, d) => add(d));
                var modes = Collect<uint>(add => sc.OnRecvEventWeatherMode += (s, d) => add(d.dwData));
                var assigned = Collect<SIMCONNECT_RECV_ASSIGNED_OBJECT_ID>(add => sc.OnRecvAssignedObjectId += (s, d) => add(d));
                SIMCONNECT_RECV_CLOUD_STATE clouds = null;
                sc.OnRecvCloudState += (s, d) => clouds = d;
                sc.SubscribeToSystemEvent("WeatherModeChanged");

                // Requests 1, 2, 3 and 5 return observations. Station LSZB is created by request 4
                // and removed by request 6, so request 7 is expected to raise the single exception
                // instead.
                sc.WeatherRequestObservationAtStation(1, "LSZH");
                sc.WeatherRequestObservationAtNearestStation(2, 46.2f, 6.1f);
                // The METAR set here is what interpolated request 3 returns for the nearby
                // position 48.3, 11.7.
                sc.WeatherSetObservation(0, "EDDM 131400Z 27015KT 9999 OVC010 05/03 Q1015");
                sc.WeatherRequestInterpolatedObservation(3, 48.3f, 11.7f, 500);
                sc.WeatherCreateStation(4, "LSZB", "Bern", 46.91f, 7.5f, 510);
                sc.WeatherRequestObservationAtStation(5, "LSZB");
                sc.WeatherRemoveStation(6, "LSZB");
                sc.WeatherRequestObservationAtStation(7, "LSZB");
                WaitCount(metars, 4);
                WaitCount(exceptions, 1);
                Assert.Equal(new[] { "1 LSZH 131350Z 24008KT 9999 FEW035 SCT080 08/02 Q1021", "2 LSGG 131350Z 22005KT CAVOK 10/01 Q1022",
                    "3 EDDM 131400Z 27015KT 9999 OVC010 05/03 Q1015", "5 LSZB AUTO" }, metars);
                // Only the exception code is compared, not the request it refers to.
                Assert.Equal(7u, exceptions[0].dwException);

                // Five calls are made, but the list must equal exactly four modes, so
                // WeatherSetDynamicUpdateRate must not raise a mode event by then.
                sc.WeatherSetModeGlobal();
                sc.WeatherSetModeCustom();
                sc.WeatherSetModeServer(0, 60);
                sc.WeatherSetModeTheme("Fair");
                sc.WeatherSetDynamicUpdateRate(60);
                WaitCount(modes, 4);
                Assert.Equal(new[] { (uint)SIMCONNECT_WEATHER_MODE.GLOBAL, (uint)SIMCONNECT_WEATHER_MODE.CUSTOM, (uint)SIMCONNECT_WEATHER_MODE.RWW, (uint)SIMCONNECT_WEATHER_MODE.THEME }, modes);

                // Zurich and Munich report cloud, Geneva and Vienna do not.
                sc.WeatherRequestCloudState(8, 45, 5, 0, 50, 17, 10000);
                Assert.True(StandIn.WaitFor(() => clouds != null));
                // The area spans latitude 45 to 50 and longitude 5 to 17. Exactly two of the 4096
                // cells are non-zero, matching the two reporting cities.
                Assert.Equal(4096, clouds.rgData.Length);
                Assert.Equal(2, clouds.rgData.Count(b => b != 0));

                // The first call relies on default arguments, which Output reports as core and
                // sink rate 3. The second passes 5 and 2 explicitly, and these appear in its line.
                sc.WeatherCreateThermal(9, 47, 8, 1000, 500, 2000);
                sc.WeatherCreateThermal(10, 47, 8, 1000, 500, 2000, 5, 0.1f, 2);
                WaitCount(assigned, 2);
                Assert.Contains("radius 500 m, core rate 3 m/s, sink rate 3 m/s", standIn.Output);
                Assert.Contains("radius 500 m, core rate 5 m/s, sink rate 2 m/s", standIn.Output);
                sc.WeatherRemoveThermal(assigned[0].dwObjectID);
                // Removing the same thermal twice is meant to produce the second exception.
                sc.WeatherRemoveThermal(assigned[0].dwObjectID);
                WaitCount(exceptions, 2);
                Assert.Equal(3u, exceptions[1].dwException);
                sc.Close();
            }
        }

        [Fact]
        public void AIObjectsAreCreatedSeenAndRemoved()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                // The indexes used below assume object IDs arrive in creation order: parked,
                // non-ATC, en-route, simulated.
                var assigned = Collect<uint>(add => sc.OnRecvAssignedObjectId += (s, d) => add(d.dwObjectID));
                var added = Collect<string>(add => sc.OnRecvEventObjectAddremove += (s, d) => add($"{d.uEventID} {d.dwData} {d.eObjType}"));
                var seen = Collect<SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE>(add => sc.OnRecvSimobjectDataBytype += (s, d) => add(d));
                var exceptions = Collect<SIMCONNECT_RECV_EXCEPTION>(add => sc.OnRecvException += (s, d) => add(d));
                // The returned event IDs are compared with uEventID so that additions can be told
                // apart from removals.
                uint objectAdded = sc.SubscribeToSystemEvent("ObjectAdded");
                uint objectRemoved = sc.SubscribeToSystemEvent("ObjectRemoved");

                sc.AICreateParkedATCAircraft("Airliner", "HB-ABC", "LSZH", 1);
                sc.AICreateNonATCAircraft("Glider", "HB-XYZ", new SIMCONNECT_DATA_INITPOSITION(46.5, 7.5, 3000, 0, 0, 90, false, 60), 2);
                sc.AICreateEnrouteATCAircraft("Airliner", "HB-DEF", 123, @"Flights\Route", 0, false, 3);
                sc.AICreateSimulatedObject("Truck", new SIMCONNECT_DATA_INITPOSITION(47.46, 8.55, 1400, 0, 0, 0, true, 0), 4);
                WaitCount(assigned, 4);
                WaitCount(added, 4);
                Assert.Equal($"{objectAdded} {assigned[1]} AIRCRAFT", added[1]);
                Assert.Equal($"{objectAdded} {assigned[3]} GROUND", added[3]);

                // Within 5 km of the user aircraft: the user, the parked and the en-route aircraft.
                sc.RegisterDataDefinition(typeof(Position));
                // With a 5000 m radius, the user aircraft (object 0) is reported first, then the
                // parked and en-route aircraft. The glider and the truck are excluded.
                sc.RequestDataOnSimObjectType(5, 5000, SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT, typeof(Position));
                WaitCount(seen, 3);
                Assert.Equal(new uint[] { 0, assigned[0], assigned[2] }, seen.Select(d => d.dwObjectID));
                // dwoutof gives the total in the batch, so each of the three messages carries 3.
                Assert.Equal(3u, seen[2].dwoutof);
                Assert.Equal("Airliner", ((Position)seen[1].dwData).Title);

                sc.AIReleaseControl(assigned[0], 6);
                sc.AISetAircraftFlightPlan(assigned[2], @"Flights\Other", 7);
                // Removing the glider raises ObjectRemoved as the fifth entry. The repeated
                // removal below yields an exception instead.
                sc.AIRemoveObject(assigned[1], 8);
                WaitCount(added, 5);
                Assert.Equal($"{objectRemoved} {assigned[1]} AIRCRAFT", added[4]);
                sc.AIRemoveObject(assigned[1], 9);
                WaitCount(exceptions, 1);
                // The flight plan change produces no message of its own and is visible only in
                // Output.
                Assert.Contains($"object {assigned[2]} follows flight plan Flights\\Other", standIn.Output);
                sc.Close();
            }
        }

        [Fact]
        public void MissionActionsAndCamera()
        {
            using (var standIn = new StandIn())
            {
                // The connection name appears in the action payload checked below.
                ISimConnect sc = standIn.Connect("mission");
                SIMCONNECT_RECV_CUSTOM_ACTION action = null;
                sc.OnRecvCustomAction += (s, d) => action = d;
                sc.SubscribeToSystemEvent("CustomMissionActionExecuted");
                Guid id = Guid.NewGuid();
                sc.ExecuteMissionAction(id);
                Assert.True(StandIn.WaitFor(() => action != null));
                Assert.Equal(id, action.GuidInstanceId);
                Assert.Equal("executed by mission", action.szPayLoad);
                sc.CompleteCustomMissionAction(id);
                sc.CameraSetRelative6DOF(1, 2, 3, 10, 0, 90);
                // Camera moves produce no reply, so the test polls Output. By the time that text
                // appears, the earlier completion line is expected to be present already, so it is
                // checked without waiting.
                Assert.True(StandIn.WaitFor(() => standIn.Output.Contains("moves the camera by (1, 2, 3) m, pitch 10, bank 0, heading 90")));
                Assert.Contains($"completed mission action {id}", standIn.Output);
                sc.Close();
            }
        }

        [Fact]
        public void ClientDataIsSharedAndReadOnlyForOthers()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect owner = standIn.Connect("owner");
                ISimConnect reader = standIn.Connect("reader");
                var received = Collect<SIMCONNECT_RECV_CLIENT_DATA>(add => reader.OnRecvClientData += (s, d) => add(d));
                var exceptions = Collect<SIMCONNECT_RECV_EXCEPTION>(add => reader.OnRecvException += (s, d) => add(d));

                // Creating the area is expected to return 0.
                Assert.Equal(0, owner.CreateClientData(typeof(SharedArea)));
                // Synchronising each connection orders the area's creation before the reader
                // registers, and the reader's subscription before the owner's first write.
                StandIn.Sync(owner);
                reader.RegisterClientDataDefintion(typeof(SharedArea));
                // ON_SET delivers the area each time the owner writes it, which yields the first
                // received message.
                reader.RequestClientData(1, SIMCONNECT_CLIENT_DATA_PERIOD.ON_SET, typeof(SharedArea));
                StandIn.Sync(reader);
                owner.SetClientData(new SharedArea { Counter = 3, Value = 2.5, Label = "shared" });
                WaitCount(received, 1);
                var area = (SharedArea)received[0].dwData;
                Assert.Equal(3, area.Counter);
                Assert.Equal(2.5, area.Value);
                Assert.Equal("shared", area.Label);

                // The reader's write is rejected with an exception, and the one-off read below
                // still shows Counter 3 from the owner.
                reader.SetClientData(new SharedArea { Counter = 4 });
                WaitCount(exceptions, 1);
                reader.RequestClientData(2, new SharedArea());
                WaitCount(received, 2);
                Assert.Equal(3, ((SharedArea)received[1].dwData).Counter);
                // A client data definition is cleared as such: the simulator accepts it.
                reader.UnregisterDataDefinition(typeof(SharedArea));
                StandIn.Sync(reader);
                Assert.Single(exceptions);
                owner.Close();
                reader.Close();
            }
        }

        [Fact]
        public void FacilitiesComeInPagesAndFollowTheAircraft()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                var airports = Collect<SIMCONNECT_RECV_AIRPORT_LIST>(add => sc.OnRecvAirportList += (s, d) => add(d));
                var vors = Collect<SIMCONNECT_RECV_VOR_LIST>(add => sc.OnRecvVorList += (s, d) => add(d));
                var ndbs = Collect<SIMCONNECT_RECV_NDB_LIST>(add => sc.OnRecvNdbList += (s, d) => add(d));
                var waypoints = Collect<SIMCONNECT_RECV_WAYPOINT_LIST>(add => sc.OnRecvWaypointList += (s, d) => add(d));

                sc.RequestFacilitiesList(SIMCONNECT_FACILITY_LIST_TYPE.AIRPORT, 1);
                sc.RequestFacilitiesList(SIMCONNECT_FACILITY_LIST_TYPE.VOR, 2);
                sc.RequestFacilitiesList(SIMCONNECT_FACILITY_LIST_TYPE.NDB, 3);
                sc.RequestFacilitiesList(SIMCONNECT_FACILITY_LIST_TYPE.WAYPOINT, 4);
                // Airports arrive in two pages numbered 0 and 1, each with dwoutof 2. The six ICAO
                // codes are concatenated across the pages in order.
                WaitCount(airports, 2);
                WaitCount(vors, 1);
                WaitCount(ndbs, 1);
                WaitCount(waypoints, 1);
                Assert.Equal(new uint[] { 0, 1 }, airports.Select(a => a.dwentrynumber));
                Assert.All(airports, a => Assert.Equal(2u, a.dwoutof));
                Assert.Equal(new[] { "LSZH", "LSGG", "LSZB", "LSZR", "EDDM", "LOWW" }, airports.SelectMany(a => a.rgData).Select(a => a.Icao));
                // Single also asserts that exactly one VOR entry has this code.
                SIMCONNECT_DATA_FACILITY_VOR ils = vors[0].rgData.Single(v => v.Icao == "IZH");
                Assert.Equal(3f, ils.fGlideSlopeAngle);
                Assert.Equal(110500000u, ils.fFrequency);
                Assert.Equal(-2.6f, ndbs[0].rgData[0].fMagVar);
                Assert.Equal(3, waypoints[0].rgData.Length);

                // Subscribed, the airports in range of the aircraft come at once and again after it moves.
                sc.SubscribeToFacilities(SIMCONNECT_FACILITY_LIST_TYPE.AIRPORT, 5);
                // Subscribing sends the airports in range at once, as the third airport message.
                WaitCount(airports, 3);
                Assert.Equal(new[] { "LSZH", "LSZR" }, airports[2].rgData.Select(a => a.Icao));
                // The dynamic object writes the aircraft position, moving it near EDDM and
                // triggering the fourth list.
                ISimConnectDynamic position = SimConnectManager.CreateSimConnectDataObject();
                position.AddDataItem("PLANE LATITUDE", "latitude", "degrees");
                position.AddDataItem("PLANE LONGITUDE", "longitude", "degrees");
                sc.RegisterDynamicObject(position);
                position.SetValue("PLANE LATITUDE", 48.35);
                position.SetValue("PLANE LONGITUDE", 11.78);
                position.SendUpdate();
                WaitCount(airports, 4);
                Assert.Equal(new[] { "EDDM" }, airports[3].rgData.Select(a => a.Icao));
                sc.UnsubscribeToFacilities(SIMCONNECT_FACILITY_LIST_TYPE.AIRPORT);
                position.SetValue("PLANE LATITUDE", 47.46);
                position.SetValue("PLANE LONGITUDE", 8.55);
                position.SendUpdate();
                // After unsubscribing, the move back must not produce a list. This negative check
                // relies on nothing arriving within the 1.3 s wait.
                Thread.Sleep(1300);
                Assert.Equal(4, airports.Count);
                sc.Close();
            }
        }
    }
}
