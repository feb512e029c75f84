/*
 * Checks how client events travel between connections through notification groups, and how system
 * events are subscribed to and dropped. Events collects every SIMCONNECT_RECV_EVENT a connection
 * receives into a list filled on the receive thread, and Count reads that list under the same
 * lock. StandIn.Sync follows group changes so the simulator has applied them before anything is
 * transmitted. Checks that an event did not arrive rely on a short sleep instead, since an absent
 * event cannot be waited for.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXROREN.neXt.SimConnect.Interfaces;
using Xunit;

namespace IXROREN.neXt.SimConnect.Tests
{
    /// <summary>
    /// Jobs 4 and 5: client events with notification groups, and system events.
    /// </summary>
    public class EventTests
    {
        /// <summary>
        /// Attach before any traffic is expected; events received earlier are not in the list.
        /// </summary>
        private static List<SIMCONNECT_RECV_EVENT> Events(ISimConnect sc)
        {
            var events = new List<SIMCONNECT_RECV_EVENT>();
            sc.OnRecvEvent += (s, d) => { lock (events) events.Add(d); };
            return events;
        }

        /// <summary>
        /// Counts by uEventID alone, whatever the group or data.
        /// </summary>
        private static int Count(List<SIMCONNECT_RECV_EVENT> events, uint eventId)
        {
            lock (events) return events.Count(e => e.uEventID == eventId);
        }

        [Fact]
        public void TransmittedEventReachesTheGroupsThatHoldIt()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sender = standIn.Connect("sender");
                ISimConnect receiver = standIn.Connect("receiver");
                List<SIMCONNECT_RECV_EVENT> received = Events(receiver);
                List<SIMCONNECT_RECV_EVENT> own = Events(sender);

                uint brakes = receiver.RegisterClientEvent("PARKING_BRAKES");
                // Registering the same name twice returns the same id.
                Assert.Equal(brakes, receiver.RegisterClientEvent("PARKING_BRAKES"));
                receiver.AddClientEventToNotificationGroup(40, brakes, true);
                receiver.SetNotificationGroupPriority(40, (uint)SIMCONNECT_GROUP_PRIORITY.HIGHEST);
                Assert.Equal(0, receiver.RequestNotificationGroup(40));
                StandIn.Sync(receiver);

                // The sender transmits by name, and the receiver sees the event under its own
                // registered id, in group 40, with data 7.
                sender.TransmitClientEventToUser("PARKING_BRAKES", 7);
                Assert.True(StandIn.WaitFor(() => Count(received, brakes) == 1));
                SIMCONNECT_RECV_EVENT e;
                lock (received) e = received.Single();
                Assert.Equal(40u, e.uGroupID);
                Assert.Equal(7u, e.dwData);

                // A private event (no name) reaches only the sender's own groups.
                sender.MapClientEventToSimEvent(900);
                sender.AddClientEventToNotificationGroup(41, 900);
                // The receiver maps the same number into its own group 41, yet the final check
                // shows it never gets the sender's 900.
                receiver.MapClientEventToSimEvent(900);
                receiver.AddClientEventToNotificationGroup(41, 900);
                StandIn.Sync(receiver);
                sender.TransmitClientEvent(0, 900, 3, 41);
                Assert.True(StandIn.WaitFor(() => Count(own, 900) == 1));

                // Removed from its group, the event is not delivered any more.
                receiver.RemoveClientEvent(40, brakes);
                // Clearing group 41 on the receiver leaves the sender's own group 41 in place, so
                // the sender still gets its second 900 event.
                receiver.ClearNotificationGroup(41);
                StandIn.Sync(receiver);
                // Both forms of PARKING_BRAKES must miss the receiver now, so its count stays at
                // 1.
                sender.TransmitClientEvent(0, "PARKING_BRAKES", 8);
                sender.TransmitClientEventToUser("PARKING_BRAKES", 9);
                sender.TransmitClientEvent(0, 900, 4, 41);
                // The sender receiving its own event shows the batch was handled; the sleep then
                // lets any late delivery to the receiver show up.
                Assert.True(StandIn.WaitFor(() => Count(own, 900) == 2));
                Thread.Sleep(200);
                Assert.Equal(1, Count(received, brakes));
                Assert.Equal(0, Count(received, 900));
                sender.Close();
                receiver.Close();
            }
        }

        [Fact]
        public void NamedEventsAreSentAgainAfterReopening()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect("reopened");
                ISimConnect receiver = standIn.Connect("receiver");
                List<SIMCONNECT_RECV_EVENT> received = Events(receiver);
                List<SIMCONNECT_RECV_EVENT> events = Events(sc);
                // The receiver listens for AP_MASTER in group 40 before sc sends it.
                uint master = receiver.RegisterClientEvent("AP_MASTER");
                receiver.AddClientEventToNotificationGroup(40, master);
                StandIn.Sync(receiver);
                uint second = sc.SubscribeToSystemEvent("1sec");
                Assert.NotEqual(0u, sc.RegisterClientEvent("AP_MASTER"));

                // Close and Open on the same object; the name registration and the 1sec
                // subscription must carry over to the new link without being made again.
                sc.Close();
                sc.Open("reopened", "127.0.0.1", standIn.Port);
                // Transmitting by name returns 0 straight after Open, without waiting for an OPEN
                // reply, and the receiver still gets the event once.
                Assert.Equal(0, sc.TransmitClientEvent(0, "AP_MASTER", 61));
                // Subscribing again returns the id kept from before.
                Assert.Equal(second, sc.SubscribeToSystemEvent("1sec"));
                Assert.True(StandIn.WaitFor(() => Count(received, master) == 1));
                // The count taken now must grow, which shows 1sec events arrive after reopening
                // and not only from before it.
                int before = Count(events, second);
                Assert.True(StandIn.WaitFor(() => Count(events, second) > before));
                sc.Close();
                receiver.Close();
            }
        }

        [Fact]
        public void SubscribedSystemEventsArriveUntilUnsubscribed()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                List<SIMCONNECT_RECV_EVENT> events = Events(sc);
                var frames = new List<SIMCONNECT_RECV_EVENT_FRAME>();
                sc.OnRecvEventFrame += (s, d) => { lock (frames) frames.Add(d); };

                uint second = sc.SubscribeToSystemEvent("1sec");
                Assert.NotEqual(0u, second);
                // Frame events come through OnRecvEventFrame rather than OnRecvEvent, and carry
                // the frame rate, 20 here.
                sc.SubscribeToSystemEvent(SIMCONNECT_SIMULATION_EVENT.Frame);
                // Pause is subscribed under the caller's own id 77; PAUSE_ON then raises it with
                // data 1.
                sc.SubscribeToSystemEvent(77, "Pause");
                Assert.True(StandIn.WaitFor(() => Count(events, second) > 0));
                Assert.True(StandIn.WaitFor(() => { lock (frames) return frames.Count > 0; }));
                lock (frames) Assert.Equal(SIMCONNECT_SIMULATION_EVENT.Frame, frames[0].EventID);
                lock (frames) Assert.Equal(20f, frames[0].fFrameRate);

                sc.TransmitClientEventToUser("PAUSE_ON");
                Assert.True(StandIn.WaitFor(() => Count(events, 77) == 1));
                lock (events) Assert.Equal(1u, events.Single(e => e.uEventID == 77).dwData);

                Assert.Equal(second, sc.UnsubscribeFromSystemEvent("1sec"));
                sc.UnsubscribeFromSystemEvent(SIMCONNECT_SIMULATION_EVENT.Frame);
                // Setting the state OFF stops event 77 without unsubscribing, so PAUSE_OFF is not
                // reported and the count stays 1.
                sc.SetSystemEventState(77, SIMCONNECT_STATE.OFF);
                sc.TransmitClientEventToUser("PAUSE_OFF");
                // The first pause lets events already in flight land. Counts taken then must not
                // grow over the next 1.2 s, which is longer than one 1sec period.
                Thread.Sleep(300);
                int seconds = Count(events, second), frameCount;
                lock (frames) frameCount = frames.Count;
                Thread.Sleep(1200);
                Assert.Equal(seconds, Count(events, second));
                lock (frames) Assert.Equal(frameCount, frames.Count);
                Assert.Equal(1, Count(events, 77));
                sc.Close();
            }
        }
    }
}
