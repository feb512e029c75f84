using System;
using Microsoft.Win32.SafeHandles;
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnect.Serializers;
using System.Windows;
using System.Collections.Concurrent;
using IXROREN.neXt.SimConnectInterface.Helpers;
using System.Timers;


namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// The timer starts as soon as the type is first touched, which calling Initialize guarantees
    /// since its body is empty.
    /// </summary>
    internal static class PacketLogger
    {

        static ILog logger = LogManager.GetLogger("PacketLogger");
        /// <summary>
        /// Keyed by packet ID; concurrent dictionaries let the timer thread and sending threads
        /// touch them without an outer lock.
        /// </summary>
        internal static ConcurrentDictionary<uint, SendPacket> SentPackets;
        internal static ConcurrentDictionary<uint, string> AddedNames;
        static System.Timers.Timer cleanTimer;
        /// <summary>
        /// Created once in the static constructor for serialising cleanup passes.
        /// </summary>
        static object cleanUpLock;

        static PacketLogger()
        {
            SentPackets = new ConcurrentDictionary<uint, SendPacket>();
            AddedNames = new ConcurrentDictionary<uint, string>();
            cleanUpLock = new object();
            // Fires every 2000 ms (2 seconds) on a thread-pool thread, so CleanUp can run
            // concurrently with senders and with itself.
            cleanTimer = new System.Timers.Timer(TimeSpan.FromSeconds(2.0d).TotalMilliseconds);
            // Elapsed passes ElapsedEventArgs, which the object-typed parameter of CleanUp
            // accepts.
            cleanTimer.Elapsed += new ElapsedEventHandler(CleanUp);
            cleanTimer.Start();
        }
        /// <summary>
        /// Cleans up the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="callout">The callout.</param>
        public static void CleanUp(object sender, object callout)
        {
            lock (cleanUpLock)
            {
                // An exception names its packet within moments; older packets are dropped.
                DateTime oldest = DateTime.UtcNow - MaxAge;
                foreach (var entry in SentPackets)
                {
                    if (entry.Value.Created < oldest)
                    {
                        SentPackets.TryRemove(entry.Key, out _);
                        AddedNames.TryRemove(entry.Key, out _);
                    }
                }
            }
        }

        /// <summary>
        /// How long a sent packet is kept.
        /// </summary>
        internal static TimeSpan MaxAge = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize()
        {
            //no-op
        }
        /// <summary>
        /// Gets the sent packet.
        /// </summary>
        /// <param name="packetID">The packet ID.</param>
        /// <returns></returns>
        public static SendPacket GetSentPacket(uint packetID)
        {
            // Returns the type default for an unknown or dropped ID, so callers must handle a
            // missing packet.
            SentPackets.TryGetValue(packetID, out SendPacket packet);
            return packet;
        }
        /// <summary>
        /// Gets the name of the packet.
        /// </summary>
        /// <param name="packetID">The packet ID.</param>
        /// <returns></returns>
        public static string GetPacketName(uint packetID)
        {
            // Returns null for an unknown or dropped ID.
            AddedNames.TryGetValue(packetID, out string name);
            return name;
        }
        /// <summary>
        /// Dumps the packet.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <param name="asError">if set to <c>true</c> [as error].</param>
        public static void DumpPacket(SendPacket packet, bool asError = true)
        {
            if (packet == null)
            {
                return;
            }
            logger.Log(asError ? LogLevel.Error : LogLevel.Debug, () => $"packet {packet.PacketID} {packet.Name} ({packet.Size} bytes, id {((uint)packet.Type).ToHexString()}){Environment.NewLine}{packet.Data?.HexDump()}");
        }
        /// <summary>
        /// Dumps the packet.
        /// </summary>
        /// <param name="packet">The packet ID.</param>
        /// <param name="asError">if set to <c>true</c> [as error].</param>
        public static void DumpPacket(uint packet, bool asError = true)
        {
            DumpPacket(GetSentPacket(packet), asError);
        }
        /// <summary>
        /// Registers the packet.
        /// </summary>
        /// <param name="packet">The packet.</param>
        public static void RegisterPacket(SendPacket packet)
        {
            SentPackets[packet.PacketID] = packet;
            AddedNames[packet.PacketID] = packet.Name;
        }
    }
}
