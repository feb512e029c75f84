using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IXROREN.neXt.Logging;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface.Helpers;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// Interface binding to a dynamically defined data structure on server side
    /// </summary>
    internal abstract class DynamicSimConnectDataBase : ISimConnectDynamicInternal, ISimConnectDynamic, IDisposable, IResetable, ISimConnectSingleUpdate
    {
        #region static section

        protected static ILog logger = LogManager.GetLogger(nameof(DynamicSimConnectDataBase));
        /// <summary>
        /// Object unique number counter
        /// </summary>
        static long nextObjectNumber = 0;

        protected enum RequestIds
        {
            Base = 0
        }

        #endregion

        #region object section

        protected DYNAMIC_OBJECT_TYPE ObjectType;

        /// <summary>
        /// SimConnect object instance
        /// </summary>
        protected SimConnect simConnect = null;

        /// <summary>
        /// should we request updates only if item value is changed?
        /// </summary>
        protected bool OnlyIfChanged = false;

        private EventHandler<ISimConnectDynamic,ISimConnectDataEventArgs> _ValueChanged;

        private EventHandler<ISimConnect, ISimConnectDynamic> _DataChanged;
        private ConcurrentDictionary<string,DynamicSimConnectDataItem> items = new ConcurrentDictionary<string, DynamicSimConnectDataItem>();
        private bool disposedValue;
        private SmartLock locker = new SmartLock();
        private int lastindex = 0;
        protected bool isSingleUpdateMode;

        public event EventHandler<ISimConnectDynamic, ISimConnectDataEventArgs> ValueChanged {
            add { _ValueChanged += value; }
            remove { _ValueChanged -= value; }
        }

        public event EventHandler<ISimConnect, ISimConnectDynamic> DataChanged
        {
            add { _DataChanged += value; }
            remove { _DataChanged -= value; }
        }


        public long ObjectNumber { get; internal set; }
        public uint ObjectID { get; internal set; }
        public uint RequestID { get; internal set; }
        public uint DefineID { get; internal set; }
        public string TypeName { get; internal set; }
        public bool IsClientStructure { get; internal set; }

        public bool TaggedUpdates { get; set; } = true;
        public bool IsResetable { get; set; } = true;
        public bool IsRegistered { get; set; }
        public bool IsActive { get; set; }
        internal bool IsDirty { get; set; }

        public DynamicSimConnectDataBase()
        {
            // Pre-increment, so the first instance gets 1 and no instance gets 0. The ++ on a
            // static field is not atomic, so instances built at the same time on different threads
            // can get the same number.
            ObjectNumber = ++nextObjectNumber;
            MappingBase<ISimConnectDynamicInternal>.AllMappings[this] = new MappingBase<ISimConnectDynamicInternal>();
        }


        /// <summary>
        /// sends data changed event
        /// </summary>
        public void OnDataChanged()
        {
            if (_DataChanged != null) _DataChanged(simConnect, this);
        }

        public IList<string> AllKeys => items.Keys.ToList();

        #region definition
        /// <summary>
        /// The definition the connection built from the items (RegisterDynamicObject).
        /// </summary>
        internal DataStructData Definition { get; set; }
        /// <summary>
        /// Tells this object apart from the other objects of its structure.
        /// </summary>
        internal long ObjectIdent => ObjectNumber;
        public Type Type => GetType();
        protected uint UPDATE_DEFINITION_ID => DefineID;
        /// <summary>
        /// A COM object the data is bound to, if any; released on Dispose.
        /// </summary>
        protected object _instance;
        #endregion

        #region ISimConnectDynamicInternal
        public MappingBase<ISimConnectDynamicInternal> Parent => MappingBase<ISimConnectDynamicInternal>.AllMappings[this];
        public int GetUnitId(string units) => Parent.GetUnitId(units);
        public int RegUnitIfNew(string units) => Parent.RegUnitIfNew(units);
        public bool StaticMode => isSingleUpdateMode;
        public bool WriteAccess { get; set; } = true;
        public bool Dirty { get => IsDirty; set => IsDirty = value; }
        #endregion

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// this is a none difference type of variable - data format defined by a text string (id)
        /// </summary>
        /// <param name="id">variable name/format</param>
        /// <param name="name">variable name (human readable)</param>
        /// <returns>discriptor object instance</returns>

        public virtual IDynamicSimConnectDataItem AddDataString(string id, string name)
        {
            return AddDataItem(id, name, "", isString:true);
        }

        /// <summary>
        /// add new data item to this object
        /// </summary>
        /// <param name="id">definition string (example f"PROPELLER TOGGLE:{propellerIndex}")</param>
        /// <param name="name">variable name (for better readability)</param>
        /// <param name="units">units of the variable</param>
        /// <param name="isString">text/string variables do not have "change" detection</param>
        /// <returns>discriptor object instance</returns>
        public virtual IDynamicSimConnectDataItem AddDataItem(string id, string name, string units, bool isString = false)
        {
            // Only epsilon is derived from isString: strings get 0 and every other item gets 1.
            // The correction factor keeps its default of 1.0.
            return AddDataItem(id, name, units, isString ? 0 : 1);
        }

        /// <summary>
        /// add new data item to this object
        /// </summary>
        /// <param name="id">definition string (example f"PROPELLER TOGGLE:{propellerIndex}")</param>
        /// <param name="name">variable name (for better readability)</param>
        /// <param name="units">units of the variable</param>
        /// <param name="epsilon">text/string variables do not have "change" detection and are posted every frame
        /// (that epsilon is usually 0)
        /// floats and ints are reported only if they differ by a value greater than epsilon</param>
        /// <param name="correctionfactor">positive values (such as 10u) mean object attribute values are multiplied by the correction factor
        /// negative values (such as u-10) mean object attribute values are divided by the correction factor</param>
        /// <returns>discriptor object instance</returns>
        public virtual IDynamicSimConnectDataItem AddDataItem(string id, string name, string units, float epsilon = 0, double correctionfactor = 1.0)
        {
            // The item keeps a reference to this object as its owner.
            var item = new DynamicSimConnectDataItem(this as ISimConnectDynamicInternal, id, name, units, false, correctionfactor, epsilon);
            // TryAdd leaves an existing entry untouched when the id is already present. A
            // duplicate id therefore returns the first item, keeps its units, epsilon and
            // correction factor, and attaches no second Changed handler.
            if (items.TryAdd(id, item))
            {
                item.InternalIndex = (short)lastindex++;
                item.Changed += OnItemChanged;
            }
            // Reads the entry back rather than returning the new item, so callers always receive
            // the single instance stored under this id.
            var result = items[id];
            return result;
        }

        private void OnItemChanged(IDynamicSimConnectDataItem d, ISimConnectDataEventArgs e)
        {
            RaiseChangedEvent(e);
        }

        /// <summary>
        /// checks if given item is in the list of known variables
        /// </summary>
        /// <param name="name">variable name (example: "PLANE LATITUDE")</param>
        /// <param name="units">variable units (example: "degrees")</param>
        /// <returns></returns>
        internal DynamicSimConnectDataItem IsKnown(string name, string units)
        {
            // Matches on the human-readable name and units, not on the id. Returns null when
            // nothing matches, and the first match when several items share a name and units.
            DynamicSimConnectDataItem item = items.Values.FirstOrDefault(i => i.name == name && i.units == units);
            return item;
        }

        public bool IsKnown(string id)
        {
            return items.ContainsKey(id);
        }

        public IDynamicSimConnectDataItem Find(string id)
        {
            // The indexer throws KeyNotFoundException for an unknown id. Use IsKnown(id) first
            // when the id may be absent.
            return items[id];
        }

        /// <summary>
        /// send data changed event
        /// </summary>
        /// <param name="e">event argument/content</param>
        public void RaiseChangedEvent(ISimConnectDataEventArgs e)
        {
            RaiseChangedEvent(e, null);
        }


        /// <summary>
        /// send data changed event
        /// to use overriden methods provide target object
        /// </summary>
        /// <param name="e">event argument/content</param>
        /// <param name="eventObject">instance to send event from</param>
        public void RaiseChangedEvent(ISimConnectDataEventArgs e, ISimConnectDynamic eventObject = null)
        {
            // With no target given, the event is raised from this object. A subclass passes itself
            // so that handlers see the overriding type.
            if (_ValueChanged != null) _ValueChanged(eventObject!=null ? eventObject : this, e);
        }

        /// <summary>
        /// find data item by its id and return current value
        /// </summary>
        /// <param name="id">name of the variable (usually not unique within sim, could contain instance definition, examples: "LATITUDE"/"PROPELLER TOGGLE:0")</param>
        /// <returns>item's current value</returns>
        public object GetValue(string id)
        {
            // Throws KeyNotFoundException for an unknown id, unlike SetValue(string, object),
            // which throws ArgumentException.
            return items[id].value;
        }

        /// <summary>
        /// find data item by its id and set its value
        /// </summary>
        /// <param name="id">name of the variable (usually not unique within sim, could contain instance definition, examples: "LATITUDE"/"PROPELLER TOGGLE:0")</param>
        /// <param name="value">new value</param>
        public void SetValue(string id, object value)
        {
            DynamicSimConnectDataItem item;
            if (items.TryGetValue(id, out item))
            {
                item.value = value;
            }
            else
            {
                throw new ArgumentException($"item {id} not configured");
            }
        }

        /// <summary>
        /// An index of -1 resets every item. Any other value resets only the items whose index
        /// equals it, and an index nothing uses resets nothing.
        /// </summary>
        public void Reset(int idx = -1)
        {
            foreach(var item in this.items.Values)
            {
                if (idx == -1 || item.index == idx)
                {
                    item.Reset();
                }
            }
        }

        internal void ForceReset(int idx = -1)
        {
            foreach (var item in this.items.Values)
            {
                if (idx == -1 || item.index == idx)
                {
                    item.ForceReset();
                }
            }
        }

        /// <summary>
        /// iterate through all known items and execute given action on their respective values
        /// </summary>
        public IEnumerable<IDynamicSimConnectDataItem> DataItems => items.Values.AsEnumerable<IDynamicSimConnectDataItem>();

        /// <summary>
        /// start batch update
        /// every data item modification will be sent to server (if OnlyIfChanged is set and values differ)
        /// but change events will be delayed until EndUpdate is called
        /// data items are checked for changes only if they were
        /// modified inside update
        /// </summary>
        public void BeginUpdate()
        {
            // A DefineID of 0 means neither Attach nor SetObjectInformation has supplied a
            // definition yet, so a batch cannot start.
            if (this.DefineID == 0)
            {
                throw new InvalidOperationException("object has not been attached to SimConnect instance");
            }
            // Items enter update mode in parallel, so the order in which items are processed is
            // not defined.
            items.Values.AsParallel().ForAll(i => i.BeginUpdate() );
            // Setting the dirty flag under the lock keeps it consistent with EndUpdate, which also
            // runs under the same lock.
            locker.Lock(() => IsDirty = true);
        }

        /// <summary>
        /// ends batch update
        /// all variables are checked for changes, changes are sent to server (if OnlyIfChanged is set and values differ)
        /// and data change events are fired
        /// </summary>
        internal void EndUpdate(ISimConnectDynamic target)
        {
            locker.Lock(() =>
            {
                // Items are processed in parallel inside the lock, so change events from one batch
                // can arrive on several threads in any order.
                items.Values.AsParallel().ForAll(i =>
                {
                    if (i.EndUpdate(target))
                    {
                        // force events from this object as data is updated there, not in the items
                        // object (that wont know the way to SimConnect object)
                        var args = new DynamicSimConnectDataEventArgs
                        {
                            id = i.id,
                            name = i.name,
                            units = i.units,
                            value = i.value
                        };

                        // The event goes out through the item, and the item forwards it to
                        // OnItemChanged, which raises ValueChanged on this object.
                        i.RaiseChangedEvent(args);
                    }
                });
            });
        }

        public void EndUpdate()
        {
            EndUpdate(this as ISimConnectDynamic);
        }

        public override string ToString()
        {
            // The later checks override the earlier ones: a resetable structure reports as
            // "resetable_structure" even when it is also a client structure.
            var t = "struct";
            if (this.IsClientStructure) t = "client_structure";
            if (this.IsResetable) t = "resetable_structure";
            // The SimType value is appended only when an item with that exact id exists and its
            // value is not null. Otherwise GetValue would throw.
            if (this.IsKnown("SimType"))
            {
                object s = GetValue("SimType");
                if (s != null) t = $"{t}_{s}";
            }
            return t;
        }

        #endregion

        #region ISimConnectDynamic

        public int CountDataItems => items.Count;

        public ISimConnect SimConnect
        {
            get
            {
                return simConnect;
            }
        }

        public bool IsStructure => true;

        internal void Attach(SimConnect s, uint defineID)
        {
            this.DefineID = defineID;
            // Attach resets the type name and flags every time it runs, so any values set earlier
            // are overwritten.
            TypeName = nameof(DynamicSimConnectDataObject);
            IsClientStructure = false;
            IsResetable = false;
            IsActive = false;
            simConnect = s;
            logger.WriteInfo($"{nameof(DynamicSimConnectDataBase)}: binding to SimConnect [Request ID:{RequestID}, ObjectID: {ObjectID}, DefineID: {DefineID}], basetype: {TypeName} ({ObjectType})");
        }

        public IDictionary<string, string> Dump()
        {
            var dump = new Dictionary<string, string>();
            int n = 0;
            foreach(var item in items.Values)
            {
                // The four-digit counter prefix keeps keys unique and sortable in enumeration
                // order, for example "[0003] PLANE LATITUDE".
                dump[$"[{n:0000}] {item.id}"] = item.value?.ToString();
                n++;
            }
            return dump;
        }

        internal virtual void RequestUpdates(uint requestID, uint objectID, SIMCONNECT_PERIOD updatePeriod, bool onlyIfChanged = true, uint origin = 0, uint interval = 0, uint limit = 0)
        {
            if (simConnect != null)
            {
                SIMCONNECT_PERIOD period = SIMCONNECT_PERIOD.SIM_FRAME;
                SIMCONNECT_DATA_REQUEST_FLAG flags;
                // With TaggedUpdates the values arrive each after its datum id.
                SIMCONNECT_DATA_REQUEST_FLAG tag = TaggedUpdates ? SIMCONNECT_DATA_REQUEST_FLAG.TAGGED : SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT;
                // Only a per-sim-frame request with no interval takes this branch. Any other
                // period, or a non-zero interval, goes to the general case below.
                if (updatePeriod == SIMCONNECT_PERIOD.SIM_FRAME && interval == 0)
                {
                    period = SIMCONNECT_PERIOD.SIM_FRAME;
                    flags = SIMCONNECT_DATA_REQUEST_FLAG.CHANGED | tag;
                    if (onlyIfChanged == false)
                    {
                        flags = SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT | tag;
                    }
                    // With an origin set, the request switches to once per second with interval 1.
                    // The inner interval check always holds in this branch, so it never blocks the
                    // call.
                    if (origin > 0)
                    {
                        if (interval == 0)
                        {
                            OnlyIfChanged = true;
                            simConnect.RequestDataOnSimObject(requestID, objectID, SIMCONNECT_PERIOD.SECOND, flags, origin, 1, limit, this);
                        }
                    }
                    else
                    {
                        // OnlyIfChanged is forced to true in both sim-frame paths, even when
                        // onlyIfChanged is false and the DEFAULT flag was chosen.
                        OnlyIfChanged = true;
                        simConnect.RequestDataOnSimObject(requestID, objectID, period, flags, origin, interval, limit, this);
                    }
                }
                else
                {
                    flags = (onlyIfChanged ? SIMCONNECT_DATA_REQUEST_FLAG.CHANGED : SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT) | tag;
                    // not used with SIM_FRAME (ignored in such cases)
                    if (interval == 0) interval = 1;
                    if (updatePeriod == SIMCONNECT_PERIOD.VISUAL_FRAME)
                    {
                        // period is not used + ignore interval and origin
                        period = SIMCONNECT_PERIOD.VISUAL_FRAME;
                        // This overload sends no origin, interval or limit, so those arguments
                        // have no effect for visual-frame requests.
                        simConnect.RequestDataOnSimObject(requestID, objectID, SIMCONNECT_PERIOD.VISUAL_FRAME, flags, this);
                    }
                    else
                    {
                        // finally a valid setting
                        period = updatePeriod;
                        simConnect.RequestDataOnSimObject(requestID, objectID, updatePeriod, flags, origin, interval, limit, this);
                    }
                }
    
                // Any period other than NEVER marks the object active. This also happens when the
                // origin branch above sent no request.
                if (updatePeriod == SIMCONNECT_PERIOD.NEVER)
                {
                    IsActive = false;
                }
                else
                {
                    IsActive = true;
                }
            }
        }

        internal void StopUpdates(uint requestID, uint objectID)
        {
            if (simConnect != null)
            {
                try
                {
                    // Setting the period to NEVER cancels the request that was made earlier under
                    // this request and object ID.
                    simConnect.RequestDataOnSimObject(requestID, objectID, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, this);
                }
                catch (Exception e)
                {
                    logger.WriteError($"stop update exception", e);
                }
                finally
                {
                    // The object is marked inactive even when the cancel call throws, so the flag
                    // never stays set after a failed stop.
                    IsActive = false;
                }
            }
        }

        public virtual ISimConnectDynamic Clone()
        {
            // The clone is held in a one-element array so the delegate can assign it. The method
            // returns null if construction or Attach fails inside the synchronous call.
            var clone = new DynamicSimConnectDataBase[1] { null };
            ThreadManager.InvokeSync(() =>
            {
                try
                {
                    clone[0] = new DynamicSimConnectDataObject();
                    // The clone shares the connection and the definition ID but copies no items
                    // and no request or object IDs.
                    clone[0].Attach(this.simConnect, this.DefineID);
                }
                catch (Exception e)
                {
                    logger.WriteError($"DynamicSimConnectDataBase.Clone error {e.Message}");
                }
            });
            return clone[0];
        }

        #endregion

        #region basic operations

        public virtual IDynamicSimConnectDataItem SetValue(short index, object val)
        {
            // Several items can share one index, and all of them receive the value. The method
            // always returns null.
            var items =  this.DataItems.Where(i => i.InternalIndex == index).ToList();
            IDynamicSimConnectDataItem result = null;
            Action setAction = () =>
            {

                foreach (dynamic i in items)
                {
                    i.value = val;
                }
            };
            // The lock is re-entrant here: inside an EndUpdate callback the values are set
            // directly, so the lock is not taken twice.
            if (locker.IsLocked) setAction();
            else locker.Lock(setAction);
            return result;
        }

        public virtual object GetValue(short index)
        {
            // First() throws InvalidOperationException when no item has this index.
            return items.Where(i => i.Value.index == index).Select(i => i.Value).First().value;
        }

        public void SetObjectInformation(uint dwObjectID, uint dwRequestID, uint dwDefineID)
        {
            this.RequestID = dwRequestID;
            this.ObjectID = dwObjectID;
            this.DefineID = dwDefineID;
        }

        #endregion

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                logger.WriteInfo("dispose");
                if (disposing)
                {
                    logger.WriteInfo("dispose managed");
                    items.Values.AsParallel().ForAll(i =>
                    {
                        // Detaching the handler first means disposing the item cannot raise events
                        // back into this object.
                        i.Changed -= OnItemChanged;
                        i.Dispose();
                    });
                }

                MappingBase<ISimConnectDynamicInternal>.AllMappings.TryRemove(this, out _);
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public abstract uint RequestUpdates(uint objectID = 0, SIMCONNECT_PERIOD updatePeriod = SIMCONNECT_PERIOD.SIM_FRAME, bool onlyIfChanged = true, uint origin = 0, uint interval = 0, uint limit = 0);

        public abstract void StopUpdates(uint objectID = 0);

        public abstract void ForceUpdate(uint objectID = 0);

        public abstract void SendUpdate(uint objectID = 0);
    }
}
