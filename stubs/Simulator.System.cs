// System states, pause, input groups and reserved keys, text and menus, and flights of the
// simulator stand-in (see Simulator.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulatorStandIn
{
    /// <summary>
    /// A system state: its integer, float and text.
    /// </summary>
    internal sealed class SystemState
    {
        public uint Integer;
        public float Value;
        public string Text = "";
    }

    /// <summary>
    /// A client's input group: its state, priority and mapped input definitions.
    /// </summary>
    internal sealed class InputGroup
    {
        public uint Priority = 2000000000;
        public bool On = true;
        public readonly Dictionary<string, uint[]> Mappings = new Dictionary<string, uint[]>(StringComparer.OrdinalIgnoreCase);
    }

    public sealed partial class Simulator
    {
        private readonly Dictionary<string, SystemState> states = new Dictionary<string, SystemState>(StringComparer.OrdinalIgnoreCase)
        {
            { "Sim", new SystemState { Integer = 1 } },
            { "SimRunning", new SystemState { Integer = 1 } },
            { "Paused", new SystemState() },
            { "FlightLoaded", new SystemState() },
            { "FlightPlan", new SystemState() },
            { "AircraftLoaded", new SystemState() },
            { "DisplayMode", new SystemState() },
        };

        private readonly Dictionary<Client, Dictionary<uint, InputGroup>> inputGroups = new Dictionary<Client, Dictionary<uint, InputGroup>>();

        /// <summary>
        /// The reserved keys and the client and event id that hold each.
        /// </summary>
        private readonly Dictionary<string, Tuple<Client, uint>> reservedKeys = new Dictionary<string, Tuple<Client, uint>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each client's menu items: menu event id, text, and its sub items.
        /// </summary>
        private readonly Dictionary<Client, Dictionary<uint, Tuple<string, Dictionary<uint, string>>>> menus = new Dictionary<Client, Dictionary<uint, Tuple<string, Dictionary<uint, string>>>>();

        private InputGroup Input(Client client, uint groupId)
        {
            Dictionary<uint, InputGroup> mine = Of(inputGroups, client);
            if (!mine.TryGetValue(groupId, out InputGroup group))
            {
                mine[groupId] = group = new InputGroup();
            }
            return group;
        }

        private void RegisterSystemHandlers()
        {
            states["AircraftLoaded"].Text = User.Variables["TITLE"].Text;

            On(SendId.RequestSystemState, 4 + 256, (client, request) =>
            {
                uint requestId = request.ReadUInt();
                if (!states.TryGetValue(request.ReadString(256), out SystemState state))
                {
                    client.Exception(request, ExceptionId.NameUnrecognized, 1);
                    return;
                }
                client.Send(RecvId.SystemState, new Reply().UInt(requestId).UInt(state.Integer).Float(state.Value).String(state.Text, 260));
            });
            On(SendId.SetSystemState, 256 + 4 + 4 + 256, (client, request) =>
            {
                string name = request.ReadString(256);
                if (!states.TryGetValue(name, out SystemState state))
                {
                    client.Exception(request, ExceptionId.NameUnrecognized, 0);
                    return;
                }
                state.Integer = request.ReadUInt();
                state.Value = request.ReadFloat();
                state.Text = request.ReadString(256);
            });

            // Mappings are only stored in this stub; no key or joystick input ever fires the
            // mapped client events, as it does in the simulator.
            On(SendId.MapInputEventToClientEvent, 4 + 256 + 20, (client, request) =>
            {
                InputGroup group = Input(client, request.ReadUInt());
                string definition = request.ReadString(256);
                group.Mappings[definition] = new[] { request.ReadUInt(), request.ReadUInt(), request.ReadUInt(), request.ReadUInt(), request.ReadUInt() };
            });
            On(SendId.SetInputGroupPriority, 8, (client, request) => Input(client, request.ReadUInt()).Priority = request.ReadUInt());
            On(SendId.SetInputGroupState, 8, (client, request) => Input(client, request.ReadUInt()).On = request.ReadUInt() != 0);
            On(SendId.RemoveInputEvent, 4 + 256, (client, request) =>
            {
                if (!Of(inputGroups, client).TryGetValue(request.ReadUInt(), out InputGroup group) || !group.Mappings.Remove(request.ReadString(256)))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 1);
                }
            });
            On(SendId.ClearInputGroup, 4, (client, request) =>
            {
                if (!Of(inputGroups, client).TryGetValue(request.ReadUInt(), out InputGroup group))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                group.Mappings.Clear();
            });
            On(SendId.RequestReservedKey, 4 + 90, (client, request) =>
            {
                uint eventId = request.ReadUInt();
                string[] choices = { request.ReadString(30), request.ReadString(30), request.ReadString(30) };
                string free = choices.FirstOrDefault(c => c.Length > 0 && !reservedKeys.ContainsKey(c));
                if (free == null)
                {
                    client.Exception(request, ExceptionId.Error, 1);
                    return;
                }
                reservedKeys[free] = Tuple.Create(client, eventId);
                client.Send(RecvId.ReservedKey, new Reply().String(free, 30).String(free, 50));
            });

            // The text or menu is only printed here, and a menu choice never comes back to the
            // client, whereas the simulator shows it on screen and reports the menu choice to the
            // client as an event.
            On(SendId.Text, -1, (client, request) =>
            {
                uint type = request.ReadUInt();
                float seconds = request.ReadFloat();
                request.ReadUInt();
                string[] parts = System.Text.Encoding.UTF8.GetString(request.ReadBytes((int)request.ReadUInt())).TrimEnd('\0').Split('\0');
                Print(type == 0x200
                    ? $"client {client.Id} shows menu \"{parts[0]}\", {parts.ElementAtOrDefault(1)}: {string.Join(" | ", parts.Skip(2))}"
                    : $"client {client.Id} shows text for {seconds} s: {parts[0]}");
            });
            On(SendId.MenuAddItem, 256 + 8, (client, request) =>
            {
                string item = request.ReadString(256);
                Of(menus, client)[request.ReadUInt()] = Tuple.Create(item, new Dictionary<uint, string>());
                PrintMenus(client);
            });
            On(SendId.MenuAddSubItem, 4 + 256 + 8, (client, request) =>
            {
                if (!Of(menus, client).TryGetValue(request.ReadUInt(), out var menu))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                string item = request.ReadString(256);
                menu.Item2[request.ReadUInt()] = item;
                PrintMenus(client);
            });
            On(SendId.MenuDeleteItem, 4, (client, request) =>
            {
                if (!Of(menus, client).Remove(request.ReadUInt()))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                PrintMenus(client);
            });
            On(SendId.MenuDeleteSubItem, 8, (client, request) =>
            {
                if (!Of(menus, client).TryGetValue(request.ReadUInt(), out var menu) || !menu.Item2.Remove(request.ReadUInt()))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 1);
                    return;
                }
                PrintMenus(client);
            });

            // No flight or flight plan is loaded or saved in this stub: only the system state's
            // text changes and the matching system event goes out, whereas the simulator acts on
            // the file.
            On(SendId.FlightLoad, 260, (client, request) => Flight("FlightLoaded", "FlightLoaded", request.ReadString(260)));
            On(SendId.FlightPlanLoad, 260, (client, request) => Flight("FlightPlan", "FlightPlanActivated", request.ReadString(260)));
            On(SendId.FlightSave, 260 + 256 + 256 + 4, (client, request) => Flight("FlightLoaded", "FlightSaved", request.ReadString(260)));
        }

        private void PrintMenus(Client client)
        {
            Print($"client {client.Id} menu items: " + string.Join(", ", Of(menus, client).Select(m =>
                m.Value.Item1 + (m.Value.Item2.Count > 0 ? " (" + string.Join(", ", m.Value.Item2.Values) + ")" : ""))));
        }

        /// <summary>
        /// A flight or flight plan file: its state changes and its system event goes out.
        /// </summary>
        private void Flight(string state, string systemEvent, string fileName)
        {
            states[state].Text = fileName;
            SystemEvent(systemEvent, RecvId.EventFilename, 0, new Reply().String(fileName, 260).UInt(0));
        }

        /// <summary>
        /// What a transmitted event does to the simulation: the pause events.
        /// </summary>
        private void Transmitted(string name, uint data)
        {
            // Only PAUSE_ON, PAUSE_OFF and PAUSE_TOGGLE change anything here; the stub leaves the
            // state as it is for every other event, which the simulator itself would act on.
            uint paused = states["Paused"].Integer;
            uint now = name == "PAUSE_ON" ? 1 : name == "PAUSE_OFF" ? 0 : name == "PAUSE_TOGGLE" ? 1 - paused : paused;
            if (now != paused)
            {
                states["Paused"].Integer = now;
                SystemEvent("Pause", RecvId.Event, now);
                SystemEvent(now == 1 ? "Paused" : "Unpaused");
            }
        }

        private void ForgetSystem(Client client)
        {
            inputGroups.Remove(client);
            menus.Remove(client);
            foreach (string key in reservedKeys.Where(k => k.Value.Item1 == client).Select(k => k.Key).ToList())
            {
                reservedKeys.Remove(key);
            }
        }

        private void Stopping()
        {
            states["Sim"].Integer = 0;
            states["SimRunning"].Integer = 0;
            SystemEvent("SimStop");
            SystemEvent("Sim", RecvId.Event, 0);
        }
    }
}
