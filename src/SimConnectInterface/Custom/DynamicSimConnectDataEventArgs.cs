using System.ComponentModel;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface.Helpers;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// The change of an item of a dynamic data object, raised when an update ends.
    /// </summary>
    internal sealed class DynamicSimConnectDataEventArgs : HandledEventArgs, ISimConnectDataEventArgs
    {
        public string id;
        public string name;
        public string units;
        public object value;
        public object oldValue;

        public object NewValue => value;
        public object OldValue => oldValue;
        public bool Immediate => false;
        public string Name => id;
        public ulong CreationTime { get; } = EnvironmentEx.TickCount64;
    }
}
