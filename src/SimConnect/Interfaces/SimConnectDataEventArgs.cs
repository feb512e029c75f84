using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// Event data for a changed data item. It is also used for handled-state tracking, both through
    /// HandledEventArgs and through per-event-name marks.
    /// </summary>
    internal sealed class SimConnectDataEventArgs : HandledEventArgs, ISimConnectDataEventArgs, IHandledEventArgs
    {
        private string _Name;
        /// <summary>
        /// Name des Datenpunktes der geändert wurde
        /// </summary>
        public string Name { get { return _Name; } internal set { _Name = value; } }

        private object _OldValue;
        /// <summary>
        /// Vorheriger Wert
        /// </summary>
        public object OldValue { get { return _OldValue; } internal set { _OldValue = value; } }

        private object _NewValue;
        /// <summary>
        /// Neuer Wert
        /// </summary>
        public object NewValue { get { return _NewValue; } internal set { _NewValue = value; } }

        /// <summary>
        /// When false, the event fires inside data processing. Consumers must then not rely on
        /// events arriving in the order the simulator changed the values.
        /// </summary>
        private bool _Immediate;
        /// <summary>
        /// Soll bei Änderung das Ereignis direkt ausgeführt werden? 
        /// Falls false, wird das Ereignis innerhalb des DataProcessing Ablaufs ausgelöst. Dabei ist aber nicht sichergestellt, 
        /// dass die Reihenfolge der Änderung im Simulator auch die Reihenfolge der ausgelösten Ereignisse ist.
        /// </summary>
        public bool Immediate { get { return _Immediate; } internal set { _Immediate = value; } }

        /// <summary>
        /// Readonly, so it can be assigned only in a constructor and cannot change after creation.
        /// </summary>
        private readonly ulong _CreationTime;
        /// <summary>
        /// Zeitstempel des Eventaufrufs
        /// </summary>
        public ulong CreationTime { get { return _CreationTime; } }



        /// <summary>
        /// Private, so callers must use one of the public constructors below.
        /// </summary>
        private SimConnectDataEventArgs() { }

        public SimConnectDataEventArgs(string eventName)
        {
            _Name = eventName;
            _Immediate = true;
            _CreationTime = IXROREN.neXt.SimConnectInterface.Helpers.EnvironmentEx.TickCount64;
            _EventHandlingState = new HashSet<string>();
        }

        public SimConnectDataEventArgs(IDynamicSimConnectDataItem dataItem, object newValue, object oldValue)
            : this(dataItem.DatumName, newValue, oldValue)
        {
        }

        public SimConnectDataEventArgs(string dataItem, object newValue, object oldValue)
            : this(dataItem)
        {
            _NewValue = newValue;
            _OldValue = oldValue;
        }

        public override String ToString()
        {
            return $"{_Name}: {_OldValue} -> {_NewValue}";
        }

        /// <summary>
        /// Keyed by event name. Handling one named event is recorded separately from the others.
        /// </summary>
        private HashSet<string> _EventHandlingState;
        public void SetHandled(string eventName)
        {
            _EventHandlingState.Add(eventName);
        }

        public bool GetHandled(string eventName)
        {
            return _EventHandlingState.Contains(eventName);
        }

        /// <summary>
        /// Explicit implementation of IHandledEventArgs.Handled. Access through that interface uses
        /// this member, not HandledEventArgs.Handled.
        /// </summary>
        bool IHandledEventArgs.Handled { get { return Handled; } set { Handled = value; } }
    }
}
