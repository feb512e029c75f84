/*
 * Provides the DataMember subclass built from an attribute and a PropertyInfo. GetValue and
 * FieldType return null, and SetValue does nothing with the target or value.
 */
namespace IXROREN.neXt.SimConnect.DataDefinitions
{
    using IXROREN.neXt.SimConnect.Interfaces;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class PropertyDataMember : DataMember
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDataMember(DataItemAttributeBase attribute, PropertyInfo property)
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

        /// <summary>
        /// Declared as object, not PropertyInfo, so reading it as property metadata needs a cast.
        /// </summary>
        public object Property;
        public override Type FieldType { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
    }
}
