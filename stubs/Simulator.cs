// A plain stand-in for the flight simulator's SimConnect server. The simulator is a host program
// and is not rebuilt: this class only answers the packets of the SimConnect wire format that the
// library writes, from a small state of its own, so that the library can be run and tested on a machine without a simulator.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SimulatorStandIn
{
    /// <summary>
    /// The stand-in: listens on 127.0.0.1 and ::1 on one port (0 picks a free one) and, when
    /// given, on a named pipe; serves several clients, each packet id by one handler.
    /// </summary>
    public sealed partial class Simulator : IDisposable
    {
        #region wire ids

        internal enum SendId : uint
        {
            Open = 1, Close, Test, MapClientEventToSimEvent, TransmitClientEvent, SetSystemEventState,
            AddClientEventToNotificationGroup, RemoveClientEvent, SetNotificationGroupPriority,
            ClearNotificationGroup, RequestNotificationGroup, AddToDataDefinition, ClearDataDefinition,
            RequestDataOnSimObject, RequestDataOnSimObjectType, SetDataOnSimObject, MapInputEventToClientEvent,
            SetInputGroupPriority, RemoveInputEvent, ClearInputGroup, SetInputGroupState, RequestReservedKey,
            SubscribeToSystemEvent, UnsubscribeFromSystemEvent, WeatherRequestInterpolatedObservation,
            WeatherRequestObservationAtStation, WeatherRequestObservationAtNearestStation, WeatherCreateStation,
            WeatherRemoveStation, WeatherSetObservation, WeatherSetModeServer, WeatherSetModeTheme,
            WeatherSetModeGlobal, WeatherSetModeCustom, WeatherSetDynamicUpdateRate, WeatherRequestCloudState,
            WeatherCreateThermal, WeatherRemoveThermal, AICreateParkedATCAircraft, AICreateEnrouteATCAircraft,
            AICreateNonATCAircraft, AICreateSimulatedObject, AIReleaseControl, AIRemoveObject,
            AISetAircraftFlightPlan, ExecuteMissionAction, CompleteCustomMissionAction, CameraSetRelative6DOF,
            MenuAddItem, MenuDeleteItem, MenuAddSubItem, MenuDeleteSubItem, RequestSystemState, SetSystemState,
            MapClientDataNameToID, CreateClientData, AddToClientDataDefinition, ClearClientDataDefinition,
            RequestClientData, SetClientData, FlightLoad, FlightSave, FlightPlanLoad, Text, SubscribeToFacilities,
            UnsubscribeToFacilities, RequestFacilitiesList
        }

        internal enum RecvId : uint
        {
            Null, Exception, Open, Quit, Event, EventObjectAddRemove, EventFilename, EventFrame, SimObjectData,
            SimObjectDataByType, WeatherObservation, CloudState, AssignedObjectId, ReservedKey, CustomAction,
            SystemState, ClientData, EventWeatherMode, AirportList, VorList, NdbList, WaypointList
        }

        internal enum ExceptionId : uint
        {
            None, Error, SizeMismatch, UnrecognizedId, Unopened, VersionMismatch, TooManyGroups, NameUnrecognized,
            TooManyEventNames, EventIdDuplicate, TooManyMaps, TooManyObjects, TooManyRequests
        }

        #endregion

        /// <summary>
        /// The versions this stand-in reports in OPEN: application, then SimConnect.
        /// </summary>
        internal static readonly Version ApplicationVersion = new Version(10, 0, 61637, 0);
        internal static readonly Version SimConnectVersion = new Version(10, 0, 61259, 0);
        internal const string ApplicationName = "SimConnect stand-in";

        private readonly int requestedPort;
        private readonly string pipeName;
        private readonly TextWriter output;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<Client> clients = new List<Client>();
        private readonly Dictionary<SendId, Handler> handlers = new Dictionary<SendId, Handler>();
        private readonly object state = new object();
        private volatile bool running;
        private NamedPipeServerStream waitingPipe;
        private int nextClientId;

        /// <summary>
        /// Handles one packet; size is the body size it needs, or -1 when the handler checks it.
        /// </summary>
        private sealed class Handler
        {
            public int Size;
            public Action<Client, Request> Handle;
        }

        public Simulator(int port, string pipeName = null, TextWriter output = null)
        {
            requestedPort = port;
            this.pipeName = pipeName;
            this.output = output ?? TextWriter.Null;
            On(SendId.Open, 256 + 4 + 4 + 16, OnOpen);
            On(SendId.Close, 0, OnClose);
            RegisterHandlers();
        }

        /// <summary>
        /// The port it listens on.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// The number of clients that are connected.
        /// </summary>
        public int ClientCount
        {
            get { lock (state) { return clients.Count; } }
        }

        private void On(SendId id, int size, Action<Client, Request> handle)
        {
            handlers[id] = new Handler { Size = size, Handle = handle };
        }

        /// <summary>
        /// The handlers of the later areas register here (partial class).
        /// </summary>
        partial void RegisterHandlers();

        internal void Print(string text)
        {
            lock (output)
            {
                output.WriteLine(text);
                output.Flush();
            }
        }

        #region listening

        public void Start()
        {
            running = true;
            var v4 = new TcpListener(IPAddress.Loopback, requestedPort);
            v4.Start();
            Port = ((IPEndPoint)v4.LocalEndpoint).Port;
            listeners.Add(v4);
            try
            {
                var v6 = new TcpListener(IPAddress.IPv6Loopback, Port);
                v6.Start();
                listeners.Add(v6);
            }
            catch (SocketException e)
            {
                Print($"no IPv6 listener: {e.Message}");
            }
            foreach (TcpListener listener in listeners)
            {
                new Thread(() => Accept(listener)) { IsBackground = true, Name = "accept " + listener.LocalEndpoint }.Start();
            }
            if (pipeName != null)
            {
                new Thread(AcceptPipe) { IsBackground = true, Name = "accept pipe" }.Start();
            }
            StartTimers();
            Print($"{ApplicationName} listening on 127.0.0.1 and ::1 port {Port}" + (pipeName != null ? $" and pipe {pipeName}" : ""));
        }

        partial void StartTimers();

        partial void StopTimers();

        private void Accept(TcpListener listener)
        {
            while (running)
            {
                try
                {
                    TcpClient tcp = listener.AcceptTcpClient();
                    tcp.NoDelay = true;
                    Serve(tcp.GetStream(), tcp.Client.RemoteEndPoint.ToString());
                }
                catch (Exception) when (!running)
                {
                }
                catch (SocketException e)
                {
                    Print("accept failed: " + e.Message);
                }
            }
        }

        private void AcceptPipe()
        {
            while (running)
            {
                try
                {
                    var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                    waitingPipe = pipe;
                    pipe.WaitForConnection();
                    Serve(pipe, "pipe " + pipeName);
                }
                catch (Exception e)
                {
                    if (running)
                    {
                        Print("pipe failed: " + e.Message);
                        Thread.Sleep(100);
                    }
                }
            }
        }

        private void Serve(Stream stream, string from)
        {
            var client = new Client(this, stream, Interlocked.Increment(ref nextClientId));
            lock (state)
            {
                clients.Add(client);
            }
            Print($"client {client.Id} connected from {from}");
            new Thread(() => Receive(client)) { IsBackground = true, Name = "client " + client.Id }.Start();
        }

        /// <summary>
        /// Sends QUIT to every client and stops listening.
        /// </summary>
        public void Stop()
        {
            if (!running)
            {
                return;
            }
            running = false;
            StopTimers();
            Client[] all;
            lock (state)
            {
                all = clients.ToArray();
            }
            foreach (Client client in all)
            {
                client.Send(RecvId.Quit, new Reply());
                Remove(client, "simulator stopped");
            }
            foreach (TcpListener listener in listeners)
            {
                listener.Stop();
            }
            waitingPipe?.Dispose();
            Print($"{ApplicationName} stopped");
        }

        public void Dispose()
        {
            Stop();
        }

        #endregion

        #region receiving

        private void Receive(Client client)
        {
            try
            {
                while (running && client.Connected)
                {
                    byte[] header = client.Read(16);
                    if (header == null)
                    {
                        break;
                    }
                    uint size = BitConverter.ToUInt32(header, 0);
                    uint id = BitConverter.ToUInt32(header, 8) & 0x0FFFFFFF;
                    uint sendId = BitConverter.ToUInt32(header, 12);
                    if (size < 16 || size > 1 << 20)
                    {
                        Print($"client {client.Id}: bad packet size {size}");
                        break;
                    }
                    byte[] body = client.Read((int)size - 16);
                    if (body == null)
                    {
                        break;
                    }
                    Handle(client, (SendId)id, sendId, body);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Remove(client, "connection ended");
        }

        private void Handle(Client client, SendId id, uint sendId, byte[] body)
        {
            var request = new Request(id, sendId, body);
            if (!handlers.TryGetValue(id, out Handler handler))
            {
                client.Exception(request, ExceptionId.UnrecognizedId, 0);
                return;
            }
            if (handler.Size >= 0 && body.Length != handler.Size)
            {
                client.Exception(request, ExceptionId.SizeMismatch, 0);
                return;
            }
            if (!client.Open && id != SendId.Open)
            {
                client.Exception(request, ExceptionId.Unopened, 0);
                return;
            }
            try
            {
                lock (state)
                {
                    handler.Handle(client, request);
                }
            }
            catch (EndOfStreamException)
            {
                client.Exception(request, ExceptionId.SizeMismatch, 0);
            }
            catch (Exception e)
            {
                Print($"client {client.Id}: {id} failed: {e.Message}");
                client.Exception(request, ExceptionId.Error, 0);
            }
        }

        private void Remove(Client client, string why)
        {
            bool removed;
            lock (state)
            {
                removed = clients.Remove(client);
                if (removed)
                {
                    Forget(client);
                }
            }
            client.Close();
            if (removed)
            {
                Print($"client {client.Id} ({client.Name ?? "not opened"}) left: {why}");
            }
        }

        /// <summary>
        /// Drops what the later areas keep for a client that left (partial class).
        /// </summary>
        partial void Forget(Client client);

        internal Client[] Clients
        {
            get { lock (state) { return clients.ToArray(); } }
        }

        #endregion

        #region open and close

        private void OnOpen(Client client, Request request)
        {
            client.Name = request.ReadString(256);
            request.ReadUInt();
            request.ReadBytes(4);
            var version = new Version((int)request.ReadUInt(), (int)request.ReadUInt(), (int)request.ReadUInt(), (int)request.ReadUInt());
            client.Open = true;
            Print($"client {client.Id} opened as \"{client.Name}\" (SimConnect {version})");
            client.Send(RecvId.Open, new Reply()
                .String(ApplicationName, 256)
                .Version(ApplicationVersion)
                .Version(SimConnectVersion)
                .UInt(0).UInt(0));
            Opened(client);
        }

        /// <summary>
        /// What the later areas do when a client has opened (partial class).
        /// </summary>
        partial void Opened(Client client);

        private void OnClose(Client client, Request request)
        {
            client.Open = false;
            Remove(client, "closed");
        }

        #endregion
    }

    /// <summary>
    /// One connected client.
    /// </summary>
    internal sealed class Client
    {
        private readonly Simulator simulator;
        private readonly Stream stream;
        private readonly object writeLock = new object();

        public Client(Simulator simulator, Stream stream, int id)
        {
            this.simulator = simulator;
            this.stream = stream;
            Id = id;
            Connected = true;
        }

        public int Id { get; }
        public string Name { get; set; }
        public bool Open { get; set; }
        public bool Connected { get; private set; }

        public byte[] Read(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        public void Send(Simulator.RecvId id, Reply reply)
        {
            byte[] body = reply.ToArray();
            var packet = new byte[12 + body.Length];
            BitConverter.GetBytes((uint)packet.Length).CopyTo(packet, 0);
            BitConverter.GetBytes(4u).CopyTo(packet, 4);
            BitConverter.GetBytes((uint)id).CopyTo(packet, 8);
            body.CopyTo(packet, 12);
            lock (writeLock)
            {
                if (!Connected)
                {
                    return;
                }
                try
                {
                    stream.Write(packet, 0, packet.Length);
                    stream.Flush();
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    Connected = false;
                }
            }
        }

        /// <summary>
        /// EXCEPTION for a packet the stand-in cannot accept: the exception, the packet's send id
        /// and the index of the faulty parameter.
        /// </summary>
        public void Exception(Request request, Simulator.ExceptionId exception, uint index)
        {
            simulator.Print($"client {Id}: {request.Id} (send id {request.SendId}) rejected: {exception}");
            Send(Simulator.RecvId.Exception, new Reply().UInt((uint)exception).UInt(request.SendId).UInt(index));
        }

        public void Close()
        {
            lock (writeLock)
            {
                Connected = false;
                // A network stream first lets what was written go out.
                if (stream is System.Net.Sockets.NetworkStream network)
                {
                    network.Close(100);
                }
                stream.Dispose();
            }
        }
    }

    /// <summary>
    /// A received packet's id, send id and body, read field by field.
    /// </summary>
    internal sealed class Request
    {
        private readonly BinaryReader reader;

        public Request(Simulator.SendId id, uint sendId, byte[] body)
        {
            Id = id;
            SendId = sendId;
            Length = body.Length;
            reader = new BinaryReader(new MemoryStream(body));
        }

        public Simulator.SendId Id { get; }
        public uint SendId { get; }
        public int Length { get; }
        public int Remaining => Length - (int)reader.BaseStream.Position;

        public uint ReadUInt() => reader.ReadUInt32();
        public int ReadInt() => reader.ReadInt32();
        public float ReadFloat() => reader.ReadSingle();
        public double ReadDouble() => reader.ReadDouble();
        public Guid ReadGuid() => new Guid(ReadBytes(16));

        public byte[] ReadBytes(int count)
        {
            byte[] bytes = reader.ReadBytes(count);
            if (bytes.Length < count)
            {
                throw new EndOfStreamException();
            }
            return bytes;
        }

        public string ReadString(int length)
        {
            byte[] bytes = ReadBytes(length);
            int end = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, end < 0 ? bytes.Length : end);
        }

        public string ReadStringZ()
        {
            var bytes = new List<byte>();
            byte b;
            while ((b = reader.ReadByte()) != 0)
            {
                bytes.Add(b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }

    /// <summary>
    /// The body of a packet to a client, written field by field.
    /// </summary>
    internal sealed class Reply
    {
        private readonly MemoryStream body = new MemoryStream();
        private readonly BinaryWriter writer;

        public Reply()
        {
            writer = new BinaryWriter(body);
        }

        public Reply UInt(uint value) { writer.Write(value); return this; }
        public Reply Int(int value) { writer.Write(value); return this; }
        public Reply Float(float value) { writer.Write(value); return this; }
        public Reply Double(double value) { writer.Write(value); return this; }
        public Reply Bytes(byte[] value) { writer.Write(value); return this; }
        public Reply Guid(Guid value) { writer.Write(value.ToByteArray()); return this; }

        public Reply String(string value, int length)
        {
            byte[] text = Encoding.UTF8.GetBytes(value ?? "");
            var field = new byte[length];
            Array.Copy(text, field, Math.Min(text.Length, length - 1));
            writer.Write(field);
            return this;
        }

        public Reply StringZ(string value)
        {
            writer.Write(Encoding.UTF8.GetBytes(value ?? ""));
            writer.Write((byte)0);
            return this;
        }

        public Reply Version(Version version)
        {
            return UInt((uint)version.Major).UInt((uint)version.Minor).UInt((uint)version.Build).UInt((uint)version.Revision);
        }

        public byte[] ToArray() => body.ToArray();
    }
}
