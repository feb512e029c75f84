/*
 * Declares a connection class that implements five interfaces and holds a backing delegate field
 * for each of its 26 receive events, two network-failure handlers, concurrent dictionaries (two
 * keyed by uint, two keyed by string), locks, flags and counters. As written, ConfigIndex and
 * PendingRequests return 0, IsAvailable returns true and ReadRaceResult returns null. Every other
 * member body is empty, so no shown call reads or writes the fields and no order of calls is
 * required.
 */
namespace IXROREN.neXt.SimConnect.Native {
    /// <Summary>
    /// The managed .NET SimConnect class
    /// </Summary>
    /// <include file='SimConnect.doc.xml' path='docs/class[@name="SimConnect"]'/>

    using Microsoft.Win32.SafeHandles;
    using IXROREN.neXt.SimConnect.Helpers;
    using IXROREN.neXt.SimConnect.Interfaces;
    using System.Management;
    using System.Security.Permissions;
    using System;
    using System.Net.NetworkInformation;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
#pragma warning disable 1591
    [LicenseProvider(typeof(Licensing.SimConnectLicenseProvider))]
    internal sealed partial class SimConnect : ISimConnect, ISimConnectEvents, ISimConnectBase, ISimConnectNative, ISimConnectManaged {
        object handle;
        /// <summary>
        /// Static, so a single count is shared by every instance in the process rather than kept
        /// per connection.
        /// </summary>
        static int instanceCount;
        int configIndex;
        bool isDisposed;
        object messageWindow;
        object receiveThread;
        object dataEvent;
        object sendLock;
        bool isHosted;
        /// <summary>
        /// Public field that callers can set to any object; nothing in this class reads it.
        /// </summary>
        public object UserData;
        /// <summary>
        /// ConcurrentDictionary allows adds and lookups from several threads without an outer lock;
        /// uint keys span 0 to 4294967295.
        /// </summary>
        ConcurrentDictionary<uint, RequestEntry> requests;
        ConcurrentDictionary<uint, RequestEntry> definitions;
        object definitionLock;
        /// <summary>
        /// Each of these fields has the same delegate type as its matching On... event further
        /// down, one field per event.
        /// </summary>
        RecvExceptionEventHandler recvException;
        RecvOpenEventHandler recvOpen;
        RecvQuitEventHandler recvQuit;
        RecvEventEventHandler recvEvent;
        RecvEventObjectAddremoveEventHandler recvEventObjectAddremove;
        RecvEventFilenameEventHandler recvEventFilename;
        RecvEventFrameEventHandler recvEventFrame;
        RecvSimobjectDataEventHandler recvSimobjectData;
        RecvSimobjectDataBytypeEventHandler recvSimobjectDataBytype;
        RecvWeatherObservationEventHandler recvWeatherObservation;
        RecvCloudStateEventHandler recvCloudState;
        RecvAssignedObjectIdEventHandler recvAssignedObjectId;
        RecvReservedKeyEventHandler recvReservedKey;
        RecvCustomActionEventHandler recvCustomAction;
        RecvSystemStateEventHandler recvSystemState;
        RecvClientDataEventHandler recvClientData;
        RecvEventWeatherModeEventHandler recvEventWeatherMode;
        RecvAirportListEventHandler recvAirportList;
        RecvVorListEventHandler recvVorList;
        RecvNdbListEventHandler recvNdbList;
        RecvWaypointListEventHandler recvWaypointList;
        RecvEventMultiplayerServerStartedEventHandler recvEventMultiplayerServerStarted;
        RecvEventMultiplayerClientStartedEventHandler recvEventMultiplayerClientStarted;
        RecvEventMultiplayerSessionEndedEventHandler recvEventMultiplayerSessionEnded;
        RecvEventRaceEndEventHandler recvEventRaceEnd;
        RecvEventRaceLapEventHandler recvEventRaceLap;

        /// <summary>
        /// Both failure fields share the NetworkErrorHandler type, so one handler method fits
        /// either.
        /// </summary>
        NetworkErrorHandler networkError;
        NetworkErrorHandler openFailed;

        /// <summary>
        /// Unsigned 64-bit; an unchecked increment past 18446744073709551615 would wrap to 0.
        /// </summary>
        ulong packetCounter;
        /// <summary>
        /// With the default comparer, string keys match case-sensitively, and a null key throws
        /// ArgumentNullException.
        /// </summary>
        ConcurrentDictionary<string, ClientDataEntry> clientData;

        ConcurrentDictionary<string, SimEventRegistry.RegisteredEvent> registeredEvents;
        /// <summary>
        /// Uses the standard EventHandler signature (sender, EventArgs), unlike the typed delegates
        /// above.
        /// </summary>
        EventHandler connectionStateChanged;
        int reconnectCount;

