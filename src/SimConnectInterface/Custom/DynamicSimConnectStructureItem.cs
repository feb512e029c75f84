/*
 * Exposes a structure-shaped data item through the dynamic SimConnect data item interface and
 * through the DataItemDataBase accessors GetVal, SetVal and FieldType. Every getter here yields
 * its type's default (null, zero or false). The setters, SetVal, UpdateValue and ForceUpdate keep
 * nothing, so a value written is not read back.
 */
using System;
using System.Collections.Concurrent;
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    internal class DynamicSimConnectStructureItem : DataItemDataBase, IDynamicSimConnectDataItem
    {
        static ILog logger = LogManager.GetLogger("DynamicConnectStructureItem");
        IDynamicSimConnectDataItem parent;
        ISimConnectDynamicInternal container;

        /// <summary>
        /// Initializes the <see cref="DynamicSimConnectStructureItem"/> class.
        /// </summary>
        public DynamicSimConnectStructureItem(IDynamicSimConnectDataItem parent, ISimConnectDynamicInternal container)
        {
            
        }

        public object OldValue
        {
            get { return default(object); }
        }

        public ISimConnectDynamic Parent
        {
            get { return default(ISimConnectDynamic); }
        }

        public object Value
        {
            get { return default(object); }
        }

        /// <summary>
        /// Ignores obj and yields null for any target object, so a read through the base accessor
        /// gets no value.
        /// </summary>
        public override object GetVal(object obj)
        {
            return default(object);
        }

        /// <summary>
        /// Discards both arguments; a later GetVal or Value read still yields null.
        /// </summary>
        public override void SetVal(object obj, object val)
        {
            
        }

        public void UpdateValue(object val, bool markDirty = true)
        {
            
        }

        /// <summary>
        /// Reads as 0 whatever was assigned, so a value scaled by it comes out as zero.
        /// </summary>
        public double CorrectionFactor
        {
            get { return 0d; }
            set
            {
                
            }
        }

        public string DatumName
        {
            get { return default(string); }
        }

        public string ID
        {
            get { return default(string); }
        }

        /// <summary>
        /// The index, offset and size properties all read 0 after any assignment, for example
        /// ItemSize = 8 still reads 0.
        /// </summary>
        public short InternalIndex
        {
            get
            {
                return default(short);
            }
            set
            {
                
            }
        }

        public bool IsFixedSize
        {
            get { return default(bool); }
            set
            {
                
            }
        }

        public float ItemEpsilon
        {
            get { return default(float); }
            set
            {
                
            }
        }

        public int ItemIndex
        {
            get { return default(int); }
            set
            {
                
            }
        }

        public int ItemOffset
        {
            get { return default(int); }
            set
            {
                
            }
        }

        public int ItemSize
        {
            get { return default(int); }
            set
            {
                
            }
        }

        public string UnitsName
        {
            get { return default(string); }
        }

        /// <summary>
        /// Yields null, so a caller asking for the field's type gets no Type.
        /// </summary>
        public override Type FieldType
        {
            get { return default(Type); }
        }

        /// <summary>
        /// Always false here, matching Value and OldValue both being null.
        /// </summary>
        public bool HasChanged
        {
            get { return default(bool); }
        }

        /// <summary>
        /// Declared for the interface; nothing in this class raises it.
        /// </summary>
        public event EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs> ValueChanged;

        public void ForceUpdate()
        {
            
        }
    }
}
