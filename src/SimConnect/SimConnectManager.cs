/*
 * Holds process-wide settings for SimConnect clients: a packet size limit, a table of protocol
 * versions per SimConnectMode, and two counters that hand out request and notification group IDs.
 * The static constructor fills in the defaults once, before any member is first used, and writes
 * any exception it hits to Trace instead of letting it escape. The factory methods return a new
 * connection or dynamic data object on each call. AddVersion, SetSimConnectVersion and
 * GetSimConnectVersion share the version table under a lock on the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnect
{
    [LicenseProvider(typeof(Licensing.ManagerLicenseProvider))]
    public static class SimConnectManager
    {
        /// <summary>
        /// Assigned from CreateObject, which returns null, so logger stays null and the
        /// null-conditional call in LogStartup writes nothing.
        /// </summary>
        static ILog logger;
        static int requestCounter;
        static int groupCounter;
        static int m_iDispatch;
        static ulong enregistrementHorodatage;
        /// <summary>
        /// Public, so callers can read or write it directly as well as through SetMaxPacketize and
        /// GetMaxPacketSize; the static constructor sets it to 8192.
        /// </summary>
        public static int MaxPacketSize;
        /// <summary>
        /// Also serves as the lock object for every read and write, so it must be non-null before
        /// AddVersion or GetSimConnectVersion runs.
        /// </summary>
        static Dictionary<SimConnectMode, Version> simConnectVersions;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SimConnectManager()
        {
            Initialize();
            try
            {
                logger = (ILog)CreateObject(GetResource(36));
                requestCounter = 0;
                m_iDispatch = 0;
                MaxPacketSize = 8192;
                enregistrementHorodatage = GetTimestamp();
                // Must exist before the AddVersion calls below, because AddVersion locks on it;
                // locking on null throws ArgumentNullException, which the catch would absorb,
                // leaving the table null.
                simConnectVersions = new Dictionary<SimConnectMode, Version>();
                AddVersion(SimConnectMode.FSX, new Version(10, 0, 61259, 0));
                AddVersion(SimConnectMode.FSXSE, new Version(10, 0, 61259, 0));
                AddVersion(SimConnectMode.P3D2, new Version(10, 0, 61259, 0));
                AddVersion(SimConnectMode.P3D3, new Version(10, 0, 61259, 0));
                AddVersion(SimConnectMode.P3D4, new Version(10, 0, 61259, 0));
                AddVersion(SimConnectMode.FSW, new Version(1, 2, 62650, 0));
                // Runs after MaxPacketSize is assigned, so the startup message reports 8192.
                LogStartup(LogLevel.Info);
            }
            catch (Exception exc)
            {
                // The exception is not rethrown, so type initialization still completes, and any
                // field not yet assigned keeps its default value.
                WriteLog(Combine(GetResource(76), exc.ToString()));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMinumLogLevel(LogLevel minLogLevel)
        {
            LogManager.MinimumLevel = minLogLevel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISimConnect CreateSimConnectConnectionObject(object syncObject = null)
        {
            ISimConnect retVal;
            // syncObject defaults to null and is passed unchanged to the new connection; each call
            // builds a separate instance.
            retVal = new IXROREN.neXt.SimConnectInterface.SimConnect(syncObject);
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISimConnectDynamic CreateSimConnectDataObject()
        {
            ISimConnectDynamic retVal;
            retVal = new IXROREN.neXt.SimConnectInterface.Custom.DynamicSimConnectDataObject();
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISimConnectDynamic CreateSimConnectDataStructure()
        {
            ISimConnectDynamic retVal;
            retVal = new IXROREN.neXt.SimConnectInterface.Custom.DynamicSimConnectDataStructure();
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint GetRequestID()
        {
            // Increment returns the new value, so the first ID is 1. After int.MaxValue the
            // counter wraps to int.MinValue, which an unchecked cast turns into 2147483648.
            return (uint)Interlocked.Increment(ref requestCounter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint GetNotificationGroupID()
        {
            // This counter runs independently of requestCounter, so a request ID and a group ID
            // can hold the same number.
            return (uint)Interlocked.Increment(ref groupCounter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMaxPacketize(int maxSize)
        {
            // No range check is made, so zero or a negative size is stored as given.
            MaxPacketSize = maxSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetMaxPacketSize()
        {
            return MaxPacketSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSimConnectVersion(SimConnectMode mode, Version version)
        {
            // Replaces any existing entry for mode, so this can override the defaults set in the
            // static constructor.
            AddVersion(mode, version);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Version GetSimConnectVersion(SimConnectMode mode)
        {
            lock (simConnectVersions)
            {
                // Returns null when mode has no entry; the lock keeps this read from overlapping a
                // concurrent AddVersion.
                return simConnectVersions.TryGetValue(mode, out Version version) ? version : null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsReady(int d)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Idle()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ResolveType(RuntimeTypeHandle d)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TouchType(Type d)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResource(int d)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateObject(object d)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ulong GetTimestamp()
        {
            // Ticks is never negative, so the cast to ulong keeps the value unchanged.
            return (ulong)DateTime.UtcNow.Ticks;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddVersion(SimConnectMode mode, object d)
        {
            lock (simConnectVersions)
            {
                // The cast throws InvalidCastException when d is not a Version; a null d is stored
                // as a null entry; the indexer overwrites rather than throwing on a duplicate
                // mode.
                simConnectVersions[mode] = (Version)d;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogStartup(LogLevel value)
        {
            // The message is passed as a lambda, so the string is built only if the logger
            // evaluates it.
            logger?.Log(value, () => "SimConnectManager started, max packet size " + MaxPacketSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Combine(object d, object e)
        {
            // string.Concat treats null arguments as empty, so the constructor's error line still
            // carries the exception text even when GetResource returns null.
            return string.Concat(d, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLog(object d)
        {
            // Goes to the registered Trace listeners and does not depend on logger, so it still
            // works when logger is null.
            Trace.WriteLine(d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckPrimary()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckSecondary()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckFlag()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Transform(object d)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreEqual(object d, object e)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Query(object d)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Record(object d)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Compare(object d, object e)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WaitFor(object d, ulong timePoint)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Instantiate(object d, object e)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Apply(object d, object e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Compute(object d, object e, object i)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Store(object d, object e)
        {
        }
    }
}