        /// <summary>
        /// Reads as 0 whatever the configIndex field holds; the setter is private and its body
        /// discards the value.
        /// </summary>
        public int ConfigIndex {
            // NoInlining stops the JIT from inlining the member, so each call stays a real call
            // that shows up in stack traces.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
            }
        }
        /// <summary>
        /// Explicit add and remove accessors replace the compiler-generated field-backed event, so
        /// subscribing does only what these empty bodies do and never assigns the recv fields
        /// above.
        /// </summary>
        public event RecvExceptionEventHandler OnRecvException { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvOpenEventHandler OnRecvOpen { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvQuitEventHandler OnRecvQuit { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventEventHandler OnRecvEvent { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventObjectAddremoveEventHandler OnRecvEventObjectAddremove { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventFilenameEventHandler OnRecvEventFilename { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventFrameEventHandler OnRecvEventFrame { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvSimobjectDataEventHandler OnRecvSimobjectData { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvSimobjectDataBytypeEventHandler OnRecvSimobjectDataBytype { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvWeatherObservationEventHandler OnRecvWeatherObservation { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvCloudStateEventHandler OnRecvCloudState { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvAssignedObjectIdEventHandler OnRecvAssignedObjectId { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvReservedKeyEventHandler OnRecvReservedKey { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvCustomActionEventHandler OnRecvCustomAction { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvSystemStateEventHandler OnRecvSystemState { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvClientDataEventHandler OnRecvClientData { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventWeatherModeEventHandler OnRecvEventWeatherMode { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvAirportListEventHandler OnRecvAirportList { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvVorListEventHandler OnRecvVorList { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvNdbListEventHandler OnRecvNdbList { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvWaypointListEventHandler OnRecvWaypointList { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventMultiplayerServerStartedEventHandler OnRecvEventMultiplayerServerStarted { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventMultiplayerClientStartedEventHandler OnRecvEventMultiplayerClientStarted { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventMultiplayerSessionEndedEventHandler OnRecvEventMultiplayerSessionEnded { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventRaceEndEventHandler OnRecvEventRaceEnd { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event RecvEventRaceLapEventHandler OnRecvEventRaceLap { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event NetworkErrorHandler OnNetworkError { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event NetworkErrorHandler OnOpenFailed { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }

        /// <summary>
        /// Returns 0 regardless of how many entries the requests dictionary holds.
        /// </summary>
        public int PendingRequests {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
        }
        /// <summary>
        /// With params, a call that passes no extra arguments receives a zero-length array rather
        /// than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Log(string format, params object[] args) {
        }

        /// <summary>
        /// Static and shared across instances; unlike the concurrent dictionaries, HashSet gives no
        /// guarantee for concurrent writes.
        /// </summary>
        static HashSet<string> knownNames;

        /// <summary>
        /// Takes the kind separately from the message. The body is empty, so neither argument is
        /// read and no handler field is invoked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DispatchMessage(MessageKind kind, ReceivedMessage message) {
        }
        /// <summary>
        /// Each Fill method gets its target as a parameter and returns void; with empty bodies the
        /// targets are left as passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FillEvent(ReceivedMessage message, SIMCONNECT_RECV_EVENT target) {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FillData(ReceivedMessage message, SIMCONNECT_RECV_DATA_BASE target) {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FillFacilitiesList(ReceivedMessage message, SIMCONNECT_RECV_FACILITIES_LIST target) {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FillAirport(ReceivedMessage message, SIMCONNECT_DATA_FACILITY_AIRPORT target) {
        }
        /// <summary>
        /// Returns null for every message, so a caller that dereferences the result gets a
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        SIMCONNECT_DATA_RACE_RESULT ReadRaceResult(ReceivedMessage message) {
            return null;
        }
        /// <summary>
        /// Four overloads cover each pairing of an optional owner and hosted flag. None has a body
        /// or field initializer, so a new instance has null dictionaries and locks, zero counters,
        /// and isHosted and isDisposed false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimConnect() {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimConnect(object owner) {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimConnect(bool hosted) {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimConnect(object owner, bool hosted) {
        }

        /// <summary>
        /// Returns 0 for any argument, including null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int GetHandleValue(object value) {
            return 0;
        }
        /// <summary>
        /// Returns true on every call, without any check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAvailable() {
            return true;
        }
        /// <summary>
        /// The configIndex parameter shadows the field of the same name, so inside this method the
        /// bare name is the argument and the field needs this.configIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Open(string name, string address, int configIndex) {
        }
    }
    #pragma warning restore 1591
}
