using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnect.Serializers;
using IXROREN.neXt.SimConnectInterface.Custom;
// A data object a request fills: a dynamic data object or an instance of a [DataStruct] type.
using DataStructDynamic = System.Object;
using SIMCONNECT_CLIENT_STATE = IXROREN.neXt.SimConnectInterface.MGLJCBOFKFNEEEJDKOFIEBPDGNMOFDNGMGFH;

namespace IXROREN.neXt.SimConnectInterface
{
    /// <summary>
    /// The connection itself: its transport, the packet writer every native method sends through,
    /// and the receive loop that raises the OnRecv... events.
    /// </summary>
    internal sealed partial class SimConnect
    {
        #region connection state

        /// <summary>
        /// Set while the connection is open; the native calls send nothing while it is reset.
        /// </summary>
        private readonly ManualResetEvent FSimConnectFramework_IsRunning = new ManualResetEvent(false);
        private Stream simConnectHandle;
        private TcpClient tcpClient;
        private bool opened;
        private bool serialize;
        private readonly object sendLock = new object();

        /// <summary>
        /// Send ids count up across all connections, so PacketLogger names each packet by its id.
        /// </summary>
        private static int sendCounter;

        /// <summary>
        /// Raised when a definition could not be added.
        /// </summary>
        public event EventHandler<UnhandledExceptionEventArgs> APIErrorAvailable;

        #endregion

        #region definitions and requests

        private readonly object definitionLock = new object();
        private readonly object lockObjectFSX = new object();
        private readonly Dictionary<uint, DataItemDataBase> fDefinitionIndex = new Dictionary<uint, DataItemDataBase>();
        private readonly Dictionary<string, DataStructData> fsx_dataTypesByNameIndex = new Dictionary<string, DataStructData>();
        private readonly Dictionary<string, DataStructData> home_dataTypesByNameIndex = new Dictionary<string, DataStructData>();
        private readonly Dictionary<uint, List<string>> FSxRequestIndex = new Dictionary<uint, List<string>>();
        private readonly Dictionary<uint, List<string>> HomeRequestIndex = new Dictionary<uint, List<string>>();
        private readonly Dictionary<uint, string> fRequestIndex = new Dictionary<uint, string>();
        private readonly Dictionary<string, DataStructDynamic> dataObjects = new Dictionary<string, DataStructDynamic>();

        /// <summary>
        /// The define id of the dynamic data object whose request is being sent.
        /// </summary>
        private uint HomeRequestNative;

        /// <summary>
        /// The name of the structure a request or define id stands for, or the id itself.
        /// </summary>
        private string GetDataStructName(uint id)
        {
            lock (fRequestIndex)
            {
                if (fRequestIndex.TryGetValue(id, out string name))
                {
                    return name;
                }
            }
            foreach (var index in new[] { HomeRequestIndex, FSxRequestIndex })
            {
                lock (index)
                {
                    if (index.TryGetValue(id, out List<string> names) && names.Count > 0)
                    {
                        return names[0];
                    }
                }
            }
            return id.ToString();
        }

        #endregion

        #region opening and closing

        private static bool IsFswRunning()
        {
            return SimulatorProcess.IsRunning("FlightSimWorld");
        }

        private void SetRuntimeIpType(IPMode ipMode)
        {
            ConnectionSettings.setRuntimeIPMode(ipMode);
        }

        private string GetLocalPipeName()
        {
            return ConnectionSettings.getLocalPipeName();
        }

        private void IPv4Open(string strAppName, string strHostName, int iPort)
        {
            Open(strAppName, ResolveEndPoint(strHostName, iPort, AddressFamily.InterNetwork), false, neXtConstants.ConnectTimeout, false);
        }

        private void IPv6Open(string strAppName, string strHostName, int iPort)
        {
            Open(strAppName, ResolveEndPoint(strHostName, iPort, AddressFamily.InterNetworkV6), false, neXtConstants.ConnectTimeout, false);
        }

        private IPEndPoint ResolveEndPoint(string strHostName, int iPort, AddressFamily family)
        {
            try
            {
                IPAddress address;
                if (!IPAddress.TryParse(strHostName, out address))
                {
                    address = Array.Find(Dns.GetHostAddresses(strHostName), a => a.AddressFamily == family);
                }
                if (address == null || address.AddressFamily != family)
                {
                    throw new SocketException((int)SocketError.AddressFamilyNotSupported);
                }
                return new IPEndPoint(address, iPort);
            }
            catch (Exception e)
            {
                throw OpenFailed(e);
            }
        }

