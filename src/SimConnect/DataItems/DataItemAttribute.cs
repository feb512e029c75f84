/*
 * Defines an attribute for fields or properties that takes an offset, optionally with a size. Its
 * parameterless constructor is private, so every use must supply an offset.
 */
namespace IXROREN.neXt.SimConnect.DataItems
{
    using IXROREN.neXt.SimConnect.Interfaces;
    using System;
    using System.Runtime.CompilerServices;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    internal class DataItemAttribute : DataItemAttributeBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataItemAttribute()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataItemAttribute(int offset)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataItemAttribute(int offset, int size)
        {
        }
    }
}
