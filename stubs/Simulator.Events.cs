// Client events, notification groups and system events of the simulator stand-in (see
// Simulator.cs).
using System.Collections.Generic;
using System.Linq;

namespace SimulatorStandIn
{
    /// <summary>
    /// A client's notification group: its priority and its events with their maskable flags.
    /// </summary>
    internal sealed class NotificationGroup
    {
        public uint Id;
        public uint Priority = 2000000000;
        public bool Requested;
        public readonly Dictionary<uint, bool> Events = new Dictionary<uint, bool>();
    }

    /// <summary>
    /// A client's subscription to a system event.
    /// </summary>
    internal sealed class Subscription
    {
        public uint EventId;
        public string Name;
        public bool On = true;
    }

    public sealed partial class Simulator
    {
        internal const uint UnknownGroup = 0xFFFFFFFF;

        /// <summary>
        /// Each client's client event ids and the simulator event names they are mapped to (an
        /// empty name is a private client event).
        /// </summary>
        private readonly Dictionary<Client, Dictionary<uint, string>> eventMaps = new Dictionary<Client, Dictionary<uint, string>>();
        private readonly Dictionary<Client, Dictionary<uint, NotificationGroup>> groups = new Dictionary<Client, Dictionary<uint, NotificationGroup>>();
        private readonly Dictionary<Client, Dictionary<uint, Subscription>> subscriptions = new Dictionary<Client, Dictionary<uint, Subscription>>();

        private static Dictionary<uint, T> Of<T>(Dictionary<Client, Dictionary<uint, T>> all, Client client)
        {
            if (!all.TryGetValue(client, out Dictionary<uint, T> map))
            {
                all[client] = map = new Dictionary<uint, T>();
            }
            return map;
        }

        private Dictionary<uint, string> EventMap(Client client) => Of(eventMaps, client);

        private NotificationGroup Group(Client client, uint groupId)
        {
            Dictionary<uint, NotificationGroup> mine = Of(groups, client);
            if (!mine.TryGetValue(groupId, out NotificationGroup group))
            {
                mine[groupId] = group = new NotificationGroup { Id = groupId };
            }
            return group;
        }

