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
        /// Copies DatumType and Offset once, so later changes to the attribute do not reach this
        /// item.
        /// </summary>
        protected DataItemDataBase(IXROREN.neXt.SimConnect.Interfaces.IDataItemAttributeBase dia)
        {
            this.dia = dia;
            this.DatumType = dia.DatumType;
            this.Offset = dia.Offset;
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
    }
}
