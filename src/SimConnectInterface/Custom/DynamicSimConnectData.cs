/*
 * Declares three client data object types, each bound to a name through ClientDataStruct, and an
 * abstract base that holds the state of one dynamic data item. That state covers registration
 * flags, names, index, size, offset and epsilon, mostly through get/set wrappers over private
 * fields.
 */
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// The FIP and aircraft types pass DynamicCreate = false, while the control type leaves that
    /// argument out and keeps the attribute's default.
    /// </summary>
    [ClientDataStruct("IXROREN_SC_DYN_FIP", DynamicCreate = false)]
    internal class DynamicSimConnectDataFIP : DynamicSimConnectDataObject { }

    [ClientDataStruct("IXROREN_SC_DYN_AIRCRAFT", DynamicCreate = false)]
    internal class DynamicSimConnectDataAircraft : DynamicSimConnectDataObject { }

    [ClientDataStruct("IXROREN_SC_DYN_CONTROL")]
    internal class DynamicSimConnectDataControl : DynamicSimConnectDataObject { }

    /// <summary>
    /// Inherits DataItemDataBase and implements the attribute and bound item interfaces, so derived
    /// items can be treated through either interface.
    /// </summary>
    internal abstract class DynamicSimConnectDataItemBase : DataItemDataBase, IDataItemAttributeBase, IDataItemBoundBase
    {
        private bool _IsKnownToSim = false;
        private bool _IsRegistered = false;
        private bool _IsString = false;
        private string _ItemName = null;

        private string _DatumName = null;

        private string _UnitsName = null;

        private int _ItemIndex = 0;
        private int _ItemSize = 0;
        private float _ItemEpsilon = 0;
        private int _ItemOffset = 0;
        private string _ItemID = null;
        private bool _IsFixedSize = false;

        public bool IsKnownToSim { get => _IsKnownToSim; set => _IsKnownToSim = value; }
        public bool IsRegistered { get => _IsRegistered; set => _IsRegistered = value; }
        public bool IsString { get => _IsString; set => _IsString = value; }
        public string DataItemName { get => _ItemName; set => _ItemName = value; }
        public string DatumName { get => _DatumName; set => _DatumName = value; }
        /// <summary>
        /// Reads and writes the inherited Units member, so a value set through UnitsName is seen
        /// through Units and the reverse.
        /// </summary>
        public string UnitsName { get => Units; set => Units = value; }
        public int ItemIndex { get => _ItemIndex; set => _ItemIndex = value; }
        public int ItemSize { get => _ItemSize; set => _ItemSize = value; }
        public float ItemEpsilon { get => _ItemEpsilon; set => _ItemEpsilon = value; }
        public int ItemOffset { get => _ItemOffset; set => _ItemOffset = value; }
        /// <summary>
        /// Forwards to DatumName, so both always hold the same value, and only derived classes can
        /// set ID.
        /// </summary>
        public string ID { get => DatumName; protected set => DatumName = value; }
        public bool IsFixedSize { get => _IsFixedSize; set => _IsFixedSize = value; }

        /// <summary>
        /// Leaves every field at its initializer value: false, null or zero.
        /// </summary>
        protected DynamicSimConnectDataItemBase()
        {
        }
    }
}
