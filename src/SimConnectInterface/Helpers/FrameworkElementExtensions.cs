/*
 * Formats integers as fixed-width, 0x-prefixed hexadecimal and renders byte arrays as a hex dump
 * with an ASCII column.
 */
namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    internal static class FrameworkElementExtensions
    {
        static FrameworkElementExtensions()
        {
        }

        public static string ToHexString(this uint num)
        {
            return "0x" + num.ToString("X8");
        }
        public static string ToHexString(this int num)
        {
            // A negative int prints its two's-complement bits, so -1 gives 0xFFFFFFFF.
            return "0x" + num.ToString("X8");
        }
        public static string ToHexString(this ushort num)
        {
            return "0x" + num.ToString("X4");
        }
        public static string HexDump(this byte[] bytes, int bytesPerLine = 16, int startIndex = 0)
        {
            var dump = new System.Text.StringBuilder();
            for (int line = startIndex; line < bytes.Length; line += bytesPerLine)
            {
                // The last line may be short: 20 bytes at 16 per line give one full line, then a
                // line of 4 bytes whose missing columns are padded with three spaces each.
                int count = System.Math.Min(bytesPerLine, bytes.Length - line);
                // Offsets count from startIndex, not from the start of the array, and widen past
                // four digits above 0xFFFF.
                dump.Append((line - startIndex).ToString("X4")).Append(": ");
                for (int i = 0; i < bytesPerLine; i++)
                {
                    dump.Append(i < count ? bytes[line + i].ToString("X2") + " " : "   ");
                }
                for (int i = 0; i < count; i++)
                {
                    byte b = bytes[line + i];
                    dump.Append(b >= 0x20 && b < 0x7F ? (char)b : '.');
                }
                dump.AppendLine();
            }
            return dump.ToString();
        }
    }
}
