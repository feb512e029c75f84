/*
 * Holds an ISimConnectDynamic object together with a short callback index, both set by the
 * constructor and kept as public mutable fields.
 */
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface.Custom;

internal class DynamicSimConnectCallback
{
    public ISimConnectDynamic CallbackObject;

    public short CallbackIndex;
    public DynamicSimConnectCallback(ISimConnectDynamic callbackObject, short callbackIndex)
    {
        CallbackObject = callbackObject;
        CallbackIndex = callbackIndex;
    }
}
