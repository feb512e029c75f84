/*
 * Marks a class or struct as a data definition layout with a definition ID, a fixed size and a
 * dynamic-create flag. The class is unsealed, so ClientDataStructAttribute can extend it.
 */
using System;
using System.Runtime.CompilerServices;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class DataStructAttribute : Attribute
    {
        public uint DefinitionID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int FixedSize { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool DynamicCreate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Sets nothing, so values come from named arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataStructAttribute()
        {
        }
    }
}
