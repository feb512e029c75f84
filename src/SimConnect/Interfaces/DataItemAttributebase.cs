/*
 * Holds the per-item settings shared by DataItemAttribute and ClientDataItemAttribute: index,
 * size, epsilon, offset and a fixed-size flag. Each is a plain settable property that defaults to
 * zero or false.
 */
using System;
using System.Runtime.CompilerServices;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    public abstract class DataItemAttributeBase : Attribute, IDataItemAttributeBase
    {
        public int ItemIndex { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int ItemSize { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public float ItemEpsilon { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// No constructor here sets ItemOffset or IsFixedSize, so they start at 0 and false.
        /// </summary>
        public int ItemOffset { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool IsFixedSize { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DataItemAttributeBase()
        {
        }
    }
}
