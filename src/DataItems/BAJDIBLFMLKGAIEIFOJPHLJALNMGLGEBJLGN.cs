using System;
using System.Collections.Generic;
using IXROREN.neXt.SimConnect.Interfaces;

namespace DataItems
{
    /// <summary>
    /// This class represents any single value from the SimConnect core that does NOT have a dedicated class (yet). Use these, when you need
    /// to access very specific values that are not covered by other freely available classes.
    /// </summary>
    internal class DynamicSimConnectDataItem : SimConnectDataBase, IDynamicSimConnectDataItem, IDataItemAttributeBase, IDataItemBoundBase
    {
        private EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs> valueChanged;

        private SimConnectDynamic parent;

        private Type fieldType;

        public bool IsRegistered;

        public HashSet<string> Tags = new HashSet<string>();

        public event EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs> ValueChanged
        {
            // Delegate.Combine and Remove build a new invocation list each time; removing a
            // handler that was never added has no effect.
            add { valueChanged = (EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs>)Delegate.Combine(valueChanged, value); }
            remove { valueChanged = (EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs>)Delegate.Remove(valueChanged, value); }
        }

        /// <summary>
        /// The value of the data item inside the simulation session.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// The value of the data item inside the simulation session before the property "Value" was overwritten.
        /// </summary>
        public object OldValue { get; private set; }

        private object DefaultValue { get; set; }

        public short InternalIndex { get; set; }

        /// <summary>
        /// Starts true so the first read of a new item counts as a change.
        /// </summary>
        public bool HasChanged { get; internal set; } = true;

        public double CorrectionFactor { get; set; }

        /// <summary>
        /// The parent which is containing the element.
        /// </summary>
        public SimConnectDynamic Parent
        {
            get => parent;
            private set => parent = value;
        }

        private bool IgnoreFactorOnSetOperations { get; set; }

        public override Type FieldType => fieldType;

        ISimConnectDynamic IDynamicSimConnectDataItem.Parent => Parent;

        internal DynamicSimConnectDataItem()
            : base()
        {
        }

        /// <summary>
        /// Creates a new data item using values passed as parameters. This constructor is typically only used, when a new field is to be connected
        /// that is not covered by prerequisite API objects and wrapper methods.
        /// </summary>
        /// <param name="parent">The object containing the element.</param>
        /// <param name="simConnectName">The name of the value performed to the SimConnect API</param>
        /// <param name="unitName">The unit as string to pass to the SimConnect API</param>
        /// <param name="simConnectDataDatumType">The SimConnect type of the data point.</param>
        /// <param name="ignoreFactorOnSetOperations">When set to true factors are not used during write operations.</param>
        /// <param name="correctionFactor">The factor to be applied at write operations. Is used to bring different input ranges to the same scale.</param>
        /// <param name="defaultValue">The default value this datum should work with.</param>
        public DynamicSimConnectDataItem(SimConnectDynamic parent, string simConnectName, string unitName, string simConnectDataDatumType, bool ignoreFactorOnSetOperations, double correctionFactor = 1, float defaultValue = 0)
            : base(simConnectName, unitName, simConnectDataDatumType)
        {
            CorrectionFactor = correctionFactor;

            Parent = parent;

            // String data types start from an empty string rather than the numeric default, so the
            // default keeps the same kind as later values.
            if (string.Equals(simConnectDataDatumType, "STRING256", StringComparison.OrdinalIgnoreCase) || string.Equals(simConnectDataDatumType, "STRING8", StringComparison.OrdinalIgnoreCase)) DefaultValue = "";
            else DefaultValue = defaultValue;

            IgnoreFactorOnSetOperations = ignoreFactorOnSetOperations;
        }

