/*
 * Tags a field or property as one item of a client data block. Each constructor sets the item
 * index and at most one of size or epsilon, all stored in the inherited base properties.
 */
using System;
using System.Runtime.CompilerServices;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ClientDataItemAttribute : DataItemAttributeBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientDataItemAttribute(int itemIndex)
        {
            ItemIndex = itemIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientDataItemAttribute(int itemIndex, int itemSize)
        {
            ItemIndex = itemIndex;
            ItemSize = itemSize;
        }

        /// <summary>
        /// ItemSize keeps its default of zero with this overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientDataItemAttribute(int itemIndex, float fEpsilon)
        {
            ItemIndex = itemIndex;
            ItemEpsilon = fEpsilon;
        }
    }
}
