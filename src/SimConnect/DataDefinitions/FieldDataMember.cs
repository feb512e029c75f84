/*
 * Provides the DataMember subclass built from an attribute and a FieldInfo. GetValue and FieldType
 * return null, and SetValue leaves the target unchanged.
 */
namespace IXROREN.neXt.SimConnect.DataDefinitions
{
    using IXROREN.neXt.SimConnect.Interfaces;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class FieldDataMember : DataMember
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FieldDataMember(DataItemAttributeBase attribute, FieldInfo field)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object target)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object target, object value)
        {
        }

        public override Type FieldType { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        /// <summary>
        /// Declared as object rather than FieldInfo, so reading it as field metadata needs a cast.
        /// </summary>
        public object Field;
    }
}
