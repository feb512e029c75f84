/*
 * Reports milliseconds since system start and a few facts about the OS version. Every tick
 * property reads through one private method. On NT 6 and later that method calls the kernel32
 * GetTickCount64 function; elsewhere it scales the Stopwatch timestamp down to milliseconds.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    public static class EnvironmentEx
    {
        private static bool Is32Bit;

        [DllImport("Kernel32.dll", EntryPoint = "GetTickCount64")]
        private static extern UInt64 GetTickCount64Call();
        static EnvironmentEx()
        {
            // A 4-byte pointer means the process runs as 32-bit.
            Is32Bit = IntPtr.Size == 4;
        }

        private static ulong GetTickCount64()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
            {
                return GetTickCount64Call();
            }
            // Elsewhere the monotonic clock behind Stopwatch also counts from system start.
            return (ulong)(Stopwatch.GetTimestamp() / (Stopwatch.Frequency / 1000));
        }

        public static TimeSpan UpTime
        {
            get
            {
                return TimeSpan.FromMilliseconds(GetTickCount64());
            }
        }

        public static ulong TickCount64
        {
            get
            {
                return GetTickCount64();
            }
        }

        public static ulong TickCount
        {
            get
            {
                // Keeps only the low 32 bits, so the value wraps to zero about every 49.7 days;
                // for example, 0x100000005 becomes 5.
                return GetTickCount64() & 0xFFFFFFFFuL;
            }
        }

        public static long TickCountLong
        {
            get
            {
                return (long)GetTickCount64();
            }
        }

        public static string WindowsVersion
        {
            get
            {
                return Environment.OSVersion.VersionString;
            }
        }

        public static bool IsWindows10
        {
            get
            {
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 10;
            }
        }
    }
}
