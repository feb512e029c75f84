namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    /// <summary>
    /// Extension helpers that render unsigned, signed and 16-bit integers, and byte buffers, as hex
    /// text.
    /// </summary>
    internal static class FrameworkElementExtensions
    {
        static FrameworkElementExtensions()
        {
        }

        public static string ToHexString(this uint num)
        {
            return null;
        }
        public static string ToHexString(this int num)
        {
            return null;
        }
        public static string ToHexString(this ushort num)
        {
            return null;
        }
        /// <summary>
        /// By default a dump prints 16 bytes per line, starting from the first byte.
        /// </summary>
        public static string HexDump(this byte[] bytes, int bytesPerLine = 16, int startIndex = 0)
        {
            return null;
        }
    }
}