        /// <summary>
        /// Connects over TCP within timeout milliseconds, sends Open and starts the receive loop;
        /// runs AfterOpen when bAfterOpen is set. bConfigured tells the endpoint came from the
        /// settings.
        /// </summary>
        private void Open(string strAppName, IPEndPoint ipEndPoint, bool bConfigured, int timeout, bool bAfterOpen)
        {
            var client = new TcpClient(ipEndPoint.AddressFamily);
            try
            {
                if (!client.ConnectAsync(ipEndPoint.Address, ipEndPoint.Port).Wait(timeout))
                {
                    throw new TimeoutException($"no answer from {ipEndPoint} within {timeout} ms");
                }
            }
            catch (Exception e)
            {
                client.Close();
                throw OpenFailed(e is AggregateException ? e.InnerException : e);
            }
            isNetworkConnection = !IPAddress.IsLoopback(ipEndPoint.Address);
            Start(strAppName, client.GetStream(), client);
            if (bAfterOpen)
            {
                this.AfterOpen(strAppName, ipEndPoint.Address.ToString());
            }
        }

        private void SimConnectOpenPipe(string strAppName, string strHostName, string strPipeName)
        {
            var pipe = new NamedPipeClientStream(string.IsNullOrEmpty(strHostName) ? "." : strHostName, strPipeName, PipeDirection.InOut);
            try
            {
                pipe.Connect(neXtConstants.ConnectTimeout);
            }
            catch (Exception e)
            {
                pipe.Dispose();
                throw OpenFailed(e);
            }
            isNetworkConnection = false;
            Start(strAppName, pipe, null);
        }

        /// <summary>
        /// Raises OnOpenFailed and gives the exception Open throws.
        /// </summary>
        private SimConnectException OpenFailed(Exception e)
        {
            ProcessError("open failed: {0}", e.Message);
            onOpenFailed?.Invoke(this, e);
            return new SimConnectException("Could not open the connection: " + e.Message, e);
        }

        /// <summary>
        /// Takes over the connected transport: client is the TCP client of stream, null for a pipe.
        /// </summary>
        private void Start(string strAppName, Stream stream, TcpClient client)
        {
            // Opening an open connection first closes the one it had, before the new transport
            // takes its place.
            if (opened)
            {
                Close();
            }
            tcpClient = client;
            // A new connection knows none of the old one's event mappings: the next use sends them.
            foreach (ClientEventRegistration registration in clientEvents.Values)
            {
                registration.IsRegistered = false;
            }
            if (this.Mode == SimConnectMode.NONE)
            {
                this.Mode = DetectLocalSimulation();
            }
            this.ProtocolMode = this.Mode;
            applicationName = strAppName;
            simConnectHandle = stream;
            isClosing = false;
            opened = true;
            FSimConnectFramework_IsRunning.Set();
            receiver = new BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI(stream, DispatchReceive, ReceiveFailed);
            receiver.Start();
            Version version = SimConnectManager.GetSimConnectVersion(this.ProtocolMode) ?? new Version(0, 0, 0, 0);
            Send(stream, new SendPacket(SIMCONNECT_SEND_ID.Open)
                .WriteString(strAppName, 256)
                .WriteUInt(0)
                .WriteBytes(new byte[] { 0, (byte)'X', (byte)'S', (byte)'E' })
                .WriteUInt((uint)Math.Max(0, version.Major))
                .WriteUInt((uint)Math.Max(0, version.Minor))
                .WriteUInt((uint)Math.Max(0, version.Build))
                .WriteUInt((uint)Math.Max(0, version.Revision)));
            UpdateStates(SIMCONNECT_CLIENT_STATE.Opened);
        }

        private void AfterOpen(string strAppName, string strHostName)
        {
            initialized = true;
            log.WriteInfo($"{strAppName} connected to {(string.IsNullOrEmpty(strHostName) ? "the local simulator" : strHostName)} as instance {InstanceID} ({ProtocolMode})");
        }

