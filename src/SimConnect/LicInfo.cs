/*
 * Pairs a licence's raw bytes with its hash string.
 */
namespace IXROREN.neXt.SimConnect
{
    internal class LicInfo
    {
        internal byte[] LicenseData;
        internal string LicHash;
    }
}
