using System;
using System.Collections.Generic;
using System.Threading;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface;
using Xunit;

namespace IXROREN.neXt.SimConnect.Tests
{
    [DataStruct]
    public class Position
    {
        [DataItem("PLANE LATITUDE", "degrees")]
        public double Latitude;
        [DataItem("PLANE ALTITUDE", "feet")]
        public double Altitude;
        [DataItem("TITLE", 256)]
        public string Title { get; set; }
        [DataItem("AIRSPEED INDICATED", "knots")]
        public int Speed;
        [DataItem("STRUCT LATLONALT", "latlonalt")]
        public SIMCONNECT_DATA_LATLONALT Where;
    }

    /// <summary>
    /// Job 2: structures declared by attributes, read and written through their definitions.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Waits until at least count items have come in and returns the count-th, counting from 1.
        /// Both the wait and the read lock the list that the handlers add to.
        /// </summary>
        private static T Next<T>(List<T> received, int count) where T : class
        {
            Assert.True(StandIn.WaitFor(() => { lock (received) return received.Count >= count; }), "nothing received");
            lock (received) return received[count - 1];
        }

        [Fact]
        public void AttributedStructureIsReadAndWritten()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                var data = new List<SIMCONNECT_RECV_SIMOBJECT_DATA>();
                var byType = new List<SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE>();
                sc.OnRecvSimobjectData += (s, d) => { lock (data) data.Add(d); };
                sc.OnRecvSimobjectDataBytype += (s, d) => { lock (byType) byType.Add(d); };

                uint defineID = sc.RegisterDataDefinition(typeof(Position));
                Assert.NotEqual(0u, defineID);
                // Registering the same type twice gives back the same nonzero id.
                Assert.Equal(defineID, sc.RegisterDataDefinition(typeof(Position)));

                sc.RequestDataOnUserSimObject(1, SIMCONNECT_PERIOD.ONCE, defineID);
                var position = (Position)Next(data, 1).dwData;
                Assert.Equal(47.4647, position.Latitude, 6);
                Assert.Equal(1500, position.Altitude, 6);
                Assert.Equal("Stand-in Cessna 172", position.Title);
                Assert.Equal(110, position.Speed);
                Assert.Equal(1500, position.Where.Altitude, 6);

                position.Altitude = 2500;
                position.Where = new SIMCONNECT_DATA_LATLONALT(position.Latitude, position.Where.Longitude, 2500);
                position.Title = "Renamed";
                Assert.Equal(0, sc.SetDataOnUserSimObject(position));
                // The request passes a Position instance instead of a define id. A dwoutof of 1
                // means the user object was the only object returned.
                sc.RequestDataOnSimObjectType(2, 0, SIMCONNECT_SIMOBJECT_TYPE.USER, new Position());
                SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE user = Next(byType, 1);
                Assert.Equal(1u, user.dwoutof);
                Assert.Equal(2500, ((Position)user.dwData).Altitude, 6);
                Assert.Equal("Renamed", ((Position)user.dwData).Title);

                // This write goes through the list overload to object 0 and is then read back by
                // define id, under request id 4.
                position.Altitude = position.Where.Altitude = 3000;
                Assert.Equal(0, sc.SetDataOnSimObject(0, SIMCONNECT_DATA_SET_FLAG.DEFAULT, new List<Position> { position }));
                sc.RequestDataOnSimObject(4, 0, SIMCONNECT_PERIOD.ONCE, defineID);
                Assert.Equal(3000, ((Position)Next(data, 2).dwData).Altitude, 6);