        private void UpdateStates(SIMCONNECT_CLIENT_STATE state)
        {
            SetCurrentState(state);
            stateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The stream broke or the simulator went away: OnNetworkError, then the connection closes.
        /// </summary>
        private void ReceiveFailed(Exception e)
        {
            if (isClosing)
            {
                return;
            }
            ProcessError("connection lost: {0}", e.Message);
            onNetworkError?.Invoke(this, e);
            Close(false);
        }

        #endregion

        #region client and system events

        /// <summary>
        /// Maps a client event name (or subscribes to a system event) once per connection, under an
        /// event id kept in clientEvents, and returns that id; 0 when it could not be sent.
        /// </summary>
        private uint RegisterEvent(string name, bool simulationEvent)
        {
            ClientEventRegistration registration = clientEvents.GetOrAdd(name, n => new ClientEventRegistration(n, SimConnectManager.GetRequestID()) { IsSimulationEvent = simulationEvent });
            lock (registration)
            {
                if (!registration.IsRegistered)
                {
                    int result = simulationEvent
                        ? SubscribeToSystemEvent(registration.EventID, name)
                        : MapClientEventToSimEvent(simConnectHandle, registration.EventID, name);
                    registration.IsRegistered = result == (int)HResult.OK;
                }
                return registration.IsRegistered ? registration.EventID : 0;
            }
        }

        /// <summary>
        /// The simulator's name of a system event: the enum name without its leading underscore.
        /// </summary>
        private static string SystemEventName(SIMCONNECT_SIMULATION_EVENT eventID)
        {
            return eventID.ToString().TrimStart('_');
        }

        #endregion

        #region packet writer

        /// <summary>
        /// Sends one packet with the next send id and records it in PacketLogger. Returns 0 when
        /// sent, HResult.Fail when the connection is not open, the packet is larger than
        /// SimConnectManager.GetMaxPacketSize() or the stream broke.
        /// </summary>
        private int Send(Stream handle, SendPacket packet)
        {
            if (handle == null || !FSimConnectFramework_IsRunning.WaitOne(0))
            {
                return (int)HResult.Fail;
            }
            if (packet.Size > SimConnectManager.GetMaxPacketSize())
            {
                ProcessError("{0} of {1} bytes is larger than the maximum packet size {2}", packet.Name, packet.Size, SimConnectManager.GetMaxPacketSize());
                return (int)HResult.Fail;
            }
            try
            {
                lock (sendLock)
                {
                    lastSentPacketId = Interlocked.Increment(ref sendCounter);
                    byte[] bytes = packet.Seal((uint)lastSentPacketId);
                    // Recorded before it goes out, so an EXCEPTION reply always finds its name.
                    PacketLogger.RegisterPacket(packet);
                    handle.Write(bytes, 0, bytes.Length);
                    handle.Flush();
                    packetCounter++;
                }
                return (int)HResult.OK;
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                ReceiveFailed(e);
                return (int)HResult.Fail;
            }
        }

        #endregion

        #region receive loop

        private void Dispatch(MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ message)
        {
            SIMCONNECT_RECV data = handler.Parse(message);
            switch (message.Id)
            {
                case SIMCONNECT_RECV_ID.EXCEPTION:
                    var exception = (SIMCONNECT_RECV_EXCEPTION)data;
                    ProcessError("the simulator rejected packet {0} ({1}): exception {2}, parameter {3}", exception.dwSendID, PacketLogger.GetPacketName(exception.dwSendID), exception.dwException, exception.dwIndex);
                    PacketLogger.DumpPacket(exception.dwSendID);
                    onRecvException?.Invoke(this, exception);
                    break;
                case SIMCONNECT_RECV_ID.OPEN:
                    onRecvOpen?.Invoke(this, (SIMCONNECT_RECV_OPEN)data);
                    break;
                case SIMCONNECT_RECV_ID.QUIT:
                    onRecvQuit?.Invoke(this, (SIMCONNECT_RECV_QUIT)data);
                    Close(false);
                    break;
                case SIMCONNECT_RECV_ID.SIMOBJECT_DATA:
                case SIMCONNECT_RECV_ID.SIMOBJECT_DATA_BYTYPE:
                case SIMCONNECT_RECV_ID.CLIENT_DATA:
                    HandleRecvData(message, (SIMCONNECT_RECV_DATA_BASE)data);
                    break;
                case SIMCONNECT_RECV_ID.WEATHER_OBSERVATION:
                    onRecvWeatherObservation?.Invoke(this, (SIMCONNECT_RECV_WEATHER_OBSERVATION)data);
                    break;
                case SIMCONNECT_RECV_ID.CLOUD_STATE:
                    onRecvCloudState?.Invoke(this, (SIMCONNECT_RECV_CLOUD_STATE)data);
                    break;
                case SIMCONNECT_RECV_ID.ASSIGNED_OBJECT_ID:
                    onRecvAssignedObjectId?.Invoke(this, (SIMCONNECT_RECV_ASSIGNED_OBJECT_ID)data);
                    break;
                case SIMCONNECT_RECV_ID.RESERVED_KEY:
                    onRecvReservedKey?.Invoke(this, (SIMCONNECT_RECV_RESERVED_KEY)data);
                    break;
                case SIMCONNECT_RECV_ID.SYSTEM_STATE:
                    onRecvSystemState?.Invoke(this, (SIMCONNECT_RECV_SYSTEM_STATE)data);
                    break;
                case SIMCONNECT_RECV_ID.AIRPORT_LIST:
                    onRecvAirportList?.Invoke(this, (SIMCONNECT_RECV_AIRPORT_LIST)data);
                    break;
                case SIMCONNECT_RECV_ID.VOR_LIST:
                    onRecvVorList?.Invoke(this, (SIMCONNECT_RECV_VOR_LIST)data);
                    break;
                case SIMCONNECT_RECV_ID.NDB_LIST:
                    onRecvNdbList?.Invoke(this, (SIMCONNECT_RECV_NDB_LIST)data);
                    break;
                case SIMCONNECT_RECV_ID.WAYPOINT_LIST:
                    onRecvWaypointList?.Invoke(this, (SIMCONNECT_RECV_WAYPOINT_LIST)data);
                    break;
                default:
                    if (data is SIMCONNECT_RECV_EVENT recvEvent)
                    {
                        HandleRecvEvent(message, recvEvent);
                    }
                    break;
            }
        }

        #endregion
    }
}
