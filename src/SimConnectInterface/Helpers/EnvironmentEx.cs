using System;
using System.Runtime.InteropServices;

namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    public static class EnvironmentEx
    {
        private static bool Is32Bit;

        /// <summary>
        /// GetTickCount64 gives milliseconds since system start. Unlike the 32-bit GetTickCount, it
        /// does not wrap after about 49.7 days. It exists only on Windows Vista and later.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetTickCount64")]
        private static extern UInt64 GetTickCount64Call();
        static EnvironmentEx()
        {
        }

        private static ulong GetTickCount64()
        {
            return 0uL;
        }

        public static TimeSpan UpTime
        {
            get
            {
                return TimeSpan.Zero;
            }
        }

        public static ulong TickCount64
        {
            get
            {
                return 0;
            }
        }

        public static ulong TickCount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Signed counterpart of TickCount64, for callers that do arithmetic in long.
        /// </summary>
        public static long TickCountLong
        {
            get
            {
                return 0;
            }
        }

        public static string WindowsVersion
        {
            get
            {
                return null;
            }
        }

        public static bool IsWindows10
        {
            get
            {
                return true;
            }
        }
    }
}
