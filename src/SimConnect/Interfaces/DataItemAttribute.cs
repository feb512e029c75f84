/*
 * Describes how a field or property maps to a simulation variable. It carries a datum name,
 * optionally a units name, and either an epsilon or an item size, both stored in the base class.
 * The overloads cover name alone, name and units, name with units and epsilon, and name with size.
 */
using System;
using System.Runtime.CompilerServices;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DataItemAttribute : DataItemAttributeBase, IDataItemBoundBase
    {
        public string DatumName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string UnitsName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Leaves every value at its default, so names and sizes must come from named property
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataItemAttribute()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataItemAttribute(string datumName, string unitsName)
        {
            DatumName = datumName;
            UnitsName = unitsName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataItemAttribute(string datumName, string unitsName, float itemEpsilon)
        {
            DatumName = datumName;
            UnitsName = unitsName;
            ItemEpsilon = itemEpsilon;
        }

        /// <summary>
        /// UnitsName stays null with this overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataItemAttribute(string datumName, int itemSize)
        {
            DatumName = datumName;
            ItemSize = itemSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataItemAttribute(string datumName)
        {
            DatumName = datumName;
        }
    }
}
