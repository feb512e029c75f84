using System;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// Attribut zur Kennzeichnung eines Datenobjektes während der Compiletime
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]  //Fields & Properties
    public class IXRORENOffsetAttribute : ClientDataItemAttribute
    {
        public IXRORENOffsetAttribute(int itemIndex, int itemSize) : base(itemIndex, itemSize)
        {
        }
        /// <summary>
        /// Category, Name and Description are named attribute arguments, settable in the attribute
        /// usage alongside the base ClientDataItemAttribute settings.
        /// </summary>
        private string _Category;
        /// <summary>
        /// Gruppenname des Datenobjektes
        /// </summary>
        public string Category { get { return _Category; } set { _Category = value; } }

        private string _Name;
        /// <summary>
        /// Name des Datenobjektes
        /// </summary>
        public string Name { get { return _Name; } set { _Name = value; } }

        private string _Description;
        /// <summary>
        /// Beschreibung des Datenobjektes
        /// </summary>
        public string Description { get { return _Description; } set { _Description = value; } }

        /// <summary>
        /// Marks whether clients may write the data item or only read it.
        /// </summary>
        private bool _ReadOnly;
        /// <summary>
        /// Gibt an, ob das Datenobjekt nur lesbar ist
        /// </summary>
        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; } }

        /// <summary>
        /// Marks whether the data item may be offered for selection.
        /// </summary>
        private bool _Selectable;
        /// <summary>
        /// Gibt an, ob das Datenobjekt auswählbar ist
        /// </summary>
        public bool Selectable { get { return _Selectable; } set { _Selectable = value; } }

        /// <summary>
        /// The type is held as a string, not a System.Type, so it can be given as a named attribute
        /// argument.
        /// </summary>
        private string _ValueType;
        /// <summary>
        /// Gibt den Typ des Datenobjektes an
        /// </summary>
        public string ValueType { get { return _ValueType; } set { _ValueType = value; } }
    }
}
