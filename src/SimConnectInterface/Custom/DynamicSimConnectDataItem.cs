/*
 * Represents one named simulator data item, from setup through to change notification. The
 * constructor resolves the item name, rewriting names that start with "A:" through the
 * grandparent's lookup table. It then picks a unit id, datum type and default value, and registers
 * a data definition with the parent's mapping. Value and OldValue hold what was last reported,
 * while the internal value holds the current reading. UpdateValue writes the reading and marks the
 * item dirty, or in static mode sets the reported values directly; OnValueChanged updates the
 * reported values and raises ValueChanged.
 */
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    partial class DynamicSimConnectDataItem : DynamicSimConnectDataItemBase, IDynamicSimConnectDataItem
    {
        
        private static ILog logger = null;
        public event EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs> ValueChanged;
        
        private object _value;
        public object Value
        {
            get { return _value; }
            private set { _value = value; }
        }
        private object _oldValue;
        public object OldValue
        {
            get { return _oldValue; }
            private set { _oldValue = value; }
        }
        private object _initialValue;
        /// <summary>
        /// Lowercase value is a different property from Value: it holds the current reading (as
        /// received or set), while Value holds the value last reported to callers. The
        /// default picked per unit in the constructor is kept in resetValue.
        /// </summary>
        internal object value
        {
            get { return _initialValue; }
            set { _initialValue = value; }
        }
        public short InternalIndex { get; set; }

        private bool _hasChanged;
        public bool HasChanged { get => _hasChanged; internal set => _hasChanged = value; }

        private double _correctionFactor;
        public double CorrectionFactor
        {
            get => _correctionFactor;
            set => _correctionFactor = value;
        }
        private ISimConnectDynamicInternal _parent;
        public ISimConnectDynamicInternal Parent { get => _parent; private set => _parent = value; }

        private bool _allowFloat;
        private bool AllowFloat { get => _allowFloat; set => _allowFloat = value; }

        /// <summary>
        /// Set by ForceUpdate and cleared again in OnValueChanged before ValueChanged is raised.
        /// </summary>
        public bool ForcedUpdate;
        /// <summary>
        /// Filled only in the default unit case, from ResolveUnitType; when it is non-null it is
        /// returned as FieldType, UnitId becomes 1 and Value starts as the type's zero or default
        /// instance.
        /// </summary>
        private Type BaseType;
        /// <summary>
        /// Holds the "A:" spelling built in the constructor; no other names are added in this
        /// class.
        /// </summary>
        public HashSet<string> AlternateNames;
        public override Type FieldType 
        {
            get { return this.BaseType; }
        }
        ISimConnectDynamic IDynamicSimConnectDataItem.Parent => Parent;

        internal DynamicSimConnectDataItem()
        {
            
        }
        /// <summary>
        /// The order matters: the name is resolved first, then the units decide UnitId and the
        /// default. After that isString may override both, and only then is the data definition
        /// registered under the final ItemName and datum type. Any exception is wrapped with the
        /// arguments in its message.
        /// </summary>
        public DynamicSimConnectDataItem(ISimConnectDynamicInternal parent, string itemName, string name, string units, bool isString, double correctionFactor = 1d, float epsilon = 0f)
        {
            try
            {
                this.AlternateNames = new HashSet<string>();
                // For names like "A:X" or "A:X:Y", m collects a mapped prefix from the lookup
                // table, and c stays "Bool" until a mapping is found. n starts as the text after
                // "A:" and becomes the final item name.
                if (itemName.StartsWith("A:"))
                {
                    string m = "";
                    string c = "Bool";
                    string n = itemName.Substring(2);
                    // Only names containing a comma are looked up as a whole key; a match supplies
                    // the prefix and clears the Bool suffix.
                    if(itemName.Contains(","))
                    {
                        if (itemName.ToUpper().Contains("BOOL"))
                            this.Value = false;
                        if (parent.Parent.LookupTable.ContainsKey(n))
                        {
                            m = parent.Parent.LookupTable[n];
                            c = "";                            
                        }
                    }
                    if(itemName.Contains(":"))
                    {
                        // Every name here starts with "A:", so the split yields at least two
                        // parts, and idx is the text between the first and second colon.
                        var sp = itemName.Split(':');
                        if(sp.Count()>1)
                        {
                            var idx = sp[1];
                            AlternateNames.Add("A:" + m + c + ":" + idx);
                            // Registers the key m#idx with the value idx; with no prefix the key
                            // is just "#" followed by idx.
                            if (!parent.Parent.LookupTable.ContainsKey(m + "#" + idx))
                            {
                                parent.Parent.LookupTable.TryAdd(m + "#" + idx, idx);
                            }
                            if(m=="")
                            {
                                // With no mapped prefix, the search text is all parts but the
                                // last, joined without separators and compared in upper case; for
                                // "A:X" it is just "A". The first matching key supplies the prefix
                                // before '#', and its stored value becomes n.
                                var f = parent.Parent.LookupTable.Keys.FirstOrDefault(a => a.ToUpper().Contains(string.Join("",sp.Take(sp.Length -1 )).ToUpper()));
                                if(f!=null)
                                {
                                    var komp = f.Split('#');
                                    m = komp[0];
                                    n = parent.Parent.LookupTable[f];

                                }
                            }
                            // A prefix without a name takes n from the part after '#' of the first
                            // key starting with that prefix; First throws when nothing matches,
                            // and the catch below wraps that.
                            if (m!="" && n == "")
                            {
                                string e = (from p in parent.Parent.LookupTable where p.Key.StartsWith(m) select p.Key).ToArray().First();
                                n = e.Split('#')[1];
                            }
                            // An empty n takes the second '#' part of the first key containing idx
                            // and is rebuilt as "A:" plus that part, the suffix and idx.
                            if(n=="")
                            {
                                string e = (from p in parent.Parent.LookupTable where p.Key.Contains(idx) select p.Key).ToArray().First();
                                n = e.Split('#')[1];
                                n = "A:" + n + c + ":" + idx;
                            }
                            else
                            {
                                // The name is rebuilt from the prefix, suffix and idx only when
                                // the matching key's last '#' part differs from idx; otherwise n
                                // is kept.
                                string e = (from p in parent.Parent.LookupTable where p.Key.Contains(m) select p.Key).ToArray().First();
                                var l = e.Split('#').Last();
                                if(l!=idx)
                                {
                                    n = "A:" + m + c + ":" + idx;
                                }

                            }

                        }
                    }
                    // Example with an empty table and itemName "A:FOO": "#FOO" is added, and no
                    // key contains "A", so m stays empty and n stays "FOO". The else branch
                    // matches "#FOO" because every key contains the empty string, its last part
                    // equals idx, and the name becomes "FOO".
                    itemName = n;                    
                }

                this.ItemName = itemName;
                this.Parent = parent;
                this.Name = name;
                this.BaseType = null;
                // An empty unit, or "bool" while ForceStringBool is set, switches the item to
                // string mode with the unit "string".
                if (units == "" || (units == "bool" && ForceStringBool))
                {
                    isString = true;
                    units = "string";
                }
                this.Units = units;
                this.CorrectionFactor = Convert.ToDouble(correctionFactor).Verify(1d);

                // Matching is case-insensitive. "bool" sets only the default and leaves UnitId
                // unchanged, while "azimuth" shares UnitId 6 with degrees but starts at 1.0.
                switch (units.ToLower())
                {
                    case "bool":
                        value = false;
                        break;
                    case "boolean":
                        UnitId = 219;
                        value = false;
                        break;
                    case "degrees":
                        UnitId = 6;
                        value = 0.0;
                        break;
                    case "percent":
                        UnitId = 9;
                        value = 0.0;
                        break;
                    case "percent over 100":
                        UnitId = 10;
                        value = 0.0;
                        break;
                    case "meters":
                        UnitId = 2;
                        value = 0.0;
                        break;
                    case "azimuth":
                        UnitId = 6;
                        value = 1d;
                        break;
                    case "string":
                        value = "";
                        break;
                    default:
                        // Unknown units first try a resolved .NET type; without one the parent's
                        // unit id is used, and the unit is registered when the lookup returns -1.
                        this.BaseType = this.ResolveUnitType(0, units);
                        if(this.BaseType==null)
                        { 
                        UnitId = this.Parent.GetUnitId(units);	
                        if(UnitId == -1)
                            UnitId = this.Parent.RegUnitIfNew(units);
                        }
                        else
                        {
                            UnitId = 1;
                        }
                        break;
                }
                // String mode overrides whatever unit id the switch picked and uses a fixed
                // 256-character string datum.
                if (isString)
                {
                    StringMode = true;
                    UnitId = 1;
                    DatumType = SIMCONNECT_DATATYPE.STRING256;
                }
                else
                {
                    // The datum is FLOAT64 only when AllowFloat is set; otherwise GetDatumType
                    // derives it from the unit.
                    this.DatumType = AllowFloat ? SIMCONNECT_DATATYPE.FLOAT64 : GetDatumType(units);

                    if (_parent != null)
                    {
                            // Registration uses the final ItemName, so the definition refers to
                            // the rewritten "A:" name.
                            Definition = MappingBase<ISimConnectDynamicInternal>.AllMappings[_parent].AddToDataDefinition(ItemName, units, DatumType, 1);  
                    }
                    // A zero epsilon leaves the base class value in place.
                    if (epsilon != 0.0f) 
                        Epsilon = epsilon;
                }
            if (this.BaseType != null)
            {
                // Enums start at their zero member; other types get a default instance, with
                // non-public constructors allowed by the true argument.
                if (this.BaseType.IsEnum)
                {
                    this.Value = Enum.ToObject(this.BaseType, 0);
                }
                else
                    this.Value = Activator.CreateInstance(BaseType, true);
            }
            // resetValue keeps the unit default from the switch, not Value.
            resetValue = this.value;

            }
            catch (Exception ex)
            {
                string itemN = "";
                string name1 = "";
                string units1 = "";
                bool islSt = false;
                try
                {
                    // itemName may already hold the rewritten name at this point.
                    itemN = itemName;
                    name1 = name;
                    units1 = units;
                    islSt = isString;

                }
                catch { }
                throw new Exception($"Fehler bei DynamicSimConnectDataItem.Ctor\n\nParameter:itemName: {itemN ?? "null"}\nname: {name1 ?? "null"}\nthis.BaseType:{this?.BaseType?.ToString() ?? "null"}\nunits:{units1}\nisString: {islSt}\n\n" + ex.ExceptionToFormattedString(), ex);

            }
        }

        /// <summary>
        /// Raises ValueChanged with the current value, whether or not it changed.
        /// </summary>
        public void ForceUpdate()
        {
            // The stored OldValue and Value are passed straight back, so handlers are notified
            // even though nothing changed.
            ForcedUpdate = true;
            OnValueChanged(OldValue, Value);
        }

        public void OnValueChanged(object oldValue, object newValue, IDynamicSimConnectDataItem realTarget = null)
        {
            // realTarget lets the event name another item as sender and source, but this item's
            // OldValue and Value are the ones updated.
            var o = realTarget == null ? this : realTarget;
            OldValue = oldValue;
            this.Value = newValue;
            ForcedUpdate = false;
            // Handlers run synchronously after the stored values change, so they see Value already
            // updated.
            if (ValueChanged != null)
                ValueChanged(o, new SimConnectDataEventArgs(o, newValue, oldValue));
        }

        public override object GetVal(object obj)
        {
            // Reads the public instance field named after Name. Null and value types yield null,
            // and an object without that field makes InvokeMember throw.
            if (obj is not ValueType && obj != null)
            {
                return obj.GetType().InvokeMember(Name, System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, obj, null);
            }
            return null;
        }

        public override void SetVal(object obj, object val)
        {
            // Value types are skipped, because a field set on a boxed copy would not reach the
            // caller's value; null is also a no-op.
            var ob = obj is not ValueType ? obj : null;
            if (ob != null)
            {
                ob.GetType().InvokeMember(Name, System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, ob, new object[] { val });
            }
        }
        public void UpdateValue(object val, bool markDirty = true)
        {
            if (!this.Parent.StaticMode)
            {
                // Only writable parameter parents outside string mode get booleans as numbers:
                // true becomes 1 and false becomes 0.
                if (this.Parent is ISimConnectDynamicParameter && val is bool && this.Parent.WriteAccess && StringMode == false)
                {
                    if ((bool)val == false) val = 0;
                    else val = 1;
                }
                // Outside static mode the value becomes the current reading, which the next
                // write sends; marking the item and its parent dirty queues the write.
                value = val;
                if (markDirty)
                {
                    Dirty = true;
                    this.Parent.Dirty = true;
                }
            }
            else
            {
                // In static mode nothing is queued, and Value and OldValue both take val, so no
                // change shows and ValueChanged is not raised here.
                Value = val;
                this.OldValue = val;
            }
        }

        public override string ToString()
        {
            // A null Value is printed as the text "null".
            return this.Value is not null ? this.Value.ToString() : "null";
        }
    }
}
