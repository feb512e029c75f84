/*
 * Shared numeric identifiers for SimConnect definitions and the user's object.
 */
namespace IXROREN.neXt.SimConnect
{
    public class Constants
    {
        /// <summary>
        /// uint.MaxValue (4294967295) marks a definition ID that is not registered.
        /// </summary>
        public const uint DEFINE_ID_NOTREGISTERED = uint.MaxValue;
        public const uint SIMCONNECT_OBJECT_ID_USER = 0;
    }
}
