/*
 * Internal calls to register or unregister a data object by uint request ID.
 */
using IXROREN.neXt.SimConnectInterface;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    internal interface ISimConnectInternal
    {

        void UnregisterDataObject(uint requestID);
        void RegisterDataObject(uint requestID, object dataInstance, bool temporary=false);
    }
}