        public void ApplyValue(object newValue, object oldValue, IDynamicSimConnectDataItem realTarget = null)
        {
            try
            {
                // The event is raised with realTarget as sender when one is given, so a wrapping
                // item can be reported instead of this instance.
                var target = realTarget ?? this;
                OldValue = oldValue;
                Value = newValue;
                // Object.Equals compares boxed values by content, so the same float received twice
                // counts as unchanged; a null on both sides also counts as unchanged.
                HasChanged = !Equals(OldValue, Value);
                // An unchanged value still overwrites Value and OldValue but raises no event, so
                // subscribers only ever see real transitions.
                if (!HasChanged)
                {
                    return;
                }

                valueChanged?.Invoke(target, new DefaultEventArgs<IDynamicSimConnectDataItem>(target, Value, OldValue));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        public override object ConvertValue(object d)
        {
            try
            {
                switch (SimConnectDataType)
                {
                    case SimConnectDataType.INT32:
                        return BitConverter.ToInt32(IntToByteArray((int)d), 0);
                    case SimConnectDataType.FLOAT32:
                        // Reads are divided by CorrectionFactor, so a raw 50 with a factor of 100
                        // becomes 0.5; a factor of 0 yields infinity or NaN instead of throwing.
                        return BitConverter.ToSingle(BitConverter.GetBytes((float)d), 0) / CorrectionFactor;
                    case SimConnectDataType.STRING260:
                        // Text that does not parse as a float yields null, which ReceiveValue
                        // treats as "no update".
                        return float.TryParse((string)d, out var x) ? x : (float?)null;
                    case SimConnectDataType.BOOL:
                        // Only a raw 1 maps to true; every other integer, including 2 or -1,
                        // becomes 0.
                        return BitConverter.ToInt32(IntToByteArray((int)d), 0) == 1 ? 1f : (float?)0;
                    default:
                        return (float?)null;
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Null signals a failed conversion, for example a payload of a different boxed
                // type than the declared data type expects.
                return null;
            }
        }

        public override void ReceiveValue(object e, object f)
        {
            try
            {
                IDynamicSimConnectDataItem realTarget = this;
                var newValue = ConvertValue(e);
                // A value that could not be converted is dropped here, so Value, OldValue and
                // HasChanged keep their earlier state.
                if (newValue == null)
                {
                    return;
                }

                // When the caller supplies no previous value, the value held before this update
                // serves as OldValue.
                var oldValue = f ?? Value;
                ApplyValue(newValue, oldValue, realTarget);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Updates the value passed as parameter and, when wanted, informs every subscriber of the event ValueChanged.
        /// </summary>
        /// <param name="val">The new value to apply.</param>
        /// <param name="notify">Whether the subscribers are informed about the change.</param>
        public void UpdateValue(object val, bool notify = true)
        {
            // Silent updates still shift the current value into OldValue but leave HasChanged as
            // it was and raise no event.
            if (!notify)
            {
                OldValue = Value;
                Value = val;
                return;
            }

            ApplyValue(val, Value, this);
        }

        public override string ToString()
        {
            // Without a parent, the name of the current simulator's type takes its place.
            return $"{parent?.ToString() ?? IxrorenNextGlobals.GlobalGameDataInstance.CurrentSimulator.GetType().Name}/{GetType().BaseType?.Name ?? GetType().Name} ({GetType().Name})";
        }

        public void ForceUpdate()
        {
            try
            {
                // Subscribers are notified even when Value equals OldValue, so they can refresh
                // from the current state.
                HasChanged = true;
                valueChanged?.Invoke(this, new DefaultEventArgs<IDynamicSimConnectDataItem>(this, Value, OldValue));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }

    /// <summary>
    /// Event data carrying the item together with its new and previous value.
    /// </summary>
    /// <typeparam name="TTarget"></typeparam>
    internal class DefaultEventArgs<TTarget> : EventArgs, ISimConnectDataEventArgs
    {
        public TTarget Target;

        public object NewValue { get; internal set; }

        public object OldValue { get; internal set; }

        /// <summary>
        /// The event is raised as the value is applied.
        /// </summary>
        public bool Immediate { get; internal set; } = true;

        /// <summary>
        /// The datum name of the item, when the target is one.
        /// </summary>
        public string Name => (Target as IDataItemBoundBase)?.DatumName;

        public ulong CreationTime { get; } = IXROREN.neXt.SimConnectInterface.Helpers.EnvironmentEx.TickCount64;

        public bool Handled { get; set; }

        public DefaultEventArgs(TTarget target, object newValue, object oldValue)
            : base()
        {
            Target = target;
            NewValue = newValue;
            OldValue = oldValue;
        }
    }
}
