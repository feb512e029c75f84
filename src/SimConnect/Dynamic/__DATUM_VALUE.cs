/*
 * Holds one datum value as an untyped object together with a 16-bit offset, both public fields
 * read and written directly.
 */
using System;
using System.ComponentModel;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnect.Licensing;

namespace IXROREN.neXt.SimConnect.Dynamic
{
    #region Datum Service Attributes
    [LicenseProvider(typeof(SimConnectLicenseProvider))]
    internal class __DATUM_VALUE
    {
        #region Public Fields

        /// <summary>
        ///   Maps to SimConnect datum. </summary>
        public object M_VALUE;
        /// <summary>
        /// Int16 limits the offset to -32768 through 32767, narrower than the int offset on the
        /// attribute base.
        /// </summary>
        public Int16 ItemOffset;
        #endregion Public Fields

        #region Constructor
        public __DATUM_VALUE(ISimConnectDynamic dynamic, Int16 iOfs_)
        {
        }
        #endregion Constructor
    }
    #endregion Datum Service Attributes
}