                SIMCONNECT_RECV_EXCEPTION exception = null;
                sc.OnRecvException += (s, d) => exception = d;
                sc.UnregisterDataDefinition(typeof(Position));
                sc.RequestDataOnUserSimObject(3, SIMCONNECT_PERIOD.ONCE, defineID);
                Assert.True(StandIn.WaitFor(() => exception != null));
                Assert.Equal(3u, exception.dwException);
                Assert.Throws<SimConnectException>(() => sc.SetDataOnUserSimObject(position));
                sc.Close();
            }
        }

        [Fact]
        public void MembersMapToTheirDataTypes()
        {
            Assert.Equal(SIMCONNECT_DATATYPE.FLOAT64, DataStructureManager.GetDatumType(typeof(double), 0));
            Assert.Equal(SIMCONNECT_DATATYPE.FLOAT32, DataStructureManager.GetDatumType(typeof(float), 0));
            // bool and an enum type both map to INT32.
            Assert.Equal(SIMCONNECT_DATATYPE.INT32, DataStructureManager.GetDatumType(typeof(bool), 0));
            Assert.Equal(SIMCONNECT_DATATYPE.INT32, DataStructureManager.GetDatumType(typeof(SIMCONNECT_STATE), 0));
            Assert.Equal(SIMCONNECT_DATATYPE.INT64, DataStructureManager.GetDatumType(typeof(long), 0));
            // A string of size 0 maps to STRING256 and a size of 8 to STRING8. A size of 12, which
            // is not a fixed string size, maps to STRINGV.
            Assert.Equal(SIMCONNECT_DATATYPE.STRING256, DataStructureManager.GetDatumType(typeof(string), 0));
            Assert.Equal(SIMCONNECT_DATATYPE.STRING8, DataStructureManager.GetDatumType(typeof(string), 8));
            Assert.Equal(SIMCONNECT_DATATYPE.STRINGV, DataStructureManager.GetDatumType(typeof(string), 12));
            Assert.Equal(SIMCONNECT_DATATYPE.INITPOSITION, DataStructureManager.GetDatumType(typeof(SIMCONNECT_DATA_INITPOSITION), 0));
            Assert.Equal(SIMCONNECT_DATATYPE.XYZ, DataStructureManager.GetDatumType(typeof(SIMCONNECT_DATA_XYZ), 0));
            DataStructData initPosition = DataStructureManager.ReadDataStruct(typeof(SIMCONNECT_DATA_INITPOSITION));
            // The structure holds six doubles (Latitude, Longitude, Altitude, Pitch, Bank,
            // Heading), then OnGround and Airspeed of four bytes each: 6 × 8 + 2 × 4 = 56.
            // OnGround is therefore member 6.
            Assert.Equal(56, new DataStructureManager(null).SizeOf(initPosition));
            Assert.Equal("OnGround", ((DataItemDataField)initPosition.members[6]).fi.Name);
            // A type without data items gives null.
            Assert.Null(DataStructureManager.ReadDataStruct(typeof(string)));
        }

        [Fact]
        public void ChangedAndTaggedRequestsSendOnlyWhatMoved()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                ISimConnect writer = standIn.Connect("writer");
                var data = new List<SIMCONNECT_RECV_SIMOBJECT_DATA>();
                sc.OnRecvSimobjectData += (s, d) => { lock (data) data.Add(d); };
                uint defineID = sc.RegisterDataDefinition(typeof(Position));
                writer.RegisterDataDefinition(typeof(Position));

                // At the first frame every item is new, so the first reply tags all 5. The sleep
                // of 300 ms then shows that no further replies come while nothing changes.
                sc.RequestDataOnUserSimObject(1, SIMCONNECT_PERIOD.SIM_FRAME, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED | SIMCONNECT_DATA_REQUEST_FLAG.TAGGED, defineID);
                SIMCONNECT_RECV_SIMOBJECT_DATA first = Next(data, 1);
                Assert.Equal(5u, first.dwDefineCount);
                Thread.Sleep(300);
                Assert.Single(data);

                var position = (Position)first.dwData;
                position.Speed = 140;
                // The writer changes only Speed, on its own connection. The next reply to the
                // reader carries that one item, and Title stays null because untagged items are
                // not filled in.
                Assert.Equal(0, writer.SetDataOnSimObject(0, SIMCONNECT_DATA_SET_FLAG.TAGGED, position));
                SIMCONNECT_RECV_SIMOBJECT_DATA second = Next(data, 2);
                Assert.Equal(1u, second.dwDefineCount);
                Assert.Equal(140, ((Position)second.dwData).Speed);
                Assert.Null(((Position)second.dwData).Title);
                sc.Close();
                writer.Close();
            }
        }
    }
}
