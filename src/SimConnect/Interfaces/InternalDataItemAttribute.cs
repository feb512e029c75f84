using System;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// Attribut zur Kennzeichnung eines simulatorinternen Datenobjektes während der Compilezeit
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]  //Fields & Properties
    internal class InternalDataItemAttribute : DataItemAttributeBase
    {
        /// <summary>
        /// Private, so every use of the attribute must supply an item index.
        /// </summary>
        private InternalDataItemAttribute()
        {
        }
        /// <summary>
        /// Attribut zur Kennzeichnung eines simulatorinternen Datenobjektes während der Compilezeit
        /// </summary>
        /// <param name="itemIndex">DatenobjektIndex von 0-n</param>
        public InternalDataItemAttribute(int itemIndex) { ItemIndex = itemIndex; }
        /// <summary>
        /// Attribut zur Kennzeichnung eines simulatorinternen Datenobjektes während der Compilezeit
        /// </summary>
        /// <param name="itemIndex">DatenobjektIndex von 0-n</param>
        /// <param name="itemSize">ItemGröße in byte</param>
        public InternalDataItemAttribute(int itemIndex, int itemSize) { ItemIndex = itemIndex; ItemSize = itemSize; }

    }



}
