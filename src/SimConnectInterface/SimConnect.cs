/*
 * Holds the client side of a simulator connection. It opens over a TCP endpoint, a local named
 * pipe, or IPv6 and IPv4 with fallback. It then wraps text, client event, notification group, data
 * definition, data request and data set calls, passing the connection handle on. Most public calls
 * first poll the running event FSimConnectFramework_IsRunning without waiting and send nothing
 * when it is not set; Close resets that event. Data definitions are indexed by Type.Name, and data
 * objects are stored by name in dataObjects. RegisterDataObject must run before an
 * ISimConnectDynamic request, because it sets the shared HomeRequestNative that the request then
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections;
using System.Net;
using System.Diagnostics;
using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect.Serializers;
using IXROREN.neXt.SimConnectInterface.Custom;
using IXROREN.neXt.SimConnectInterface.Helpers;
// A data object a request fills: a dynamic data object or an instance of a [DataStruct] type.
using DataStructDynamic = System.Object;
using SIMCONNECT_CLIENT_STATE = IXROREN.neXt.SimConnectInterface.MGLJCBOFKFNEEEJDKOFIEBPDGNMOFDNGMGFH;

namespace IXROREN.neXt.SimConnectInterface
{
    internal sealed partial class SimConnect : ISimConnect, ISimConnectEvents, ISimConnectBase, ISimConnectNative, ISimConnectManaged, ISimConnectInternal
    {
        /// <summary>
        /// With no sync object and no serialization, syncRoot becomes a fresh object created by the
        /// constructor, and the events are not raised under it.
        /// </summary>
        public SimConnect() : this(null, false)
        {
        }

        /// <summary>
        /// A sync object given means the events are raised while holding it.
        /// </summary>
        public SimConnect(object syncObject) : this(syncObject, syncObject != null)
        {
        }

        /// <summary>
        /// Passing true serializes the events on a lock object made by the constructor, since no
        /// sync object is given.
        /// </summary>
        public SimConnect(bool bSerialize) : this(null, bSerialize)
        {
        }

        /// <summary>
        /// With bSerialize set, the events are raised while holding syncObject (or a lock of the
        /// connection's own when none is given).
        /// </summary>
        public SimConnect(object syncObject, bool bSerialize)
        {
            // Interlocked.Increment gives each instance a distinct id, even when instances are
            // built on several threads at once. The id names the logger and the lock below, for
            // example SimConnect1 and SimConnect2, so their output and lock names can be told
            // apart.
            instanceId = System.Threading.Interlocked.Increment(ref instanceCounter);
            // A caller's sync object is used as is, so the caller and this connection share that
            // one lock.
            syncRoot = syncObject ?? new object();
            serialize = bSerialize;
            log = LogManager.GetLogger(nameof(SimConnect) + instanceId);
            smartLock = new SmartLock(nameof(SimConnect) + instanceId);
            // The request maps are keyed by request id, and the client event and dynamic data maps
            // by name. The concurrent dictionaries allow use from several threads without an outer
            // lock.
            requestMap = new System.Collections.Concurrent.ConcurrentDictionary<uint, KHNPKLEGPPMGIMPDPDEMNLGKFMBFJELCFHPJ>();
            dataRequestMap = new System.Collections.Concurrent.ConcurrentDictionary<uint, KHNPKLEGPPMGIMPDPDEMNLGKFMBFJELCFHPJ>();
            clientEvents = new System.Collections.Concurrent.ConcurrentDictionary<string, ClientEventRegistration>();
            dynamicData = new System.Collections.Concurrent.ConcurrentDictionary<string, DynamicSimConnectDataBase>();
            handler = new NAIFGDIIPKKCGNLEEHGJFNCODMBDJLNIGIOB();
            dsm = new DataStructureManager(this);
            // The state moves to Created only after every field above has been set.
            UpdateStates(SIMCONNECT_CLIENT_STATE.Created);
        }

        /// <summary>
        /// Returns the fixed value 3000; the state argument is not read.
        /// </summary>
        private static int DataSourceWaitTimeout(object state)
        {
            return 3 * 1000;
        }

        /// <summary>
        /// Returns the fixed value 10000, whatever the state argument holds.
        /// </summary>
        private static int ManualWaitTimeout(object state)
        {
            return 10 * 1000;
        }

        /// <summary>
        /// Returns the fixed value 1000; the state argument is not read.
        /// </summary>
        private static int AutoStopReenableDelay(object state)
        {
            return 1000;
        }

        /// <summary>
        /// 12 * 60 * 60 * 1000 evaluates to 43,200,000. That fits in an int, whose maximum is
        /// 2,147,483,647, so the constant product does not overflow.
        /// </summary>
        private static int RunForeverTime(object state)
        {
            return 12 * 60 * 60 * 1000;
        }

        /// <summary>
        /// 1024 - 48 evaluates to 976.
        /// </summary>
        private static int MaxPacketBodySize(object state)
        {
            return 1024-48;
        }

        /// <summary>
        /// used to check if a local FSX simulator is running
        /// </summary>
        public static bool IsLocalRunningFSX()
        {
            return SimulatorProcess.IsFsxRunning();
        }

        /// <summary>
        /// checks if a local FSW version is running
        /// </summary>
        public static bool IsLocalRunningFSW()
        {
            return IsFswRunning();
        }

        /// <summary>
        /// used to identify the current running simulator
        /// </summary>
        public static SimConnectMode DetectLocalSimulation()
        {
            // The checks run in order. A running FSW gives FSX. Otherwise, with
            // neXtConstants.v1api set, the result is FSX_COMPAT whatever IsFsxRunning reports.
            // Otherwise the result is FSX.
            if ( IsFswRunning())
            {
                return SimConnectMode.FSX;
            }
            if (neXtConstants.v1api)
            {
                if (SimulatorProcess.IsFsxRunning())
                {
                    return SimConnectMode.FSX_COMPAT;
                }
                return SimConnectMode.FSX_COMPAT;
            }
            else
            {
                return SimConnectMode.FSX;
            }
        }

        /// <summary>
        /// opens the client on the given host and port
        /// </summary>
        public void Open(string strAppName, string strHostName, Int32 iPort)
        {
            // With TCP set in ConnectionSettings, the host is resolved by DNS and opened as an IP
            // endpoint. Otherwise the IP mode from the settings picks the IPv6 or IPv4 path. Only
            // the non-TCP path calls AfterOpen here.
            if (ConnectionSettings.getUseTCP())
            {
                // Dns.GetHostEntry throws when the name cannot be resolved. With more than one
                // address the second is taken, and with exactly one the first. An empty list makes
                // addressList[0] throw IndexOutOfRangeException.
                IPAddress[] addressList = Dns.GetHostEntry(strHostName).AddressList;
                IPAddress hostaddress;
                if (addressList.Length > 1)
                {
                    hostaddress = addressList[1];
                }
                else
                {
                    hostaddress = addressList[0];
                }

                // The port is parsed from neXtConstants.SimConnectPort. Int32.Parse throws
                // FormatException when that text is not an integer and OverflowException when it
                // does not fit in an int.
                IPEndPoint ipEndPoint = new IPEndPoint(hostaddress, Int32.Parse(neXtConstants.SimConnectPort));
                // Passes a fixed 5000, where the settings-based overload below passes
                // neXtConstants.ConnectTimeout.
                Open(strAppName, ipEndPoint, false, 5000, true);
            }
            else
            {
                IPMode ipMode = ConnectionSettings.getCurrentIPMode();

                DetectLocalSimulation();
   
                // Any mode other than IPV6, AUTO included, takes the IPv4 path here; this overload
                // makes no fallback attempt.
                if (ipMode == IPMode.IPV6)
                {
                    IPv6Open(strAppName, strHostName, iPort);
                }
                else
                {
                    IPv4Open(strAppName, strHostName, iPort);
                }
                this.AfterOpen(strAppName, strHostName);
            }
        }

        /// <summary>
        /// opens the client with the configured connection settings
        /// </summary>
        public void Open(string strAppName)
        {  
            // Three routes are tried in turn: a TCP endpoint when the settings ask for TCP, a
            // local named pipe when GetLocalPipeName finds one, and otherwise the IPv6 and IPv4
            // sequence below. The first two return at once, and their exceptions go straight to
            // the caller.
            if (ConnectionSettings.getUseTCP())
            {
                // The settings' IP address is resolved by DNS. As in the host overload, the second
                // of several addresses is chosen, and an empty list throws.
                IPAddress[] addressList = Dns.GetHostEntry(ConnectionSettings.getIPAddress()).AddressList;
                IPAddress hostaddress;
                if (addressList.Length > 1)
                    hostaddress = addressList[1];
                else
                    hostaddress = addressList[0];

                // The port comes from the settings and the timeout from
                // neXtConstants.ConnectTimeout.
                IPEndPoint ipEndPoint = new IPEndPoint(hostaddress, ConnectionSettings.getIPPort());
                Open(strAppName, ipEndPoint, true, neXtConstants.ConnectTimeout, true);
                return;
            }

            // A null pipe name falls through to the IP connection below. A found pipe is opened
            // with an empty host name.
            string strLocalPipeName = GetLocalPipeName();
            if (strLocalPipeName != null)
            {
                Open(strAppName, "", strLocalPipeName);
                return;
            }

            // Order of attempts: IPV6 tries only IPv6; AUTO tries IPv6, then IPv4 only when IPv6
            // failed; IPV4 and any other value go straight to IPv4.
            IPMode ipMode = ConnectionSettings.getCurrentIPMode();

            // Records which protocol has already failed, so the second try block knows what is
            // left. It stays NEITHER when no IPv6 attempt was made.
            TRIED_MODES _triedMode = TRIED_MODES.NEITHER;

            switch (ipMode)
            {
                case IPMode.IPV6:
                case IPMode.AUTO:
                    {
                        try
                        {
                            // true selects the IPv6 path. A successful open returns without
                            // touching _triedMode.
                            Open(strAppName, ConnectionSettings.getIPv6Address(),
                                ConnectionSettings.getIPPort(), true);
                            return;
                        }
                        catch (Exception ex)
                        {
                            // Could not open using IPv6, try again using IPv4
                            Debug.Print(ex.Message);
                            Debug.Print("Could not connect using IPv6, trying IPv4");
                            // In pure IPv6 mode the failure goes to the caller, without an
                            // IPv4 attempt.
                            if (ipMode == IPMode.IPV6)
                                throw; //dont try with ipv4 if user want ipv6 
                            Debug.Print("Retrying with IPv4...");
                        }

                        // Reached in AUTO mode after a failed IPv6 open only; the IPv4 block below
                        // then runs the IPv6 case.
                        _triedMode = TRIED_MODES.IPv6;
                    }
                    break;

                case IPMode.IPV4:
                default:
                    break;
            }

            // Example trace: in AUTO mode with IPv6 failing, _triedMode is IPv6, so the runtime IP
            // type becomes IPV4 and the IPv4 address is tried. In IPV4 mode _triedMode is NEITHER,
            // and IPv4 is tried directly without changing the runtime type.
            try
            {
                switch (_triedMode)
                {
                    case TRIED_MODES.NEITHER:
                        // IPv4 or AUTO tries directly
                        Open(strAppName, ConnectionSettings.getIPAddress(),
                            ConnectionSettings.getIPPort(), false);
                        break;

                    case TRIED_MODES.IPv6:
                        // IPv6 or AUTO as last try on IPv4
                        SetRuntimeIpType(IPMode.IPV4);
                        Open(strAppName, ConnectionSettings.getIPAddress(),
                               ConnectionSettings.getIPPort(), false);
                        break;
                }
            }
            catch
            {
                // In IPV4 mode there is nothing left to try, so the IPv4 error is rethrown
                // unchanged.
                if (ipMode == IPMode.IPV4)
                {
                    // No valid IP4 configuration
                    throw;
                }

                try
                {
                    // Reached in AUTO mode after both protocols failed, with _triedMode IPv6. The
                    // rethrow there reports the IPv4 error, which is the one caught last.
                    switch (_triedMode)
                    {
                        case TRIED_MODES.IPv6:
                            // No other choice
                            throw;

                        case TRIED_MODES.IPv4:
                            // IPv4 tried first, most probably running
                            // under operating system with no IPv6 support
                            Debug.Print("Retrying with to IPv6...");
                            SetRuntimeIpType(IPMode.IPV6);
                            Open(strAppName, ConnectionSettings.getIPv6Address(),
                                ConnectionSettings.getIPPort(), true);
                            break;
                    }
                }
                catch
                {
                    // No more retries
                    throw;
                }
            }
        }

        /// <summary>
        /// opens a client over IPv4 or IPv6
        /// </summary>
        public void Open(string strAppName, string strHostName, Int32 iPort, bool bIsIPV6)
        {
            // The bool alone picks the protocol, and the IP mode in ConnectionSettings is not
            // consulted. AfterOpen runs only when the open call returns without throwing.
            DetectLocalSimulation();
            if (bIsIPV6)
                IPv6Open(strAppName, strHostName, iPort);
            else
                IPv4Open(strAppName, strHostName, iPort);
            this.AfterOpen(strAppName, strHostName);
        }

        /// <summary>
        /// opens a client over a named pipe
        /// </summary>
        public void Open(string strAppName, string strHostName, string strPipeName)
        {
            // An exception from SimConnectOpenPipe skips AfterOpen and goes to the caller.
            DetectLocalSimulation();
            SimConnectOpenPipe(strAppName, strHostName, strPipeName);
            this.AfterOpen(strAppName, strHostName);
        }

        private void PrepareConnection(string appName)
        {
        }

        private void ApplyConnection(ConnectionContext context, string name)
        {
        }

        private void ReleaseConnection(ConnectionContext context, string name)
        {
        }

        private void ResetConnection(ConnectionContext context)
        {
        }

        /// <summary>
        /// Stops the receive loop, so no more OnRecv... events are raised; the connection stays
        /// open for sending until Close, and a later Open starts the events again.
        /// </summary>
        public void StopEvents()
        {
            receiver?.Stop();
        }

        public void Close(Boolean sendCloseMessage = true)
        {
            // The running event is reset, so the native calls send nothing more, only when the
            // connection was marked opened. The client state is moved to Closed in every case,
            // including a second Close.
            if (this.opened == true)
            {
                // The receive loop stops first, so the simulator ending the stream on Close raises
                // no network error.
                isClosing = true;
                receiver?.Stop();
                if (sendCloseMessage)
                {
                    // Sent while the handle is still open, before it is closed below. With
                    // sendCloseMessage false the simulator gets no close packet, and only the
                    // local ends are closed.
                    Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.Close));
                }
                FSimConnectFramework_IsRunning.Reset();
                // Cleared here, so this block runs at most once for each open.
                this.opened = false;
                // The null-conditional calls skip whichever of the two members is null.
                simConnectHandle?.Close();
                tcpClient?.Close();
            }

            this.UpdateStates(SIMCONNECT_CLIENT_STATE.Closed);
        }

        /// <summary>
        /// Lookup is by Type.Name only, so two types with the same short name in different
        /// namespaces map to one entry. An unindexed type is registered by the
        /// DataStructureManager; a type that is no [DataStruct], or one registered while the
        /// connection is closed, returns 0.
        /// </summary>
        public UInt32 RegisterDataDefinition(Type type)
        {
            // dsm.Register runs inside lockObjectFSX, so registrations of different types are
            // serialized too. The Monitor lock is reentrant, so code called on this thread can
            // take lockObjectFSX again, as IndexDataStruct does.
            lock (lockObjectFSX)
            {
                if (fsx_dataTypesByNameIndex.ContainsKey(type.Name))
                {
                    // An indexed type returns its stored defineID without sending anything.
                    return fsx_dataTypesByNameIndex[type.Name].defineID;
                }
                else
                {
                    return dsm.Register(type);
                }
            }

        }

        public UInt32 RegisterDataDefinition(DynamicSimConnectDataBase dataObject)
        {
            // Goes by dataObject.Type, so every dynamic object of one type shares the definition
            // found under its Type.Name.
            return RegisterDataDefinition(dataObject.Type);
        }

        public UInt32 RegisterDataDefinition(String typename, Type type)
        {
            // Delegates to the Type overload, so the Type.Name lookup there decides the result.
            return RegisterDataDefinition(type);
        }

        public void UnregisterDataDefinition(Type type)
        {
            DataStructData dataStruct;
            // Lookup and removal share one lock. The dsm.Unregister call and the packets after it
            // run outside that lock.
            lock (lockObjectFSX)
            {
                // A type missing from the index returns quietly, so unregistering the same type a
                // second time sends nothing.
                if (!fsx_dataTypesByNameIndex.TryGetValue(type.Name, out dataStruct))
                {
                    return;
                }
                fsx_dataTypesByNameIndex.Remove(type.Name);
            }
            dsm.Unregister(dataStruct);
            if (dataStruct.eClientDataID != 0)
            {
                // A client data definition is cleared by its own packet.
                Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.ClearClientDataDefinition).WriteUInt(dataStruct.defineID));
                return;
            }
            // A structure with eClientDataID 0 is cleared through ClearDataDefinition with its
            // defineID.
            ClearDataDefinition(dataStruct.defineID);
        }

        public void UnregisterDataDefinition(String type)
        {
            throw new SimConnectException("Unregistering types not implemented");
        }

        public Int32 AddDynamicToDataDefinition(UInt32 eDefineID, DataItemDataBase did)
        {
            // Swaps the argument order for the internal method. The results are -1 on a native
            // error, 0 when the item was added, and 1 when the define id already has an item, in
            // which case nothing is sent.
            return AddToDataDefinition(did, eDefineID);
        }

        /// <summary>
        /// Adds a structure to the name index of its origin and appends its name to the list kept
        /// for requestId. The name index keeps the last structure per name, while the list keeps
        /// duplicates. For example, indexing Pos twice for request 5 leaves one Pos entry and the
        /// list [Pos, Pos].
        /// </summary>
        internal void IndexDataStruct(DataStructData dataStruct, UInt32 requestId)
        {
            if (dataStruct.Origin != DataOrigin.HOME)
            {
                // The name index is kept under lockObjectFSX, as RegisterDataDefinition reads it.
                lock (lockObjectFSX)
                lock (FSxRequestIndex)
                {
                    List<string> list;

                    // The list is fetched or created. When fetched, the same List instance is
                    // stored back, so the ContainsKey branches below only choose between an
                    // assignment and an Add.
                    if (FSxRequestIndex.ContainsKey(requestId))
                    {
                        list = FSxRequestIndex[requestId];
                    }
                    else
                    {
                        list = new List<string>();
                    }

                    list.Add(dataStruct.Name);
                    fsx_dataTypesByNameIndex[dataStruct.Name] = dataStruct;

                    if (FSxRequestIndex.ContainsKey(requestId))
                    {
                        FSxRequestIndex[requestId] = list;
                    }
                    else
                    {
                        FSxRequestIndex.Add(requestId, list);
                    }
                }
            }
            else
            {
                // HOME structures go only to the home index and HomeRequestIndex, under that
                // dictionary's lock alone. RegisterDataDefinition does not see them, since it
                // reads only fsx_dataTypesByNameIndex.
                lock (HomeRequestIndex)
                {
                    List<string> list;

                    if (HomeRequestIndex.ContainsKey(requestId))
                    {
                        list = HomeRequestIndex[requestId];
                    }
                    else
                    {
                        list = new List<string>();
                    }

                    list.Add(dataStruct.Name);
                    home_dataTypesByNameIndex[dataStruct.Name] = dataStruct;
                    
                    if (HomeRequestIndex.ContainsKey(requestId))
                    {
                        HomeRequestIndex[requestId] = list;
                    }
                    else
                    {
                        HomeRequestIndex.Add(requestId, list);
                    }

                    Debug.Print("SimConnect.RegisterDataDefinition(): Type "+dataStruct.Type.Name+"- RequestID:"+requestId.ToString());
                }
            }
        }

        /// <summary>
        /// Adds one item per define id. The first call for an id sends did.Name as a STRING256
        /// field with empty units. Later calls for that id return 1 without sending anything.
        /// </summary>
        internal Int32 AddToDataDefinition(DataItemDataBase did, UInt32 eDefineID)
        {
            if (fDefinitionIndex.ContainsKey(eDefineID) == false)
            {
                UInt32 functionReturn;

                functionReturn = this.AddToDataDefinition(
                    simConnectHandle,
                    eDefineID,
                    did.Name,
                    "",
                    SIMCONNECT_DATATYPE.STRING256,
                    0.0f);

                // The uint result is read as an int, so any value with the top bit set counts as a
                // failure. For example, 0x80000000 becomes -2147483648.
                if ((Int32)functionReturn < 0)
                {
                    var objHResult = new SimConnectException("Error on adding to data definition", (Int32)functionReturn);

                    // The handler list is copied to a local first, so a handler removed on another
                    // thread between the null check and the call cannot cause a null dereference.
                    // The error is reported with isTerminating false and is not thrown.
                    EventHandler<UnhandledExceptionEventArgs> tmpAPIErrorAvailable = APIErrorAvailable;

                    if (tmpAPIErrorAvailable != null)
                    {
                        tmpAPIErrorAvailable(this, new UnhandledExceptionEventArgs(objHResult, false));
                    }

                    return -1;
                }

                // Indexed only after a successful native add, so an id whose add failed can be
                // tried again.
                fDefinitionIndex.Add(eDefineID, did);

                return 0;
            }
            else
            {
                return 1;
            }
        }

        public UInt32 RegisterClientDataDefintion(Type type)
        {
            // Client data definitions use the same registration as data definitions, with the id
            // chosen by Type.Name.
            return RegisterDataDefinition(type);
        }

        public Int32 AddToClientDataDefinition(UInt32 eDefineID, DataItemDataBase did)
        {
            // Shares AddToDataDefinition, so the same -1, 0 and 1 results apply.
            return AddToDataDefinition(did, eDefineID);
        }

        private void ReleaseDataStruct(DataStructData dataStruct, UInt32 requestId)
        {
        }

        /// <summary>
        /// Unlike AddToDataDefinition, each call sends the item with its own units, data type and
        /// datum id, and the index keeps the last item added for each define id.
        /// </summary>
        internal Int32 AddDataItemToDefinition(DataItemDataBase dataItem, UInt32 defineId, int datumId)
        {
            // The native add and the index insert run under one lock, so the items of a definition
            // are added in the order of their datum ids.
            lock (definitionLock)
            {
                // If the data item cannot be created because is a Bool or Managed
                if ((dataItem is ManagedDataItemData) || (dataItem is BoolDataItemData))
                {
                    // 1 reports the item as skipped: nothing is sent and the index is unchanged.
                    return 1;
                }

                // datumId is passed straight through as the datum id of the field.
                var functionReturn = this.AddToDataDefinition(simConnectHandle, defineId, dataItem.Name, dataItem.Units, dataItem.DataType, datumId);

                // Same sign test as in AddToDataDefinition: a result with the top bit set is
                // reported to APIErrorAvailable and answered with -1.
                if ((Int32)functionReturn < 0)
                {
                    var objHResult = new SimConnectException("Error on adding to data definition", ((Int32)functionReturn));

                    EventHandler<UnhandledExceptionEventArgs> APIErrorAvailableEvent = APIErrorAvailable;

                    if (APIErrorAvailableEvent != null)
                    {
                        APIErrorAvailableEvent(this, new UnhandledExceptionEventArgs(objHResult, false));
                    }

                    return -1;
                }

                // The indexer overwrites. After items with datum ids 0, 1 and 2, the entry for
                // defineId holds the item for 2.
                fDefinitionIndex[defineId] = dataItem;

                return 0;
            }
        }

        public Int32 Text(SIMCONNECT_TEXT_TYPE eType, float fTimeSeconds, UInt32 eRequestID, string strText)
        {
            // WaitOne(0) only tests the running event and does not block. When the event is not
            // set, nothing is sent and 0 is returned. Most wrappers below start with this same
            // check before using the connection's handle.
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }

            return this.Text(
                simConnectHandle,
                eType,
                fTimeSeconds,
                eRequestID,
                strText);
        }

        public Int32 Text(SIMCONNECT_TEXT_TYPE eType, float fTimeSeconds, UInt32 eRequestID, string[] strArray)
        {
            // Same running check; the string array goes to the handle overload unchanged.
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }

            return this.Text(
                simConnectHandle,
                eType,
                fTimeSeconds,
                eRequestID,
                strArray);
        }

        public Int32 MapClientEventToSimEvent(UInt32 eEventID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Maps by id alone; the overload below also passes an event name and a trailing 0.
            return this.MapClientEventToSimEvent(simConnectHandle, eEventID);
        }

        public Int32 MapClientEventToSimEvent(UInt32 eEventID, string EventName)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.MapClientEventToSimEvent(simConnectHandle, eEventID, EventName, 0);
        }

        public Int32 TransmitClientEventToUser(UInt32 eEventID, SIMCONNECT_GROUP_PRIORITY ePriority)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Each ToUser overload sends uint.MaxValue (4294967295) as the object id. Here the
            // priority is cast to uint and sent in the group slot, GROUPID_IS_PRIORITY marks it as
            // a priority, and the data is 0.
            return this.TransmitClientEvent(simConnectHandle, 4294967295U, eEventID, 0U, (uint)ePriority, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        public Int32 TransmitClientEventToUser(UInt32 eEventID, UInt32 dwData, SIMCONNECT_GROUP_PRIORITY ePriority)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Same as above, with the caller's dwData in place of 0.
            return this.TransmitClientEvent(simConnectHandle, 4294967295U, eEventID, dwData, (uint)ePriority, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        public Int32 TransmitClientEventToUser(UInt32 eEventID, UInt32 eGroupID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // The group id overloads send the group id with the DEFAULT flag, so it is not read as
            // a priority.
            return this.TransmitClientEvent(simConnectHandle, 4294967295U, eEventID, 0U, eGroupID, SIMCONNECT_EVENT_FLAG.DEFAULT);
        }

        public Int32 TransmitClientEventToUser(UInt32 eEventID, UInt32 dwData, UInt32 eGroupID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.TransmitClientEvent(simConnectHandle, 4294967295U, eEventID, dwData, eGroupID, SIMCONNECT_EVENT_FLAG.DEFAULT);
        }

        public Int32 TransmitClientEventToUser(UInt32 eEventID, UInt32 eGroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Caller flags are sent unchanged, so a caller who sets GROUPID_IS_PRIORITY must put a
            // priority value in eGroupID.
            return this.TransmitClientEvent(simConnectHandle, 4294967295U, eEventID, 0U, eGroupID, Flags);
        }

        public Int32 TransmitClientEventToUser(UInt32 eEventID, UInt32 dwData, UInt32 eGroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }

            return this.TransmitClientEvent(simConnectHandle, 4294967295U, eEventID, dwData, eGroupID, Flags);
        }

        public Int32 TransmitClientEvent(uint dwObjectID, uint eEventID, SIMCONNECT_GROUP_PRIORITY ePriority)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Same pattern with a caller-chosen object id. The priority overloads set
            // GROUPID_IS_PRIORITY, the group overloads DEFAULT, and data the caller does not give
            // is sent as 0.
            return this.TransmitClientEvent(this.simConnectHandle, dwObjectID, eEventID, 0U, (uint)ePriority, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        public Int32 TransmitClientEvent(uint dwObjectID, uint eEventID, uint dwData, SIMCONNECT_GROUP_PRIORITY ePriority)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return TransmitClientEvent(this.simConnectHandle, dwObjectID, eEventID, dwData, (uint)ePriority, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        public Int32 TransmitClientEvent(uint dwObjectID, uint eEventID, uint eGroupID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return TransmitClientEvent(this.simConnectHandle, dwObjectID, eEventID, 0U, eGroupID, SIMCONNECT_EVENT_FLAG.DEFAULT);
        }

        public Int32 TransmitClientEvent(uint dwObjectID, uint eEventID, uint dwData, uint eGroupID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.TransmitClientEvent(this.simConnectHandle, dwObjectID, eEventID, dwData, eGroupID, SIMCONNECT_EVENT_FLAG.DEFAULT);
        }

        public Int32 TransmitClientEvent(uint dwObjectID, uint eEventID, uint eGroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true) return 0;

            return this.TransmitClientEvent(this.simConnectHandle, dwObjectID, eEventID, 0U, eGroupID, Flags);
        }

        public Int32 TransmitClientEvent(uint dwObjectID, uint eEventID, uint dwData, uint eGroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.TransmitClientEvent(this.simConnectHandle, dwObjectID, eEventID, dwData, eGroupID, Flags);
        }

        public Int32 SetSystemEventState(UInt32 eEventID, SIMCONNECT_STATE dwState)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true)
            {
                return 0;
            }
            return this.SetSystemEventState(this.simConnectHandle, eEventID, dwState);
        }

        public Int32 AddClientEventToNotificationGroup(UInt32 eGroupID, UInt32 eEventID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // The two-argument form adds the event as not maskable (false).
            return this.AddClientEventToNotificationGroup(this.simConnectHandle, eGroupID, eEventID, false);
        }

        public Int32 AddClientEventToNotificationGroup(UInt32 eGroupID, UInt32 eEventID, bool bMaskable)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.AddClientEventToNotificationGroup(this.simConnectHandle, eGroupID, eEventID, bMaskable);
        }

        public Int32 RemoveClientEvent(UInt32 eGroupID, UInt32 eEventID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.RemoveClientEvent(this.simConnectHandle, eGroupID, eEventID);
        }

        public Int32 SetNotificationGroupPriority(UInt32 eGroupID, UInt32 uPriority)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.SetNotificationGroupPriority(this.simConnectHandle, eGroupID, uPriority);
        }

        public Int32 ClearNotificationGroup(UInt32 eGroupID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.ClearNotificationGroup(this.simConnectHandle, eGroupID);
        }

        public Int32 RequestNotificationGroup(UInt32 eGroupID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Flags of 0 are sent when none are given.
            return this.RequestNotificationGroup(this.simConnectHandle, eGroupID, 0);
        }

        public Int32 RequestNotificationGroup(UInt32 eGroupID, UInt32 Flags)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.RequestNotificationGroup(this.simConnectHandle, eGroupID, Flags);
        }

        public Int32 RequestDataOnUserSimObject(UInt32 eRequestID, ISimConnectDynamic dataInstance)
        {
            // Unlike the other overloads, a stopped connection returns (int)HResult.Fail here
            // rather than 0.
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return (int)HResult.Fail;
            }
            // Must run before the request. For a dynamic object it sets HomeRequestNative to the
            // object's define id, which the request below then sends. An instance that is not
            // ISimConnectDynamic leaves HomeRequestNative at whatever the last dynamic
            // registration set.
            RegisterDataObject(eRequestID, dataInstance);

            // The user object is addressed with object id uint.MaxValue and
            // SIMCONNECT_SIMOBJECT_TYPE_USER, period NEVER, default flags, and zero origin,
            // interval and limit.
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                4294967295U,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                SIMCONNECT_PERIOD.NEVER,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0,
                0,
                0);
        }

        public Int32 RequestDataOnUserSimObject(UInt32 eRequestID, SIMCONNECT_PERIOD Period, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // The overloads below keep the same register-then-request order. They differ only in
            // which of period, flags, origin, interval and limit the caller gives; the others are
            // sent as NEVER, DEFAULT and 0.
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                4294967295U,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0U,
                0U,
                0U);
        }

        public Int32 RequestDataOnUserSimObject(UInt32 eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                4294967295U,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                0U,
                0U,
                0U);
        }

        public Int32 RequestDataOnUserSimObject(UInt32 eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, UInt32 origin, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                4294967295U,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                origin,
                0U,
                0U);
        }

        public Int32 RequestDataOnUserSimObject(UInt32 eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, UInt32 origin, UInt32 interval, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                4294967295U,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                origin,
                interval,
                0U);
        }

        public Int32 RequestDataOnUserSimObject(UInt32 eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, UInt32 origin, UInt32 interval, UInt32 limit, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                4294967295U,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                origin,
                interval,
                limit);
        }

        public Int32 RequestDataOnSimObject(UInt32 eRequestID, UInt32 dwObjectID, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            // The caller-supplied object id is sent, and the define id is still HomeRequestNative;
            // the packet carries no object type.
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                dwObjectID,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                SIMCONNECT_PERIOD.NEVER,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0U,
                0U,
                0U);
        }

        public Int32 RequestDataOnSimObject(UInt32 eRequestID, UInt32 dwObjectID, SIMCONNECT_PERIOD Period, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Same as the user object forms, but with the caller's object id in place of
            // uint.MaxValue. The registration still comes first, so HomeRequestNative matches
            // dataInstance.
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                dwObjectID,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0U,
                0U,
                0U);
        }

        public Int32 RequestDataOnSimObject(UInt32 eRequestID, UInt32 dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                dwObjectID,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                0U,
                0U,
                0U);
        }

        public Int32 RequestDataOnSimObject(UInt32 eRequestID, UInt32 dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, UInt32 origin, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                dwObjectID,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                origin,
                0U,
                0U);
        }

        public Int32 RequestDataOnSimObject(UInt32 eRequestID, UInt32 dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, UInt32 origin, UInt32 interval, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                dwObjectID,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                origin,
                interval,
                0U);
        }

        public Int32 RequestDataOnSimObject(UInt32 eRequestID, UInt32 dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, UInt32 origin, UInt32 interval, UInt32 limit, ISimConnectDynamic dataInstance)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            RegisterDataObject(eRequestID, dataInstance);
            return this.RequestDataOnSimObject(
                this.simConnectHandle,
                eRequestID,
                HomeRequestNative,
                dwObjectID,
                SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER,
                Period,
                Flags,
                origin,
                interval,
                limit);
        }

        public Int32 RequestDataOnUserSimObject(uint eRequestID, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // The defineID overloads skip RegisterDataObject, so HomeRequestNative and dataObjects
            // stay unchanged and the caller's defineID is sent as is. The defineID comes last in
            // their parameter lists.
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, 4294967295U, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0U, 0U, 0U);
        }

        public Int32 RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, 4294967295U, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0U, 0U, 0U);
        }

        public Int32 RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true)
            {
                return 0;
            }

            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, 4294967295U, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, 0U, 0U, 0U);
        }

        public Int32 RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, 4294967295U, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, origin, 0U, 0U);
        }

        public Int32 RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, 4294967295U, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, origin, interval, 0U);
        }

        public Int32 RequestDataOnUserSimObject(uint eRequestID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, 4294967295U, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, origin, interval, limit);
        }

        public Int32 RequestDataOnSimObject(uint eRequestID, uint dwObjectID, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // The object id is passed through unchanged; the packet carries no object type. Zero
            // origin, interval and limit are sent when not given.
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, dwObjectID, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0U, 0U, 0U);
        }

        public Int32 RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, dwObjectID, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0U, 0U, 0U);
        }

        public Int32 RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, dwObjectID, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, 0U, 0U, 0U);
        }

        public Int32 RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, dwObjectID, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, origin, 0U, 0U);
        }

        public Int32 RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, dwObjectID, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, origin, interval, 0U);
        }

        public Int32 RequestDataOnSimObject(uint eRequestID, uint dwObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, uint defineID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }

            return RequestDataOnSimObject(this.simConnectHandle, eRequestID, defineID, dwObjectID, SERVICE_POINTS.SIMCONNECT_SIMOBJECT_TYPE_USER, Period, Flags, origin, interval, limit);
        }

        public Int32 RequestDataOnSimObjectType<T>(uint eRequestID, uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type, T dataInstance) where T : class
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true)
            {
                return 0;
            }

            // The data object is stored before the definition lookup, so it stays registered even
            // when the type is not indexed and 1 comes back.
            RegisterDataObject(eRequestID, dataInstance);
            var retVal = RequestDataOnSimObjectType(eRequestID, dwRadiusMeters, type, typeof(T));

            return retVal;
        }

        public Int32 RequestDataOnSimObjectType(UInt32 eRequestID, uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type, Type dataType)
        {
            // There is no running check here; the generic overload above makes it. The native call
            // is made while lockObjectFSX is held.
            lock (lockObjectFSX)
            {
                // Lookup is by Type.Name, in the non-HOME index only.
                if (fsx_dataTypesByNameIndex.ContainsKey(dataType.Name))
                {
                    var dataStructData = fsx_dataTypesByNameIndex[dataType.Name];

                    return this.RequestDataOnSimObjectType(
                        this.simConnectHandle,
                        eRequestID,
                        dataStructData.defineID,
                        dwRadiusMeters,
                        type);
                }
            }

            // 1 means the type was not found in the index, and no packet is sent.
            return 1;
        }

        public void UnregisterDataObject(UInt32 requestID)
        {
            // The structure name stored for requestID in fRequestIndex selects the entry to remove
            // from dataObjects.
            String strDataStructName = fRequestIndex[requestID];

            lock (dataObjects)
            {
                dataObjects.Remove(strDataStructName);
            }
        }

        public void RegisterDataObject(UInt32 requestID, Object dataInstance, Boolean temporary = false)
        {
            String strDataStructName = "";

            // A dynamic object is keyed by its definition name, origin and object ident joined
            // with $. For example, name Pos, origin HOME and ident 7 give Pos$HOME$7. Any other
            // object is keyed by GetDataStructName(requestID).
            if (dataInstance is ISimConnectDynamic)
            {
                // The cast throws InvalidCastException for an ISimConnectDynamic that is not a
                // DynamicSimConnectDataBase.
                var dynamicDataObject = (DynamicSimConnectDataBase)dataInstance;
                var dataDefinition = dynamicDataObject.Definition;

                strDataStructName = GetDataStructName(dataDefinition.defineID) +
                    "$" + dataDefinition.Origin + "$" + dynamicDataObject.ObjectIdent;
                // This is a shared field: the next request sent by an ISimConnectDynamic overload
                // uses this define id, so each registration must stay paired with its request.
                HomeRequestNative = dataDefinition.defineID;
            }
            else
            {
                strDataStructName = GetDataStructName(requestID);
            }

            lock (dataObjects)
            {
                // Add or replace, so a later registration under the same key replaces the earlier
                // object.
                if (!dataObjects.ContainsKey(strDataStructName))
                {
                    dataObjects.Add(strDataStructName, (DataStructDynamic)dataInstance);
                }
                else
                {
                    dataObjects[strDataStructName] = (DataStructDynamic)dataInstance;
                }
            }

            // A temporary registration keeps the data object but drops the request id from
            // fRequestIndex, so UnregisterDataObject can no longer find it by that id.
            if (temporary)
            {
                // If flagged as temporary, remove from index
                fRequestIndex.Remove(requestID);
            }
        }

        public Int32 SetDataOnUserSimObject(Object pDataSet)
        {
            // The user object is addressed here with object id 0 and no flags.
            return SetDataOnSimObject(0U, pDataSet);
        }

        public Int32 SetDataOnUserSimObject(SIMCONNECT_DATA_SET_FLAG Flags, Object pDataSet)
        {
            return SetDataOnSimObject(0U, Flags, pDataSet);
        }

        public Int32 SetDataOnSimObject(UInt32 dwObjectID, Object pDataSet)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // GetDataStruct maps the instance to its registered structure, which supplies the
            // define id, the count and the size.
            var dataObject = dsm.GetDataStruct(pDataSet);
            // Size is one element of the structure, and the count comes from arrayCountConsensus.
            // Any pDataSet that is no registered structure throws SimConnectException.
            return SetDataOnSimObject(this.simConnectHandle, dataObject.defineID, dwObjectID, 0U, (UInt32)dataObject.arrayCountConsensus, (UInt32)dsm.SizeOf(dataObject), pDataSet);
        }

        public Int32 SetDataOnSimObject(UInt32 dwObjectID, SIMCONNECT_DATA_SET_FLAG Flags, Object pDataSet)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // pDataSet must be a registered structure or this throws. The size sent is that of a
            // single element.
            var dataObject = dsm.GetDataStruct(pDataSet);
            return this.SetDataOnSimObject(this.simConnectHandle, dataObject.defineID, dwObjectID, Flags, (UInt32)dataObject.arrayCountConsensus, (UInt32)dsm.SizeOf(dataObject), pDataSet);
        }

        public Int32 SetDataOnUserSimObject(System.Collections.IEnumerable DataSet)
        {
            // An argument whose static type is IEnumerable picks this overload. A collection held
            // in an Object variable picks the single-object overload above instead.
            return SetDataOnSimObject(0U, DataSet);
        }

        public Int32 SetDataOnUserSimObject(SIMCONNECT_DATA_SET_FLAG Flags, System.Collections.IEnumerable DataSet)
        {
            return SetDataOnSimObject(0U, Flags, DataSet);
        }

        public Int32 SetDataOnSimObject(UInt32 dwObjectID, IEnumerable DataSet)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) != true)
            {
                return 0;
            }
            // Select is lazy, and ToList forces it, so an element that is no registered structure
            // throws here, before the native call.
            List<DataStructData> dataObject = ((IEnumerable)DataSet).Cast<object>().Select(dsm.GetDataStruct).ToList<DataStructData>();
            // The byte count is the element count times the size of the first element's
            // structure. For example, 3 items of a 24-byte struct give 72. The first element's define
            // id and class stand for the whole set, so every item should share them. An empty set
            // makes dataObject[0] throw ArgumentOutOfRangeException before anything is sent.
            return this.SetDataOnSimObject(this.simConnectHandle, dataObject[0].defineID, dwObjectID, 0U, 0U, (UInt32)dataObject.Count<DataStructData>() * (UInt32)dsm.SizeOf(dataObject[0]), DataSet);
        }

        public Int32 SetDataOnSimObject(UInt32 dwObjectID, SIMCONNECT_DATA_SET_FLAG Flags, IEnumerable DataSet)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Unlike the flagless set, this overload sends the first element's arrayCountConsensus
            // as the count, and SizeOf times the element count as the size; for 3 items of 24
            // bytes the size is 72. An empty set throws at dataObject[0].
            var dataObject = ((IEnumerable)DataSet).Cast<object>().Select(dsm.GetDataStruct).ToList<DataStructData>();
            return this.SetDataOnSimObject(this.simConnectHandle, dataObject[0].defineID, dwObjectID, Flags, (uint)dataObject[0].arrayCountConsensus, (uint)(dsm.SizeOf(dataObject[0]) * dataObject.Count<DataStructData>()), DataSet);
        }

        public Int32 MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // With no down value and no up event given, uint.MaxValue is sent for both, and 0 for
            // the up value.
            return this.MapInputEventToClientEvent(this.simConnectHandle, eGroupID, szInputDefinition, eDownEventID, 4294967295U, 4294967295U, 0U);
        }

        public Int32 MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // Giving the down value still leaves the up event at uint.MaxValue and the up value at
            // 0.
            return this.MapInputEventToClientEvent(this.simConnectHandle, eGroupID, szInputDefinition, eDownEventID, DownValue, 4294967295U, 0U);
        }

        public Int32 MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue, uint eUpEventID)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            return this.MapInputEventToClientEvent(this.simConnectHandle, eGroupID, szInputDefinition, eDownEventID, DownValue, eUpEventID, 0U);
        }

        public Int32 MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue, uint eUpEventID, uint UpValue)
        {
            if (FSimConnectFramework_IsRunning.WaitOne(0) == false)
            {
                return 0;
            }
            // All values come from the caller.
            return this.MapInputEventToClientEvent(this.simConnectHandle, eGroupID, szInputDefinition, eDownEventID, DownValue, eUpEventID, UpValue);
        }

        private void OnFacilitiesList(PendingRequest request, SIMCONNECT_RECV_FACILITIES_LIST data)
        {
        }

        private void OnAirportFacility(PendingRequest request, SIMCONNECT_DATA_FACILITY_AIRPORT data)
        {
        }

        private SIMCONNECT_DATA_RACE_RESULT GetRaceResult(PendingRequest request)
        {
            return null;
        }
    }
}
