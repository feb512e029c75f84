/*
 * Marks a class or struct as the layout of a named client data area. It adds a client data name, a
 * read-only flag and a numeric client data ID to the definition ID, fixed size and dynamic-create
 * settings of DataStructAttribute.
 */
using System;
using System.Runtime.CompilerServices;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class ClientDataStructAttribute : DataStructAttribute
    {
        /// <summary>
        /// Because this constructor is private, an attribute written in source must name a client
        /// data area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ClientDataStructAttribute()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientDataStructAttribute(string szClientDataName)
        {
            ClientDataName = szClientDataName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientDataStructAttribute(string szClientDataName, bool bReadOnly)
        {
            ClientDataName = szClientDataName;
            IsReadOnly = bReadOnly;
        }

        public string ClientDataName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ClientName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool IsReadOnly { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// No constructor sets this, so it stays zero unless given as a named argument or assigned
        /// later.
        /// </summary>
        public uint ClientDataID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
