/*
 * Defines the abstract base for one member of a data definition. Subclasses read and write a value
 * on a target object through GetValue and SetValue, and report the member's type through
 * FieldType.
 */
namespace IXROREN.neXt.SimConnect.DataDefinitions
{
    using IXROREN.neXt.SimConnect.Interfaces;
    using System;
    using System.Runtime.CompilerServices;

    internal abstract class DataMember
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataMember()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DataMember(IDataItemAttributeBase attribute)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Refresh()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public bool HasChanged()
        {
            // Returns true unconditionally, so any caller testing for change sees every member as
            // changed.
            return true;
        }

        /// <summary>
        /// The target is passed on each call, so one member instance is not tied to a single
        /// object.
        /// </summary>
        public abstract object GetValue(object target);
        public abstract void SetValue(object target, object value);
        public object Source;
        private long position;
        public int Index;
        public EJDDHAGMLKIMPAIHPFOIMMLEADCMPOKGNOEA Kind;
        public abstract Type FieldType { get; }
    }

    /// <summary>
    /// What kind of member a DataMember maps: a field or a property.
    /// </summary>
    internal enum EJDDHAGMLKIMPAIHPFOIMMLEADCMPOKGNOEA
    {
        Field,
        Property
    }
}
