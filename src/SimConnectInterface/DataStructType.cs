/*
 * Four structure kinds valued 0 to 3; Count equals 4, their number.
 */
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface
{
    internal enum DataStructType
    {
        Predefined,
        SubObject,
        SimObject,
        Client,
        Count
    }
}
