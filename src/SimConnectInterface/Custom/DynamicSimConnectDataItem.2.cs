using System;
using IXROREN.neXt.SimConnect.Interfaces;

namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// The members DynamicSimConnectDataBase and the constructor use, joined with what the item
    /// holds: ItemName and id are the datum name, name and Units come from DataItemDataBase,
    /// index is InternalIndex, Changed is ValueChanged.
    /// </summary>
    partial class DynamicSimConnectDataItem : IDisposable
    {
        /// <summary>
        /// Makes "bool" items strings, as empty units do.
        /// </summary>
        internal static bool ForceStringBool = false;

        internal string ItemName { get => DatumName; set => DatumName = value; }
        internal float Epsilon { get => ItemEpsilon; set => ItemEpsilon = value; }
        internal int UnitId;
        internal bool StringMode;
        /// <summary>
        /// The item's position in its parent's mapping.
        /// </summary>
        internal int Definition;
        internal bool Dirty;

        internal string id => ItemName;
        internal string name => Name;
        internal string units => Units;
        internal int index => InternalIndex;

        private object resetValue;
        private object updateStartValue;
        private bool updating;

        internal event EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs> Changed
        {
            add { ValueChanged += value; }
            remove { ValueChanged -= value; }
        }

        internal void RaiseChangedEvent(ISimConnectDataEventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        private static SIMCONNECT_DATATYPE GetDatumType(string units)
        {
            switch (units.ToLower())
            {
                case "string":
                    return SIMCONNECT_DATATYPE.STRING256;
                case "bool":
                case "boolean":
                    return SIMCONNECT_DATATYPE.INT32;
                default:
                    return SIMCONNECT_DATATYPE.FLOAT64;
            }
        }

        /// <summary>
        /// The .NET type a unit names ("System.Int32"), or null for a simulator unit.
        /// </summary>
        private Type ResolveUnitType(int level, string units)
        {
            return Type.GetType(units, false, true);
        }

        /// <summary>
        /// A positive correction factor multiplies the simulator's value, a negative one divides
        /// it; writes undo that.
        /// </summary>
        private object Correct(object raw, bool received)
        {
            if (!(raw is double || raw is float || raw is int || raw is long) || CorrectionFactor == 1d)
            {
                return raw;
            }
            double factor = CorrectionFactor > 0 ? CorrectionFactor : 1d / -CorrectionFactor;
            return received ? Convert.ToDouble(raw) * factor : Convert.ToDouble(raw) / factor;
        }

        /// <summary>
        /// The value a write sends.
        /// </summary>
        internal object SendValue => Correct(value is bool b ? (b ? 1 : 0) : value, false);

        /// <summary>
        /// Takes a value the simulator sent. A number that moved by no more than Epsilon from the
        /// value last reported leaves the item as it was, unless an update was forced; otherwise
        /// ValueChanged is raised (at EndUpdate while an update is open).
        /// </summary>
        internal void Receive(object raw)
        {
            object received = value is bool ? Convert.ToDouble(raw) != 0 : Correct(raw, true);
            object old = Value;
            bool changed = !Equals(old, received);
            if (changed && old != null && !(old is string) && !(old is bool) && !(received is string))
            {
                changed = Math.Abs(Convert.ToDouble(received) - Convert.ToDouble(old)) > Epsilon || (Epsilon == 0 && Convert.ToDouble(received) != Convert.ToDouble(old));
            }
            if (!changed && !ForcedUpdate)
            {
                return;
            }
            value = received;
            HasChanged = changed;
            if (!updating)
            {
                OnValueChanged(old, received);
            }
        }

        internal void Reset()
        {
            if (!Equals(value, resetValue))
            {
                ForceReset();
            }
        }

        internal void ForceReset()
        {
            value = resetValue;
            OnValueChanged(Value, resetValue);
        }

        internal void BeginUpdate()
        {
            updateStartValue = value;
            updating = true;
        }

        /// <summary>
        /// Ends an update: true when the value changed since BeginUpdate.
        /// </summary>
        internal bool EndUpdate(ISimConnectDynamic target)
        {
            updating = false;
            if (Equals(updateStartValue, value))
            {
                return false;
            }
            OldValue = updateStartValue;
            Value = value;
            return true;
        }

        public void Dispose()
        {
            ValueChanged = null;
        }
    }

    /// <summary>
    /// A dynamic data object whose items are parameters the client writes.
    /// </summary>
    internal interface ISimConnectDynamicParameter : ISimConnectDynamic
    {
    }

    internal static class DynamicSimConnectDataItemExtensions
    {
        /// <summary>
        /// The value, or fallback when it is 0, NaN or infinite.
        /// </summary>
        internal static double Verify(this double value, double fallback)
        {
            return value == 0d || double.IsNaN(value) || double.IsInfinity(value) ? fallback : value;
        }

        internal static string ExceptionToFormattedString(this Exception exception)
        {
            var text = new System.Text.StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                text.AppendLine($"{e.GetType().FullName}: {e.Message}").AppendLine(e.StackTrace);
            }
            return text.ToString();
        }
    }
}
