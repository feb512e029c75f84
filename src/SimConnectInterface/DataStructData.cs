using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface
{
    /// <summary>
    /// Pairs one mapped member with its data type and offset from the attribute, with
    /// reflection-based access supplied by subclasses.
    /// </summary>
    internal abstract class DataItemDataBase
    {
        public IXROREN.neXt.SimConnect.Interfaces.IDataItemAttributeBase dia;
        public SIMCONNECT_DATATYPE DatumType;
        public int Offset;
        /// <summary>
        /// The simulator's datum name and units of this item.
        /// </summary>
        public string Name;
        public string Units;
        public SIMCONNECT_DATATYPE DataType => DatumType;
        /// <summary>
        /// Holds the tick count of the most recent MarkDirty call, or 0 when clean; IsDirty depends
        /// only on this being positive.
        /// </summary>
        private System.Int64 dirtyTicks;
        public abstract Type FieldType { get; }
        public abstract Object GetVal(Object obj);
        public abstract void SetVal(Object obj, Object val);

        public DataItemDataBase()
        {
        }
        /// <summary>
        /// Copies the offset, datum and units names once, so later changes to the attribute do not
        /// reach this item. DataStructureManager sets DatumType from the member's type.
        /// </summary>
        protected DataItemDataBase(IXROREN.neXt.SimConnect.Interfaces.IDataItemAttributeBase dia)
        {
            this.dia = dia;
            this.Offset = dia.ItemOffset;
            this.Name = (dia as IDataItemBoundBase)?.DatumName;
            this.Units = (dia as IDataItemBoundBase)?.UnitsName;
        }
        public void MarkDirty()
        {
            // Local time ticks are always positive, so any call leaves the item dirty until
            // MarkClean resets it.
            this.dirtyTicks = DateTime.Now.Ticks;
        }
        public void MarkClean()
        {
            this.dirtyTicks = 0L;
        }
        public bool IsDirty
        {
            get
            {
                return this.dirtyTicks > 0L;
            }
        }
    }

    internal class DataItemDataField : DataItemDataBase
    {
        public FieldInfo fi;
        public override Type FieldType
        {
            get
            {
                return fi.FieldType;
            }
        }

        public DataItemDataField(IXROREN.neXt.SimConnect.Interfaces.DataItemAttributeBase dia, FieldInfo fi) : base(dia)
        {
            this.fi = fi;
        }

        /// <summary>
        /// Reads the field from the given instance by reflection; a static field ignores obj.
        /// </summary>
        public override Object GetVal(Object obj)
        {
            return fi.GetValue(obj);
        }

        public override void SetVal(Object obj, Object val)
        {
            fi.SetValue(obj, val);
        }
    }

    internal class DataItemDataProperty : DataItemDataBase
    {
        public PropertyInfo pi;
        public override Type FieldType
        {
            get
            {
                return pi.PropertyType;
            }
        }

        public DataItemDataProperty(DataItemAttributeBase dia, PropertyInfo pi)
            : base(dia)
        {
            this.pi = pi;
        }

        public override Object GetVal(Object obj)
        {
            // The null index argument means only non-indexed properties can be mapped.
            return pi.GetValue(obj, null);
        }

        public override void SetVal(Object obj, Object val)
        {
            pi.SetValue(obj, val, null);
        }
    }

    internal class DataStructData
    {
        public Type type;
        public UInt32 eDefineID;
        public UInt32 eClientDataID;
        public bool DynamicCreate;
        public DataStructAttribute dsa;
        public List<DataItemDataBase> members;
        /// <summary>
        /// HOME for the definitions of dynamic data objects, FSX for [DataStruct] types.
        /// </summary>
        public DataOrigin Origin;
        /// <summary>
        /// The array count sent with a write; 0 sends one element.
        /// </summary>
        public int arrayCountConsensus;
        public string Name => type.Name;
        public Type Type => type;
        public Type Class => type;
        public UInt32 defineID => eDefineID;
    }

    /// <summary>
    /// A member that is kept by the library and not added to a simulator data definition.
    /// </summary>
    internal abstract class ManagedDataItemData : DataItemDataBase
    {
    }

    /// <summary>
    /// A bool member, which has no simulator data type of its own.
    /// </summary>
    internal abstract class BoolDataItemData : DataItemDataBase
    {
    }

    internal enum DataOrigin
    {
        FSX,
        HOME
    }
}
