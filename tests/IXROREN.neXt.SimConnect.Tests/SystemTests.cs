/*
 * Checks the system-facing calls against the simulator started by StandIn: system state requests
 * and sets, input mapping and reserved keys, on-screen text and menus, and flight loading and
 * saving. Replies are gathered on the receive thread into locked lists and polled with
 * StandIn.WaitFor. Text and menus produce no reply, so that test reads what the simulator printed
 * through StandIn.Output.
 */
using System.Collections.Generic;
using System.Threading;
using IXROREN.neXt.SimConnect.Interfaces;
using Xunit;

namespace IXROREN.neXt.SimConnect.Tests
{
    /// <summary>
    /// Jobs 6, 7, 8 and 13: system state, input and reserved keys, text and menus, flights.
    /// </summary>
    public class SystemTests
    {
        [Fact]
        public void SystemStateRoundTrip()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                var states = new List<SIMCONNECT_RECV_SYSTEM_STATE>();
                sc.OnRecvSystemState += (s, d) => { lock (states) states.Add(d); };
                SIMCONNECT_RECV_EXCEPTION exception = null;
                sc.OnRecvException += (s, d) => exception = d;

                // The request with id 5 and the one without an id are answered in send order,
                // which the indexes below rely on.
                sc.RequestSystemState(5, "SimRunning");
                // The DisplayMode values set here come back on the later request: integer 1, float
                // 2.5 and string "task".
                sc.SetSystemState("DisplayMode", 1, 2.5f, "task");
                sc.RequestSystemState("DisplayMode");
                Assert.True(StandIn.WaitFor(() => { lock (states) return states.Count == 2; }));
                Assert.Equal(5u, states[0].dwRequestID);
                Assert.Equal(1u, states[0].dwInteger);
                Assert.Equal(1u, states[1].dwInteger);
                Assert.Equal(2.5f, states[1].fFloat);
                Assert.Equal("task", states[1].szString);

                // An unknown state name produces an exception message instead of a state reply;
                // the test expects code 7.
                sc.RequestSystemState(6, "NoSuchState");
                Assert.True(StandIn.WaitFor(() => exception != null));
                Assert.Equal(7u, exception.dwException);
                sc.Close();
            }
        }

        [Fact]
        public void InputEventsAndReservedKeys()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect first = standIn.Connect("first");
                ISimConnect second = standIn.Connect("second");
                var keys = new List<string>();
                // One handler serves both connections, so keys records the order of answers; each
                // request waits for its answer before the next is sent.
                RecvReservedKeyEventHandler reserved = (s, d) => { lock (keys) keys.Add(d.szChoiceReserved); };
                first.OnRecvReservedKey += reserved;
                second.OnRecvReservedKey += reserved;
                SIMCONNECT_RECV_EXCEPTION exception = null;
                first.OnRecvException += (s, d) => exception = d;

                first.MapInputEventToClientEvent(3, "ctrl+a", 100);
                // ctrl+b is mapped with both its down and up events; ClearInputGroup then removes
                // it along with the rest of group 3.
                first.MapInputEventToClientEvent(3, "ctrl+b", 101, 1, 102, 2, true);
                first.SetInputGroupPriority(3, 1);
                first.SetInputGroupState(3, 1);
                first.RemoveInputEvent(3, "ctrl+a");
                first.ClearInputGroup(3);
                // The first connection is answered with its only choice, CTRL+SHIFT+K.
                first.RequestReservedKey(200, "CTRL+SHIFT+K");
                Assert.True(StandIn.WaitFor(() => { lock (keys) return keys.Count == 1; }));
                // K is already held by first, and the expected list shows second being given its
                // next choice, L.
                second.RequestReservedKey(201, "CTRL+SHIFT+K", "CTRL+SHIFT+L");
                Assert.True(StandIn.WaitFor(() => { lock (keys) return keys.Count == 2; }));
                Assert.Equal(new[] { "CTRL+SHIFT+K", "CTRL+SHIFT+L" }, keys);

                // ctrl+b went with the cleared group, so removing it fails with exception code 3.
                first.RemoveInputEvent(3, "ctrl+b");
                Assert.True(StandIn.WaitFor(() => exception != null));
                Assert.Equal(3u, exception.dwException);
                first.Close();
                second.Close();
            }
        }

        [Fact]
        public void TextAndMenusAreShown()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                // Red printed text shown for 5 seconds.
                sc.Text(SIMCONNECT_TEXT_TYPE.PRINT_RED, 5, 1, "Gear down");
                // For a MENU the strings are title, prompt and then choices, as the printed line
                // checked below shows.
                sc.Text(SIMCONNECT_TEXT_TYPE.MENU, 0, 2, new[] { "Tower", "Choose", "Taxi", "Takeoff" });
                sc.MenuAddItem("Tools", 10, 0);
                sc.MenuAddSubItem(10, "Reset", 11, 0);
                sc.MenuAddSubItem(10, "Refuel", 12, 0);
                // After Reset is deleted, only Refuel remains under Tools.
                sc.MenuDeleteSubItem(10, 11);
                Assert.True(StandIn.WaitFor(() => standIn.Output.Contains("menu items: Tools (Refuel)")));
                sc.MenuDeleteItem(10);
                // Deleting Tools leaves an empty menu list, and EndsWith confirms it is the last
                // line printed.
                Assert.True(StandIn.WaitFor(() => standIn.Output.EndsWith("menu items: " + System.Environment.NewLine)));
                Assert.Contains("shows text for 5 s: Gear down", standIn.Output);
                Assert.Contains("shows menu \"Tower\", Choose: Taxi | Takeoff", standIn.Output);
                sc.Close();
            }
        }

        [Fact]
        public void FlightsRaiseTheirSystemEvents()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                var files = new List<string>();
                // Each file-name event's id and file are joined into one string, so order and
                // pairing are checked together.
                sc.OnRecvEventFilename += (s, d) => { lock (files) files.Add(d.uEventID + " " + d.szFileName); };
                uint loaded = sc.SubscribeToSystemEvent("FlightLoaded");
                uint saved = sc.SubscribeToSystemEvent("FlightSaved");
                uint plan = sc.SubscribeToSystemEvent("FlightPlanActivated");
                var states = new List<SIMCONNECT_RECV_SYSTEM_STATE>();
                sc.OnRecvSystemState += (s, d) => { lock (states) states.Add(d); };

                sc.FlightLoad(@"Flights\Approach.FLT");
                sc.FlightSave(@"Flights\Saved.FLT", "Saved", "a saved flight", 0);
                sc.FlightPlanLoad(@"Flights\Route");
                // The FlightPlan state reports the plan just loaded.
                sc.RequestSystemState(1, "FlightPlan");
                Assert.True(StandIn.WaitFor(() => { lock (files) return files.Count == 3; }));
                Assert.Equal(new[] { loaded + @" Flights\Approach.FLT", saved + @" Flights\Saved.FLT", plan + @" Flights\Route" }, files);
                Assert.True(StandIn.WaitFor(() => { lock (states) return states.Count == 1; }));
                Assert.Equal(@"Flights\Route", states[0].szString);
                sc.Close();
            }
        }
    }
}
