/*
 * Exercises dynamic data objects against an in-process simulator started by StandIn. Each test
 * connects clients, registers objects that hold simulation variables, and watches values move
 * between clients through the simulator. Values arrive asynchronously, so every check polls with
 * StandIn.WaitFor. Lists filled from receive callbacks are read under a lock. Altitude builds the
 * common one-item object that serves as reader, writer or scaled view. A second connection usually
 * does the writing, so a change made there comes back to the object under test as a received
 * update.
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
    /// Job 3: dynamic data objects, their items and their updates.
    /// </summary>
    public class DynamicTests
    {
        /// <summary>
        /// Builds an object holding only PLANE ALTITUDE in feet and registers it on the given
        /// connection; a registration id of zero fails the test at once. epsilon and
        /// correctionFactor go straight to AddDataItem, so callers get a scaled or dead-banded view
        /// of the same variable.
        /// </summary>
        private static ISimConnectDynamic Altitude(ISimConnect sc, float epsilon = 0, double correctionFactor = 1)
        {
            ISimConnectDynamic d = SimConnectManager.CreateSimConnectDataObject();
            d.AddDataItem("PLANE ALTITUDE", "altitude", "feet", epsilon, correctionFactor);
            Assert.NotEqual(0u, sc.RegisterDynamicObject(d));
            return d;
        }

        [Fact]
        public void DynamicObjectReadsAndWritesTheSimulatorsValues()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                ISimConnectDynamic d = SimConnectManager.CreateSimConnectDataObject();
                IDynamicSimConnectDataItem altitude = d.AddDataItem("PLANE ALTITUDE", "altitude", "feet");
                d.AddDataString("TITLE", "title");
                Assert.NotEqual(0u, sc.RegisterDynamicObject(d));
                var changes = new List<string>();
                int dataChanged = 0;
                // Callbacks run on the receive thread, so the list is locked here and again when
                // it is read below.
                d.ValueChanged += (s, e) => { lock (changes) changes.Add($"{e.Name}={e.NewValue}"); };
                // Interlocked because the count is written on the receive thread and polled from
                // the test thread.
                d.DataChanged += (s, o) => Interlocked.Increment(ref dataChanged);
                object itemValue = null;
                altitude.ValueChanged += (s, e) => itemValue = e.NewValue;

                // Nothing arrives until updates are requested; a zero request id would mean the
                // request was not made.
                Assert.NotEqual(0u, d.RequestUpdates());
                // Waits for both variables and at least one DataChanged, which shows the
                // object-level event fires alongside the per-value ones.
                Assert.True(StandIn.WaitFor(() => "Stand-in Cessna 172".Equals(d.GetValue("TITLE")) && 1500.0.Equals(d.GetValue("PLANE ALTITUDE")) && dataChanged > 0));
                Assert.True(d.IsActive && d.IsKnown("TITLE"));
                // The order of AllKeys is not relied on, so the keys are sorted before comparing.
                Assert.Equal(new[] { "PLANE ALTITUDE", "TITLE" }, d.AllKeys.OrderBy(k => k));
                Assert.Same(altitude, d.Find("PLANE ALTITUDE"));
                Assert.Equal("feet", altitude.UnitsName);
                Assert.Equal("PLANE ALTITUDE", altitude.ID);

                // A value written by this object reaches the simulator and comes back as a change.
                d.SetValue("PLANE ALTITUDE", 5000.0);
                // SetValue changes only the local copy; SendUpdate pushes it to the simulator, and
                // the value counts as written only once it comes back through the item's
                // ValueChanged.
                d.SendUpdate();
                Assert.True(StandIn.WaitFor(() => 5000.0.Equals(itemValue)));
                lock (changes) Assert.Contains("PLANE ALTITUDE=5000", changes);
                // Dump keys carry a bracketed prefix before the name, so the entry is matched by
                // suffix; its value is formatted text, with 5000.0 shown as "5000".
                Assert.Equal("5000", d.Dump().Single(entry => entry.Key.EndsWith("] PLANE ALTITUDE")).Value);
                // So does a value given to the item itself.
                altitude.UpdateValue(5500.0);
                d.SendUpdate();
                Assert.True(StandIn.WaitFor(() => 5500.0.Equals(itemValue)));

                // A clone of a structure is an object of its own.
                ISimConnectDynamic structure = SimConnectManager.CreateSimConnectDataStructure();
                structure.AddDataItem("PLANE ALTITUDE", "altitude", "feet");
                // The clone gains TITLE and is disposed, yet the structure keeps its single item,
                // so Clone copies the item list rather than sharing it.
                ISimConnectDynamic clone = structure.Clone();
                clone.AddDataString("TITLE", "title");
                clone.Dispose();
                Assert.Equal(new[] { "PLANE ALTITUDE" }, structure.AllKeys);

                // Another client's object of the same variables sees it too.
                ISimConnect other = standIn.Connect("other");
                // Altitude registers a fresh object on the other connection, and the by-type
                // request fills it from the user aircraft; the reply's dwData is that object, cast
                // back below, and it must read the 5500 that sc wrote.
                uint requestID = other.RequestDataOnSimObjectType(0, SIMCONNECT_SIMOBJECT_TYPE.USER, Altitude(other));
                SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE byType = null;
                other.OnRecvSimobjectDataBytype += (s, data) => byType = data;
                Assert.NotEqual(0u, requestID);
                Assert.True(StandIn.WaitFor(() => byType != null));
                Assert.Equal(5500.0, ((ISimConnectDynamic)byType.dwData).GetValue("PLANE ALTITUDE"));

                // After unregistering, the object is neither registered nor active, so it gets no
                // more updates.
                sc.UnregisterDynamicObject(d);
                Assert.False(d.IsRegistered || d.IsActive);
                sc.Close();
                other.Close();
            }
        }

        [Fact]
        public void CorrectionFactorAndEpsilonShapeTheValues()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                // A factor of 2 doubles what is read: 1500 feet reads as 3000.
                ISimConnectDynamic doubled = Altitude(sc, 0, 2);
                // The expectations below show a factor of -10 dividing by ten, so 1500 reads as
                // 150. Epsilon 100 holds back changes of the scaled value smaller than that.
                ISimConnectDynamic tenth = Altitude(sc, 100, -10);
                // A third object on its own connection does the writing, so both shaped objects
                // see only changes that come back from the simulator.
                ISimConnectDynamic writer = Altitude(standIn.Connect("writer"));
                var seen = new List<object>();
                tenth.ValueChanged += (s, e) => { lock (seen) seen.Add(e.NewValue); };
                doubled.RequestUpdates();
                tenth.RequestUpdates();
                writer.RequestUpdates();
                Assert.True(StandIn.WaitFor(() => 3000.0.Equals(doubled.GetValue("PLANE ALTITUDE")) && 150.0.Equals(tenth.GetValue("PLANE ALTITUDE"))));

                // 1500 -> 1700 feet moves the tenth by 20, within its epsilon of 100.
                writer.SetValue("PLANE ALTITUDE", 1700.0);
                writer.SendUpdate();
                Assert.True(StandIn.WaitFor(() => 3400.0.Equals(doubled.GetValue("PLANE ALTITUDE"))));
                // The doubled object reading 3400 shows the update has arrived; the pause gives
                // the tenth object time to change before the check that it still holds 150.
                Thread.Sleep(200);
                Assert.Equal(150.0, tenth.GetValue("PLANE ALTITUDE"));
                writer.SetValue("PLANE ALTITUDE", 2800.0);
                writer.SendUpdate();
                // 2800 feet scales to 280, which is 130 away from 150 and beyond the epsilon, so
                // it is reported.
                Assert.True(StandIn.WaitFor(() => 280.0.Equals(tenth.GetValue("PLANE ALTITUDE"))));
                // The tenth object raised exactly two ValueChanged events, the first value and
                // 280; the 170 step was never reported.
                lock (seen) Assert.Equal(new object[] { 150.0, 280.0 }, seen);

                // Writes undo the factor: 6400 sent by the doubled object is 3200 feet.
                doubled.SetValue("PLANE ALTITUDE", 6400.0);
                doubled.SendUpdate();
                // writer holds plain feet, so it reads 6400 / 2 = 3200.
                Assert.True(StandIn.WaitFor(() => 3200.0.Equals(writer.GetValue("PLANE ALTITUDE"))));
                sc.Close();
            }
        }

        [Fact]
        public void TaggedValuesAreReadAndWrittenByDatumID()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                ISimConnectDynamic d = SimConnectManager.CreateSimConnectDataObject();
                d.AddDataItem("PLANE LATITUDE", "latitude", "degrees");
                d.AddDataItem("PLANE ALTITUDE", "altitude", "feet");
                sc.RegisterDynamicObject(d);
                var replies = new List<SIMCONNECT_RECV_SIMOBJECT_DATA>();
                sc.OnRecvSimobjectData += (s, data) => { lock (replies) replies.Add(data); };
                // Tagged updates send only the items that changed, each after its datum id,
                // instead of the whole block.
                d.TaggedUpdates = true;
                d.RequestUpdates();
                // The first reply carries both variables.
                Assert.True(StandIn.WaitFor(() => 1500.0.Equals(d.GetValue("PLANE ALTITUDE")) && 47.4647.Equals(d.GetValue("PLANE LATITUDE"))));

                // Only the value that moved comes back, after its datum id.
                ISimConnectDynamic writer = Altitude(standIn.Connect("writer"));
                writer.SetValue("PLANE ALTITUDE", 1900.0);
                writer.SendUpdate();
                Assert.True(StandIn.WaitFor(() => 1900.0.Equals(d.GetValue("PLANE ALTITUDE"))));
                // The last raw reply has the TAGGED flag and dwDefineCount 1, because only
                // altitude moved and latitude stayed out.
                lock (replies) Assert.True(replies.Last().dwFlags.HasFlag(SIMCONNECT_DATA_REQUEST_FLAG.TAGGED) && replies.Last().dwDefineCount == 1);
                d.TaggedUpdates = false;
                d.RequestUpdates();
                // Turning tagging off takes effect with a new RequestUpdates; the wait ends once
                // an untagged reply shows up.
                Assert.True(StandIn.WaitFor(() => { lock (replies) return !replies.Last().dwFlags.HasFlag(SIMCONNECT_DATA_REQUEST_FLAG.TAGGED); }));

                // A tagged client data write and a tagged request of it.
                ISimConnect reader = standIn.Connect("reader");
                var received = new List<SIMCONNECT_RECV_CLIENT_DATA>();
                reader.OnRecvClientData += (s, data) => { lock (received) received.Add(data); };
                // The test expects 0 from creating the area described by SharedArea.
                Assert.Equal(0, sc.CreateClientData(typeof(SharedArea)));
                // Sync ensures the simulator has created the area before reader asks for it.
                StandIn.Sync(sc);
                // ON_SET with TAGGED gives reader a reply each time the area is written; the
                // following Sync ensures this request is in place before sc writes.
                reader.RequestClientData(1, SIMCONNECT_CLIENT_DATA_PERIOD.ON_SET, SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.TAGGED, 0, 0, 0, typeof(SharedArea));
                StandIn.Sync(reader);
                sc.SetClientData(SIMCONNECT_CLIENT_DATA_SET_FLAG.TAGGED, new SharedArea { Counter = 7, Value = 1.25, Label = "tagged" });
                Assert.True(StandIn.WaitFor(() => { lock (received) return received.Count == 1; }));
                // The tagged reply is unpacked back into a whole SharedArea, so every field
                // matches what was written.
                var area = (SharedArea)received[0].dwData;
                Assert.Equal(7, area.Counter);
                Assert.Equal(1.25, area.Value);
                Assert.Equal("tagged", area.Label);
                sc.Close();
                reader.Close();
            }
        }

        [Fact]
        public void StopForceAndBatchedUpdates()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                ISimConnectDynamic d = Altitude(sc);
                ISimConnectDynamic writer = Altitude(standIn.Connect("writer"));
                int events = 0;
                d.ValueChanged += (s, e) => Interlocked.Increment(ref events);
                d.RequestUpdates();
                // The first received value counts as one change event.
                Assert.True(StandIn.WaitFor(() => events == 1));

                // While an update is open, changes arrive without events; EndUpdate raises them.
                d.BeginUpdate();
                writer.SetValue("PLANE ALTITUDE", 1700.0);
                writer.SendUpdate();
                Assert.True(StandIn.WaitFor(() => 1700.0.Equals(d.GetValue("PLANE ALTITUDE"))));
                Assert.Equal(1, events);
                d.EndUpdate();
                Assert.Equal(2, events);

                // ForceUpdate reports the unchanged value again.
                d.ForceUpdate();
                Assert.True(StandIn.WaitFor(() => events == 3));

                d.StopUpdates();
                Assert.False(d.IsActive);
                writer.SetValue("PLANE ALTITUDE", 1800.0);
                writer.SendUpdate();
                // After StopUpdates the 1800 write must not arrive; the pause gives it time to,
                // and value and count stay at 1700 and 3.
                Thread.Sleep(300);
                Assert.Equal(1700.0, d.GetValue("PLANE ALTITUDE"));
                Assert.Equal(3, events);

                // For an unknown key SetValue throws ArgumentException, while GetValue throws
                // KeyNotFoundException.
                Assert.Throws<ArgumentException>(() => d.SetValue("UNKNOWN", 1.0));
                Assert.Throws<KeyNotFoundException>(() => d.GetValue("UNKNOWN"));
                sc.Close();
            }
        }
    }
}
