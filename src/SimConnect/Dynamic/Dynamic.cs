/*
 * Declares three empty client data structure classes and an abstract attribute base holding one
 * data item's metadata. Each structure class gets its name from a ClientDataStruct attribute, and
 * every class here carries the same license provider attribute. The base class keeps plain backing
 * fields with no validation, so any value a caller sets is stored as is.
 */
using System;
using System.ComponentModel;

using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnect.Attributes;
using IXROREN.neXt.SimConnect.Licensing;

namespace IXROREN.neXt.SimConnect.Dynamic
{
    #region Datum Service Attributes

    /// <summary>
    /// The name is two string literals joined at compile time into one constant, and DynamicCreate
    /// is set to false, as on the aircraft structure below.
    /// </summary>
    [ClientDataStruct(
        "IXROREN" + "_SC_DYN_FIP",
        DynamicCreate = false)]
    [LicenseProvider(typeof(SimConnectLicenseProvider))]
    internal class __DATSTR_FIP : __BASE_ClientDataStruct
    {
    }

    [ClientDataStruct(
        "IXROREN" + "_SC_DYN_AIRCRAFT",
        DynamicCreate = false)]
    [LicenseProvider(typeof(SimConnectLicenseProvider))]
    internal class __DATSTR_GBLVAR : __BASE_ClientDataStruct
    {
    }

    /// <summary>
    /// Unlike the two structures above, this one leaves DynamicCreate unset, so the attribute's own
    /// default applies.
    /// </summary>
    [ClientDataStruct(
        "IXROREN" + "_SC_DYN_CONTROL"
        )]
    [LicenseProvider(typeof(SimConnectLicenseProvider))]
    internal class __DATSTR_CONTRND : __BASE_ClientDataStruct
    {
    }
    #endregion Datum Service Attributes

    /// <summary>
    /// Only derived classes can be created, since the constructor is protected; the class itself
    /// adds no behaviour beyond storing what it is given.
    /// </summary>
    [LicenseProvider(typeof(SimConnectLicenseProvider))]
    internal abstract class __BASE_ATTRIB :
      CustomAttribute, IDataItemAttributeBase, IDataItemBoundBase
    {
        #region Member Variables
        /// <summary>
        /// All three flags start false; CSLinked reads and writes this field under a different
        /// name.
        /// </summary>
        private Boolean M_SimLinked = false;
        private Boolean M_Enabled = false;
        private Boolean M_EditMode = false;
        private string M_Description = "";
        private string M_DatumName = ""; //SimConnect datum name    
        private string M_UnitsName = ""; //SimConnect unit name
        /// <summary>
        /// Index, size, epsilon and offset start at zero until a caller sets them.
        /// </summary>
        private int M_ItemIndex;
        private int M_ItemSize;
        private float M_ItemEpsilon;
        private int M_ItemOffset;
        private string M_ID = "";
        /// <summary>
        /// Starts true, but its setter is public, so any caller can clear it, not only a binding.
        /// </summary>
        private Boolean M_FixedSize = true;
        #endregion Member Variables

        #region Public Properties

        public Boolean CSLinked
        {
            get { return M_SimLinked; }
            set { M_SimLinked = value; }
        }
        public Boolean Enabled
        {
            get { return M_Enabled; }
            set { M_Enabled = value; }
        }
        public Boolean EditMode
        {
            get { return M_EditMode; }
            set { M_EditMode = value; }
        }
        public string Description
        {
            get { return M_Description; }
            set { M_Description = value; }
        }
        public string DatumName
        {
            get { return M_DatumName; }
            set { M_DatumName = value; }
        }
        public string UnitsName
        {
            get { return M_UnitsName; }
            set { M_UnitsName = value; }
        }
        public int ItemIndex
        {
            get { return M_ItemIndex; }
            set { M_ItemIndex = value; }
        }
        public int ItemSize
        {
            get { return M_ItemSize; }
            set { M_ItemSize = value; }
        }
        public float ItemEpsilon
        {
            get { return M_ItemEpsilon; }
            set { M_ItemEpsilon = value; }
        }
        public int ItemOffset
        {
            get { return M_ItemOffset; }
            set { M_ItemOffset = value; }
        }
        #endregion Public Properties

        #region Protected Properties
        /// <summary>
        /// Anyone can read the ID, but only derived classes can assign it; it stays empty until
        /// they do.
        /// </summary>
        public string ID { get { return M_ID; } protected set { M_ID = value; } }

        /// <summary>
        /// True until a binding is set to variable size.
        /// </summary>
        public Boolean IsFixedSize
        {
            get { return M_FixedSize; }
            set { M_FixedSize = value; }
        }
        #endregion Protected Properties

        #region Constructor
        protected __BASE_ATTRIB() { }
        #endregion Constructor
    }
}
