/*
 * Checks the process-wide settings and helpers around SimConnectManager: id counters, SimConnect
 * versions per mode, packet size and log level. It also covers the EnvironmentEx, SmartLock and
 * hex helpers. The class belongs to the "global settings" collection, and xUnit never runs tests
 * of one collection in parallel, so changes to shared static state do not overlap. Each test that
 * changes a setting restores it in finally.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface.Helpers;
using Xunit;

namespace IXROREN.neXt.SimConnect.Tests
{
    /// <summary>
    /// Job 15: SimConnectManager's ids, packet size, versions and log level, and the helpers.
    /// </summary>
    [Collection("global settings")]
    public class ManagerTests
    {
        [Fact]
        public void ManagerHandsOutIdsAndKeepsSettings()
        {
            // Ids grow from call to call; other tests may draw ids in between, so only the order
            // is checked.
            uint request = SimConnectManager.GetRequestID();
            Assert.True(SimConnectManager.GetRequestID() > request);
            uint group = SimConnectManager.GetNotificationGroupID();
            Assert.True(SimConnectManager.GetNotificationGroupID() > group);

            Assert.Equal(new Version(10, 0, 61259, 0), SimConnectManager.GetSimConnectVersion(SimConnectMode.FSXSE));
            Assert.Equal(new Version(1, 2, 62650, 0), SimConnectManager.GetSimConnectVersion(SimConnectMode.FSW));
            // A version that is set comes back as given; XPLANE, never set here, returns null.
            SimConnectManager.SetSimConnectVersion(SimConnectMode.DCS, new Version(2, 1, 3, 4));
            Assert.Equal(new Version(2, 1, 3, 4), SimConnectManager.GetSimConnectVersion(SimConnectMode.DCS));
            Assert.Null(SimConnectManager.GetSimConnectVersion(SimConnectMode.XPLANE));

            int size = SimConnectManager.GetMaxPacketSize();
            try
            {
                // SetMaxPacketize, the MaxPacketSize property and GetMaxPacketSize all read and
                // write the same value; the old size is restored in finally.
                SimConnectManager.SetMaxPacketize(4096);
                Assert.Equal(4096, SimConnectManager.MaxPacketSize);
                SimConnectManager.MaxPacketSize = 2048;
                Assert.Equal(2048, SimConnectManager.GetMaxPacketSize());
            }
            finally
            {
                SimConnectManager.SetMaxPacketize(size);
            }
        }

        [Fact]
        public void IdsStayDistinctAcrossThreads()
        {
            var ids = new ConcurrentBag<uint>();
            // All 2000 ids drawn from many threads must differ, so the counter never hands out one
            // id twice under contention.
            Parallel.For(0, 2000, i => ids.Add(SimConnectManager.GetRequestID()));
            Assert.Equal(2000, ids.Distinct().Count());
        }

        [Fact]
        public void LogLevelDropsLowerMessages()
        {
            var written = new StringWriter();
            var listener = new TextWriterTraceListener(written);
            Trace.Listeners.Add(listener);
            try
            {
                ILog log = LogManager.GetLogger("level test");
                // With Warn as the minimum, Log returns false for Info and writes nothing, but
                // true for Error. The format "kept {0}" with "error" gives "kept error".
                SimConnectManager.SetMinumLogLevel(LogLevel.Warn);
                Assert.False(log.Log(LogLevel.Info, () => "dropped info"));
                Assert.True(log.Log(LogLevel.Error, () => "kept {0}", null, "error"));
                SimConnectManager.SetMinumLogLevel(LogLevel.Trace);
                // WriteInfo is written once the minimum is lowered to Trace.
                log.WriteInfo("kept info");
                // Flushed so that buffered text is in the StringWriter before it is read.
                listener.Flush();
                string text = written.ToString();
                Assert.DoesNotContain("dropped info", text);
                Assert.Contains("kept error", text);
                Assert.Contains("kept info", text);
            }
            finally
            {
                SimConnectManager.SetMinumLogLevel(LogLevel.Info);
                Trace.Listeners.Remove(listener);
            }
        }

        [Fact]
        public void EnvironmentReportsTheRunningSystem()
        {
            // Uptime is compared only where /proc/uptime exists, allowing five seconds either way.
            if (File.Exists("/proc/uptime"))
            {
                double uptime = double.Parse(File.ReadAllText("/proc/uptime").Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
                Assert.InRange(EnvironmentEx.UpTime.TotalSeconds, uptime - 5, uptime + 5);
            }
            Assert.True(EnvironmentEx.TickCount64 > 0);
            ulong low = EnvironmentEx.TickCount;
            // The difference between the 64-bit and 32-bit counts, taken mod 2^32, must be at most
            // 100, so TickCount matches the low 32 bits of TickCount64 read a moment apart.
            Assert.InRange((EnvironmentEx.TickCount64 - low) % 0x100000000UL, 0UL, 100UL);
            Assert.Equal(Environment.OSVersion.VersionString, EnvironmentEx.WindowsVersion);
            Assert.Equal(Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 10, EnvironmentEx.IsWindows10);
        }

        [Fact]
        public void SmartLockExcludesOtherThreads()
        {
            var smartLock = new SmartLock("test");
            int inside = 0, most = 0;
            // Eight parallel bodies each sleep inside the lock; the highest number inside at once
            // must be 1.
            Parallel.For(0, 8, i => smartLock.Lock(() =>
            {
                most = Math.Max(most, Interlocked.Increment(ref inside));
                Assert.True(smartLock.IsLocked);
                Thread.Sleep(5);
                Interlocked.Decrement(ref inside);
            }));
            Assert.Equal(1, most);
            Assert.False(smartLock.IsLocked);
            // A nested Lock on the same thread returns the inner value instead of blocking.
            Assert.Equal(42, smartLock.Lock(() => smartLock.Lock(() => 42)));
            Assert.Equal("x", SmartLock.FuncInvoke(() => "x"));
        }

        [Fact]
        public void HexHelpersFormatNumbersAndBytes()
        {
            // The digit count follows the type: uint and int give eight, ushort gives four, in
            // upper case after 0x; -1 shows as its 32-bit pattern.
            Assert.Equal("0xF0000001", 0xF0000001u.ToHexString());
            Assert.Equal("0xFFFFFFFF", (-1).ToHexString());
            Assert.Equal("0x00FF", ((ushort)255).ToHexString());
            // HexDump with four bytes per row: each row gives a four-digit offset, the bytes in
            // hex, then a text column; the short last row is padded so that column lines up.
            string dump = new byte[] { 0x41, 0x00, 0x42, 0x7F, 0x43 }.HexDump(4);
            Assert.Equal("0000: 41 00 42 7F A.B." + Environment.NewLine + "0004: 43          C" + Environment.NewLine, dump);
        }

        
    }
}
