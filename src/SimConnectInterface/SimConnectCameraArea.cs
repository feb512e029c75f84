/*
 * Keeps the state, the handler lists and the lookup maps for one SimConnect connection, and routes
 * received packets to subscribers. Each public event's add and remove accessors combine delegates
 * into a private field, and the receive handlers invoke those fields with null-conditional calls,
 * so an event with no subscriber is skipped. DispatchReceive drops packets that come from any
 * receiver other than the current one. When serialize is set, it runs dispatch under syncRoot, and
 * it logs handler exceptions through ProcessError instead of rethrowing them. HandleRecvEvent and
 * HandleRecvData choose the handler by message id and cast the payload to that id's type;
 * HandleRecvData first turns the raw bytes into a dynamic data object or a registered structure.
 */
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface.Helpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace IXROREN.neXt.SimConnectInterface
{
    internal sealed partial class SimConnect : IXROREN.neXt.SimConnect.Interfaces.ISimConnect, ISimConnectEvents, ISimConnectBase, ISimConnectNative, ISimConnectManaged, ISimConnectInternal
    {
        /// <summary>
        /// ProcessError writes errors here as a deferred message factory rather than as a formatted
        /// string.
        /// </summary>
        private ILog log;

        /// <summary>
        /// Static, so one counter is shared by every instance of the class rather than kept per
        /// connection.
        /// </summary>
        private static int instanceCounter;

        /// <summary>
        /// Backing field for InstanceID, whose setter is private.
        /// </summary>
        private int instanceId;

        /// <summary>
        /// Backing field for Mode; unlike protocolMode, its property has a public setter.
        /// </summary>
        private SimConnectMode mode;

        private SimConnectMode protocolMode;

        /// <summary>
        /// Backing field for IsNetworkConnection, which only this class can set.
        /// </summary>
        private bool isNetworkConnection;

        /// <summary>
        /// Read and written through GetCurrentState and SetCurrentState.
        /// </summary>
        private MGLJCBOFKFNEEEJDKOFIEBPDGNMOFDNGMGFH currentState;

        /// <summary>Constant representing that the RequestData call is applied to the "User" (i.e. the ego airplane)</summary>
        public const uint USER_SIMOBJECT = 0;

        private bool initialized;

        /// <summary>
        /// DispatchReceive compares each packet's source receiver with this field, so assigning a
        /// new receiver here changes which packets get dispatched.
        /// </summary>
        private BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI receiver;

        private NAIFGDIIPKKCGNLEEHGJFNCODMBDJLNIGIOB handler;

        private string applicationName;

        /// <summary>
        /// DispatchReceive takes this lock around Dispatch when serialize is set, so dispatch does
        /// not overlap other code that locks the same object.
        /// </summary>
        private object syncRoot;

        private bool isClosing;

        /// <summary>
        /// Data structure manager instance
        /// </summary>
        public DataStructureManager dsm;

        /// <summary>
        /// A concurrent dictionary, so single add, get and remove calls need no outside lock even
        /// when the receive path and callers run on different threads.
        /// </summary>
        private ConcurrentDictionary<uint, KHNPKLEGPPMGIMPDPDEMNLGKFMBFJELCFHPJ> requestMap;

        private ConcurrentDictionary<uint, KHNPKLEGPPMGIMPDPDEMNLGKFMBFJELCFHPJ> dataRequestMap;

        private SmartLock smartLock;

        /// <summary>
        /// This field and each onRecv field after it back the public event of the matching name.
        /// Each stays null until a handler is added, which is why the handlers call it with
        /// ?.Invoke.
        /// </summary>
        private RecvExceptionEventHandler onRecvException;

        private RecvOpenEventHandler onRecvOpen;

        private RecvQuitEventHandler onRecvQuit;

        private RecvEventEventHandler onRecvEvent;

        private RecvEventObjectAddremoveEventHandler onRecvEventObjectAddremove;

        private RecvEventFilenameEventHandler onRecvEventFilename;

        private RecvEventFrameEventHandler onRecvEventFrame;

        private RecvSimobjectDataEventHandler onRecvSimobjectData;

        private RecvSimobjectDataBytypeEventHandler onRecvSimobjectDataBytype;

        private RecvWeatherObservationEventHandler onRecvWeatherObservation;

        private RecvCloudStateEventHandler onRecvCloudState;

        private RecvAssignedObjectIdEventHandler onRecvAssignedObjectId;

        private RecvReservedKeyEventHandler onRecvReservedKey;

        private RecvCustomActionEventHandler onRecvCustomAction;

        private RecvSystemStateEventHandler onRecvSystemState;

        private RecvClientDataEventHandler onRecvClientData;

        private RecvEventWeatherModeEventHandler onRecvEventWeatherMode;

        private RecvAirportListEventHandler onRecvAirportList;

        private RecvVorListEventHandler onRecvVorList;

        private RecvNdbListEventHandler onRecvNdbList;

        private RecvWaypointListEventHandler onRecvWaypointList;

        private RecvEventMultiplayerServerStartedEventHandler onRecvEventMultiplayerServerStarted;

        private RecvEventMultiplayerClientStartedEventHandler onRecvEventMultiplayerClientStarted;

        private RecvEventMultiplayerSessionEndedEventHandler onRecvEventMultiplayerSessionEnded;

        private RecvEventRaceEndEventHandler onRecvEventRaceEnd;

        private RecvEventRaceLapEventHandler onRecvEventRaceLap;

        /// <summary>
        /// onNetworkError and onOpenFailed share the NetworkErrorHandler type but hold separate
        /// lists, so subscribing to one does not subscribe to the other.
        /// </summary>
        private NetworkErrorHandler onNetworkError;

        private NetworkErrorHandler onOpenFailed;

        private Dictionary<SimConnectMode, string> modeNames;

        private ulong packetCounter;

        /// <summary>
        /// Concurrent map keyed by string, so it is safe for single calls from several threads.
        /// </summary>
        private ConcurrentDictionary<string, ClientEventRegistration> clientEvents;

        /// <summary>
        /// Keyed by the define id written as a decimal string, because HandleRecvData looks it up
        /// with dwDefineID.ToString(). For example, data for define id 7 is found only under the
        /// key "7".
        /// </summary>
        private ConcurrentDictionary<string, IXROREN.neXt.SimConnectInterface.Custom.DynamicSimConnectDataBase> dynamicData;

        private EventHandler stateChanged;

        /// <summary>
        /// Exposed read-only through LastSentPacketID; nothing outside this class can assign it.
        /// </summary>
        private int lastSentPacketId;

        /// <summary>
        /// Static, so the same set is seen by every connection instance.
        /// </summary>
        private static HashSet<string> knownEventNames;

        /// <summary>
        /// Public to read, settable only from inside this class.
        /// </summary>
        public int InstanceID
        {
            // NoInlining keeps each accessor as a real call instead of letting the JIT fold it
            // into its callers; the other accessors here carry the same attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return instanceId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                instanceId = value;
            }
        }

        /// <summary>
        /// Of InstanceID, Mode, ProtocolMode and IsNetworkConnection, this is the only property
        /// whose setter is public.
        /// </summary>
        public SimConnectMode Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return mode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mode = value;
            }
        }

        /// <summary>
        /// Kept as a separate field from mode, so the two values can differ.
        /// </summary>
        public SimConnectMode ProtocolMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return protocolMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                protocolMode = value;
            }
        }

        public bool IsNetworkConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isNetworkConnection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                isNetworkConnection = value;
            }
        }

        /// <summary>
        /// Getter for currentState, written as a method instead of a property; SpecialName only
        /// sets a metadata flag and does not change what the method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private MGLJCBOFKFNEEEJDKOFIEBPDGNMOFDNGMGFH GetCurrentState()
        {
            return currentState;
        }

        /// <summary>
        /// Plain assignment with no change notification; stateChanged is not raised from here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetCurrentState(MGLJCBOFKFNEEEJDKOFIEBPDGNMOFDNGMGFH value)
        {
            currentState = value;
        }

        /// <summary>
        /// add on exception event 
        /// </summary>
        public event RecvExceptionEventHandler OnRecvException
        {
            // Adding the same handler twice makes it run twice per packet. Removing a handler that
            // was never added leaves the list as it was.
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvException += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvException -= value;
            }
        }

        /// <summary>
        /// add on connected event 
        /// </summary>
        public event RecvOpenEventHandler OnRecvOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvOpen += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvOpen -= value;
            }
        }

        /// <summary>
        /// add on quit event 
        /// </summary>
        public event RecvQuitEventHandler OnRecvQuit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvQuit += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvQuit -= value;
            }
        }

        /// <summary>
        /// HandleRecvEvent raises this for the plain EVENT id and passes the base record without
        /// any cast.
        /// </summary>
        public event RecvEventEventHandler OnRecvEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEvent += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEvent -= value;
            }
        }

        /// <summary>
        /// Raised with the record cast to SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE.
        /// </summary>
        public event RecvEventObjectAddremoveEventHandler OnRecvEventObjectAddremove
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventObjectAddremove += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventObjectAddremove -= value;
            }
        }

        public event RecvEventFilenameEventHandler OnRecvEventFilename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventFilename += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventFilename -= value;
            }
        }

        public event RecvEventFrameEventHandler OnRecvEventFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventFrame += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventFrame -= value;
            }
        }

        /// <summary>
        /// Raised by HandleRecvData after the payload bytes have been replaced by a dynamic data
        /// object or a structure, when either one matches the define id.
        /// </summary>
        public event RecvSimobjectDataEventHandler OnRecvSimobjectData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvSimobjectData += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvSimobjectData -= value;
            }
        }

        /// <summary>
        /// Same path as OnRecvSimobjectData, with the payload cast to the by-type record.
        /// </summary>
        public event RecvSimobjectDataBytypeEventHandler OnRecvSimobjectDataBytype
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvSimobjectDataBytype += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvSimobjectDataBytype -= value;
            }
        }

        public event RecvWeatherObservationEventHandler OnRecvWeatherObservation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvWeatherObservation += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvWeatherObservation -= value;
            }
        }

        public event RecvCloudStateEventHandler OnRecvCloudState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvCloudState += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvCloudState -= value;
            }
        }

        public event RecvAssignedObjectIdEventHandler OnRecvAssignedObjectId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvAssignedObjectId += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvAssignedObjectId -= value;
            }
        }

        public event RecvReservedKeyEventHandler OnRecvReservedKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvReservedKey += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvReservedKey -= value;
            }
        }

        public event RecvCustomActionEventHandler OnRecvCustomAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvCustomAction += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvCustomAction -= value;
            }
        }

        public event RecvSystemStateEventHandler OnRecvSystemState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvSystemState += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvSystemState -= value;
            }
        }

        /// <summary>
        /// For client data, HandleRecvData skips the dynamic data lookup, so dwData is either a
        /// registered structure or the raw bytes.
        /// </summary>
        public event RecvClientDataEventHandler OnRecvClientData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvClientData += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvClientData -= value;
            }
        }

        /// <summary>
        /// HandleRecvEvent raises this with the record cast to SIMCONNECT_RECV_EVENT_WEATHER_MODE.
        /// </summary>
        public event RecvEventWeatherModeEventHandler OnRecvEventWeatherMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventWeatherMode += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventWeatherMode -= value;
            }
        }

        public event RecvAirportListEventHandler OnRecvAirportList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvAirportList += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvAirportList -= value;
            }
        }

        public event RecvVorListEventHandler OnRecvVorList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvVorList += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvVorList -= value;
            }
        }

        public event RecvNdbListEventHandler OnRecvNdbList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvNdbList += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvNdbList -= value;
            }
        }

        public event RecvWaypointListEventHandler OnRecvWaypointList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvWaypointList += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvWaypointList -= value;
            }
        }

        /// <summary>
        /// event for multiplayer info
        /// </summary>
        public event RecvEventMultiplayerServerStartedEventHandler OnRecvEventMultiplayerServerStarted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventMultiplayerServerStarted += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventMultiplayerServerStarted -= value;
            }
        }

        /// <summary>
        /// event for multiplayer info
        /// </summary>
        public event RecvEventMultiplayerClientStartedEventHandler OnRecvEventMultiplayerClientStarted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventMultiplayerClientStarted += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventMultiplayerClientStarted -= value;
            }
        }

        /// <summary>
        /// event for multiplayer info
        /// </summary>
        public event RecvEventMultiplayerSessionEndedEventHandler OnRecvEventMultiplayerSessionEnded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventMultiplayerSessionEnded += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventMultiplayerSessionEnded -= value;
            }
        }

        public event RecvEventRaceEndEventHandler OnRecvEventRaceEnd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventRaceEnd += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventRaceEnd -= value;
            }
        }

        public event RecvEventRaceLapEventHandler OnRecvEventRaceLap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onRecvEventRaceLap += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onRecvEventRaceLap -= value;
            }
        }

        /// <summary>
        /// event for network issues
        /// </summary>
        public event NetworkErrorHandler OnNetworkError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onNetworkError += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onNetworkError -= value;
            }
        }

        /// <summary>
        /// Separate from OnNetworkError even though it has the same delegate type.
        /// </summary>
        public event NetworkErrorHandler OnOpenFailed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
             add
            {
                onOpenFailed += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
             remove
            {
                onOpenFailed -= value;
            }
        }

        /// <summary>
        /// return the id of the last txed message 
        /// </summary>
        public int LastSentPacketID
        {
            // There is no setter; the value changes only through the lastSentPacketId field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lastSentPacketId;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ProcessError(string msg, params object[] args)
        {
            // The message is built inside a lambda, so formatting happens only when the logger
            // invokes it. With no args, msg is returned as is, so braces in it are not parsed. For
            // example, ("handling {0} failed: {1}", id, e) is run through string.Format only when
            // there are arguments.
            log.Log(LogLevel.Error, () => args.Length == 0 ? msg : string.Format(msg, args));
        }

        /// <summary>
        /// The receiver is passed in rather than read from the field, so a packet read by any
        /// receiver other than the stored one is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispatchReceive(BIPMNGOLNGEJDAGHFMOOBIMKANIDCFLAKFKI receiver, MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ message)
        {
            // A packet read by a receiver this connection has replaced is dropped.
            if (receiver != this.receiver)
            {
                return;
            }
            try
            {
                // With serialize set, every dispatch is serialized on syncRoot; without it,
                // Dispatch runs on the caller's thread with no lock.
                if (serialize)
                {
                    lock (syncRoot)
                    {
                        Dispatch(message);
                    }
                }
                else
                {
                    Dispatch(message);
                }
            }
            catch (Exception e)
            {
                // A failing handler must not end the receive loop.
                ProcessError("handling {0} failed: {1}", message.Id, e);
            }
        }

        /// <summary>
        /// The case is chosen by message.Id, and recvEvent is cast to that id's record type before
        /// the subscribers are called. Ids without a case fall through and do nothing, and a cast
        /// throws InvalidCastException if recvEvent is not of that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleRecvEvent(MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ message, SIMCONNECT_RECV_EVENT recvEvent)
        {
            switch (message.Id)
            {
                case SIMCONNECT_RECV_ID.EVENT:
                    onRecvEvent?.Invoke(this, recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_OBJECT_ADDREMOVE:
                    onRecvEventObjectAddremove?.Invoke(this, (SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_FILENAME:
                    onRecvEventFilename?.Invoke(this, (SIMCONNECT_RECV_EVENT_FILENAME)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_FRAME:
                    onRecvEventFrame?.Invoke(this, (SIMCONNECT_RECV_EVENT_FRAME)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.CUSTOM_ACTION:
                    onRecvCustomAction?.Invoke(this, (SIMCONNECT_RECV_CUSTOM_ACTION)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_WEATHER_MODE:
                    onRecvEventWeatherMode?.Invoke(this, (SIMCONNECT_RECV_EVENT_WEATHER_MODE)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_MULTIPLAYER_SERVER_STARTED:
                    onRecvEventMultiplayerServerStarted?.Invoke(this, (SIMCONNECT_RECV_EVENT_MULTIPLAYER_SERVER_STARTED)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_MULTIPLAYER_CLIENT_STARTED:
                    onRecvEventMultiplayerClientStarted?.Invoke(this, (SIMCONNECT_RECV_EVENT_MULTIPLAYER_CLIENT_STARTED)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_MULTIPLAYER_SESSION_ENDED:
                    onRecvEventMultiplayerSessionEnded?.Invoke(this, (SIMCONNECT_RECV_EVENT_MULTIPLAYER_SESSION_ENDED)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_RACE_END:
                    onRecvEventRaceEnd?.Invoke(this, (SIMCONNECT_RECV_EVENT_RACE_END)recvEvent);
                    break;
                case SIMCONNECT_RECV_ID.EVENT_RACE_LAP:
                    onRecvEventRaceLap?.Invoke(this, (SIMCONNECT_RECV_EVENT_RACE_LAP)recvEvent);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleRecvData(MINGMKIHCJCMANOFAANBOAODFDKDEEEIEJEJ message, SIMCONNECT_RECV_DATA_BASE recvData)
        {
            // dwData holds the bytes as received: they are read into the dynamic data object of
            // the define id, or into a new instance of its registered structure.
            var bytes = (byte[])recvData.dwData;
            // Tagged is true when the TAGGED bit is set in dwFlags, whatever other flag bits are
            // present, and it is passed on to both Read calls.
            bool tagged = (recvData.dwFlags & SIMCONNECT_DATA_REQUEST_FLAG.TAGGED) != 0;
            DataStructData dataStruct;
            // Client data never reaches the dynamic object branch. Other messages try the string
            // key first, so a define id present in both dynamicData and dsm is read into the
            // dynamic object.
            if (message.Id != SIMCONNECT_RECV_ID.CLIENT_DATA && dynamicData.TryGetValue(recvData.dwDefineID.ToString(), out IXROREN.neXt.SimConnectInterface.Custom.DynamicSimConnectDataBase dataObject))
            {
                // The same dynamicData instance is filled on each packet and handed to
                // subscribers, so they all see one object whose contents change with later
                // packets.
                DataStructureManager.Read(dataObject, bytes, tagged);
                recvData.dwData = dataObject;
                // OnDataChanged runs before the subscribers below are called, so its listeners see
                // the new values first.
                dataObject.OnDataChanged();
            }
            else if ((dataStruct = dsm.Find(recvData.dwDefineID)) != null)
            {
                // Unlike the dynamic branch, this stores the new object that Read returns.
                recvData.dwData = DataStructureManager.Read(dataStruct, bytes, tagged);
            }
            // The event is chosen by message id after the conversion. Ids other than these three
            // convert the payload but raise no event.
            switch (message.Id)
            {
                case SIMCONNECT_RECV_ID.SIMOBJECT_DATA:
                    onRecvSimobjectData?.Invoke(this, (SIMCONNECT_RECV_SIMOBJECT_DATA)recvData);
                    break;
                case SIMCONNECT_RECV_ID.SIMOBJECT_DATA_BYTYPE:
                    onRecvSimobjectDataBytype?.Invoke(this, (SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE)recvData);
                    break;
                case SIMCONNECT_RECV_ID.CLIENT_DATA:
                    onRecvClientData?.Invoke(this, (SIMCONNECT_RECV_CLIENT_DATA)recvData);
                    break;
            }
        }
    }
}
