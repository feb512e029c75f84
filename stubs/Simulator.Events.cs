// Client events and notification groups of the simulator stand-in (see Simulator.cs).
using System.Collections.Generic;

namespace SimulatorStandIn
{
    public sealed partial class Simulator
    {
        /// <summary>
        /// Each client's client event ids and the simulator event names they are mapped to (an
        /// empty name is a private client event).
        /// </summary>
        private readonly Dictionary<Client, Dictionary<uint, string>> eventMaps = new Dictionary<Client, Dictionary<uint, string>>();

        private Dictionary<uint, string> EventMap(Client client)
        {
            if (!eventMaps.TryGetValue(client, out Dictionary<uint, string> map))
            {
                eventMaps[client] = map = new Dictionary<uint, string>();
            }
            return map;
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
        }

        private void ForgetEvents(Client client)
        {
            eventMaps.Remove(client);
        }
    }
}