        private void RegisterEventHandlers()
        {
            On(SendId.MapClientEventToSimEvent, 4 + 256, (client, request) =>
            {
                uint eventId = request.ReadUInt();
                string name = request.ReadString(256);
                Dictionary<uint, string> map = EventMap(client);
                if (map.ContainsKey(eventId))
                {
                    client.Exception(request, ExceptionId.EventIdDuplicate, 1);
                    return;
                }
                map[eventId] = name;
            });
            On(SendId.TransmitClientEvent, 20, (client, request) =>
            {
                uint objectId = request.ReadUInt();
                uint eventId = request.ReadUInt();
                uint data = request.ReadUInt();
                if (!EventMap(client).TryGetValue(eventId, out string name))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 1);
                    return;
                }
                if (FindObject(objectId) == null)
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                Transmit(client, eventId, name, data);
            });
            On(SendId.AddClientEventToNotificationGroup, 12, (client, request) =>
            {
                NotificationGroup group = Group(client, request.ReadUInt());
                uint eventId = request.ReadUInt();
                // The maskable flag is only stored, and Transmit never reads it, so every matching
                // group gets the event; in SimConnect a maskable event stops at the group that
                // holds it and is not passed to lower-priority groups.
                group.Events[eventId] = request.ReadUInt() != 0;
            });
            On(SendId.RemoveClientEvent, 8, (client, request) =>
            {
                uint groupId = request.ReadUInt();
                if (!Of(groups, client).TryGetValue(groupId, out NotificationGroup group) || !group.Events.Remove(request.ReadUInt()))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 1);
                }
            });
            On(SendId.SetNotificationGroupPriority, 8, (client, request) => Group(client, request.ReadUInt()).Priority = request.ReadUInt());
            On(SendId.ClearNotificationGroup, 4, (client, request) =>
            {
                if (!Of(groups, client).TryGetValue(request.ReadUInt(), out NotificationGroup group))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                group.Events.Clear();
            });
            On(SendId.RequestNotificationGroup, 12, (client, request) =>
            {
                if (!Of(groups, client).TryGetValue(request.ReadUInt(), out NotificationGroup group))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                group.Requested = true;
            });
            On(SendId.SubscribeToSystemEvent, 4 + 256, (client, request) =>
            {
                var subscription = new Subscription { EventId = request.ReadUInt(), Name = request.ReadString(256) };
                if (!SystemEventNames.Contains(subscription.Name.ToLowerInvariant()))
                {
                    client.Exception(request, ExceptionId.NameUnrecognized, 1);
                    return;
                }
                Of(subscriptions, client)[subscription.EventId] = subscription;
                // The simulation is running: a new subscriber to Sim and SimStart is told at once.
                if (subscription.Name.Equals("Sim", System.StringComparison.OrdinalIgnoreCase) || subscription.Name.Equals("SimStart", System.StringComparison.OrdinalIgnoreCase))
                {
                    SendEvent(client, subscription, 1);
                }
            });
            On(SendId.UnsubscribeFromSystemEvent, 4, (client, request) =>
            {
                if (!Of(subscriptions, client).Remove(request.ReadUInt()))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                }
            });
            On(SendId.SetSystemEventState, 8, (client, request) =>
            {
                if (!Of(subscriptions, client).TryGetValue(request.ReadUInt(), out Subscription subscription))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                subscription.On = request.ReadUInt() != 0;
            });
        }

        private static readonly HashSet<string> SystemEventNames = new HashSet<string>
        {
            "1sec", "4sec", "6hz", "aircraftloaded", "crashed", "crashreset", "flightloaded", "flightsaved",
            "flightplanactivated", "flightplandeactivated", "frame", "pause", "paused", "pauseframe",
            "positionchanged", "sim", "simstart", "simstop", "sound", "unpaused", "view", "weathermodechanged",
            "objectadded", "objectremoved", "missioncompleted", "custommissionactionexecuted",
            "multiplayerclientstarted", "multiplayerserverstarted", "multiplayersessionended", "raceend", "racelap"
        };

        /// <summary>
        /// A transmitted event goes as EVENT to every group, of any client, that holds an event
        /// mapped to its name, highest priority first; a private event (no name) only to the
        /// sender's own groups that hold it.
        /// </summary>
        private void Transmit(Client sender, uint eventId, string name, uint data)
        {
            var targets = new List<(Client client, NotificationGroup group, uint eventId)>();
            foreach (Client client in Clients)
            {
                if (name.Length == 0 && client != sender)
                {
                    continue;
                }
                Dictionary<uint, string> map = EventMap(client);
                foreach (NotificationGroup group in Of(groups, client).Values)
                {
                    foreach (uint id in group.Events.Keys)
                    {
                        if (map.TryGetValue(id, out string mapped) && (name.Length == 0 ? id == eventId : mapped.Equals(name, System.StringComparison.OrdinalIgnoreCase)))
                        {
                            targets.Add((client, group, id));
                        }
                    }
                }
            }
            foreach (var target in targets.OrderBy(t => t.group.Priority))
            {
                target.client.Send(RecvId.Event, new Reply().UInt(target.group.Id).UInt(target.eventId).UInt(data));
            }
            Transmitted(name.ToUpperInvariant(), data);
        }

        

        /// <summary>
        /// Sends a system event to every client subscribed to it by name (and switched on).
        /// </summary>
        internal void SystemEvent(string name, RecvId id = RecvId.Event, uint data = 0, Reply extra = null)
        {
            foreach (Client client in Clients)
            {
                foreach (Subscription subscription in Of(subscriptions, client).Values.Where(s => s.Name.Equals(name, System.StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    SendEvent(client, subscription, data, id, extra);
                }
            }
        }

        private static void SendEvent(Client client, Subscription subscription, uint data, RecvId id = RecvId.Event, Reply extra = null)
        {
            if (subscription.On)
            {
                client.Send(id, new Reply().UInt(UnknownGroup).UInt(subscription.EventId).UInt(data).Bytes(extra?.ToArray() ?? new byte[0]));
            }
        }

        /// <summary>
        /// The periodic system events: Frame every frame, 6Hz, 1sec and 4sec.
        /// </summary>
        private void EventPeriod(int frame)
        {
            // The frame rate is fixed at 1000 / FrameMilliseconds and the simulation rate at 1 in
            // this stub, where the simulator reports its measured frame rate and its current
            // simulation speed.
            SystemEvent("Frame", RecvId.EventFrame, 0, new Reply().Float(1000f / FrameMilliseconds).Float(1f));
            if (frame % (1000 / FrameMilliseconds / 6) == 0) SystemEvent("6Hz");
            if (frame % (1000 / FrameMilliseconds) == 0) SystemEvent("1sec");
            if (frame % (4000 / FrameMilliseconds) == 0) SystemEvent("4sec");
        }

        private void ForgetEvents(Client client)
        {
            eventMaps.Remove(client);
            groups.Remove(client);
            subscriptions.Remove(client);
        }
    }
}
