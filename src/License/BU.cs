#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace License
{
    using System.Diagnostics;
    using System.Collections;
    using System.ComponentModel;
    using System.Linq;
    using System.Net.Sockets;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using IWin32Window = System.Windows.Forms.IWin32Window;

    using System.Management;

    using Microsoft.Win32;
    using Microsoft.CSharp;
    using IXROREN.neXt.SimConnect.Interfaces;
    
            using global::IXROREN.neXt.SimConnect;
    /// <summary>
    /// Has no explicit values, so Trial_Days is 0 and Runtime_Minutes is 1; it is internal to the
    /// License namespace.
    /// </summary>
    internal enum EvaluationType{
    Trial_Days,
Runtime_Minutes
    }
 }

namespace IXROREN.neXt.SimConnect
{
    /// <summary>
    /// Values follow declaration order: UNLICENSED 0, DEMO 1, LICENSED 2, so a default-initialized
    /// field reads UNLICENSED.
    /// </summary>
    public enum LICENSE_RESULT {
	    UNLICENSED,
	    DEMO,
	    LICENSED
    }

}

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// OBJECT is 0 and STRUCTURE is 1, so an unset value of this type means OBJECT.
    /// </summary>
    public enum DYNAMIC_OBJECT_TYPE {
    OBJECT,
STRUCTURE
    }
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// Every member is read-only except Handled from the base, which is the one way a handler can
	/// report back to whoever raised the event.
	/// </summary>
	public interface ISimConnectDataEventArgs : IHandledEventArgs {
		object NewValue { get; }
		object OldValue { get; }
		bool Immediate { get; }
		string Name { get; }
		ulong CreationTime { get; }
	}
}namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// Its only member is settable so that event handlers can mark an event as consumed.
	/// </summary>
	public interface IHandledEventArgs {
		bool Handled { get; set; }
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// All five layout members are settable, and ItemEpsilon is a float while CorrectionFactor on
	/// the derived item interface is a double.
	/// </summary>
	public interface IDataItemAttributeBase {
		int ItemIndex { get; set; }
		int ItemSize { get; set; }
		float ItemEpsilon { get; set; }
		int ItemOffset { get; set; }
		bool IsFixedSize { get; set; }
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public interface IDynamicSimConnectDataItem : IDataItemAttributeBase, IDataItemBoundBase {
		/// <summary>
		/// Uses a two-type-parameter EventHandler, not the single-parameter one from the base
		/// library, so handlers get the item itself as a typed sender.
		/// </summary>
		event EventHandler<IDynamicSimConnectDataItem, ISimConnectDataEventArgs> ValueChanged;
		double CorrectionFactor { get; set; }
		object Value { get; }
		object OldValue { get; }
		Type FieldType { get; }
		short InternalIndex { get; set; }
		ISimConnectDynamic Parent { get; }

		/// <summary>
		/// markDirty defaults to true, so callers must pass false explicitly to change a value
		/// without flagging it.
		/// </summary>
		void UpdateValue(object val, bool markDirty = true);
		void ForceUpdate();
		bool HasChanged { get; }
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// All three members are read-only, unlike the attribute base that this is combined with on
	/// data items.
	/// </summary>
	public interface IDataItemBoundBase {
		string DatumName { get; }
		string UnitsName { get; }
		string ID { get; }
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// The default index of -1 matches the Reset signature on ISimConnectDynamic.
	/// </summary>
	public interface IResetable {
		bool IsResetable { get; set; }
		void Reset(int idx = -1);
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// Each event has its own delegate type, one per kind of message received from the simulator,
	/// plus two for network and open failures.
	/// </summary>
	public interface ISimConnectEvents {
		event NetworkErrorHandler OnNetworkError;
		event NetworkErrorHandler OnOpenFailed;
		event RecvAirportListEventHandler OnRecvAirportList;
		event RecvAssignedObjectIdEventHandler OnRecvAssignedObjectId;
		event RecvClientDataEventHandler OnRecvClientData;
		event RecvCloudStateEventHandler OnRecvCloudState;
		event RecvCustomActionEventHandler OnRecvCustomAction;
		event RecvEventEventHandler OnRecvEvent;
		event RecvEventFilenameEventHandler OnRecvEventFilename;
		event RecvEventFrameEventHandler OnRecvEventFrame;
		event RecvEventMultiplayerClientStartedEventHandler OnRecvEventMultiplayerClientStarted;
		event RecvEventMultiplayerServerStartedEventHandler OnRecvEventMultiplayerServerStarted;
		event RecvEventMultiplayerSessionEndedEventHandler OnRecvEventMultiplayerSessionEnded;
		event RecvEventObjectAddremoveEventHandler OnRecvEventObjectAddremove;
		event RecvEventRaceEndEventHandler OnRecvEventRaceEnd;
		event RecvEventRaceLapEventHandler OnRecvEventRaceLap;
		event RecvEventWeatherModeEventHandler OnRecvEventWeatherMode;
		event RecvExceptionEventHandler OnRecvException;
		event RecvNdbListEventHandler OnRecvNdbList;
		event RecvOpenEventHandler OnRecvOpen;
		event RecvQuitEventHandler OnRecvQuit;
		event RecvReservedKeyEventHandler OnRecvReservedKey;
		event RecvSimobjectDataEventHandler OnRecvSimobjectData;
		event RecvSimobjectDataBytypeEventHandler OnRecvSimobjectDataBytype;
		event RecvSystemStateEventHandler OnRecvSystemState;
		event RecvVorListEventHandler OnRecvVorList;
		event RecvWaypointListEventHandler OnRecvWaypointList;
		event RecvWeatherObservationEventHandler OnRecvWeatherObservation;
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// Items are addressed by string id through IsKnown, Find, GetValue and SetValue, and
	/// AddDataItem defaults to epsilon 0 and correction factor 1.
	/// </summary>
	public interface ISimConnectDynamic : IDisposable, ISimConnectSingleUpdate {
		event EventHandler<ISimConnect, ISimConnectDynamic> DataChanged;
		event EventHandler<ISimConnectDynamic, ISimConnectDataEventArgs> ValueChanged;
		uint DefineID { get; }
		uint RequestID { get; }
		uint ObjectID { get; }
		bool IsClientStructure { get; }
		bool IsStructure { get; }
		bool IsRegistered { get; }
		bool IsActive { get; }
		bool TaggedUpdates { get; set; }
		int CountDataItems { get; }
		IEnumerable<IDynamicSimConnectDataItem> DataItems { get; }
		IList<string> AllKeys { get; }
		ISimConnect SimConnect { get; }

		IDictionary<string, string> Dump();
		bool IsKnown(string id);
		object GetValue(string id);
		void SetValue(string id, object value);
		void Reset(int idx = -1);
		IDynamicSimConnectDataItem AddDataItem(string id, string name, string units, float epsilon = 0, double correctionfactor = 1);
		IDynamicSimConnectDataItem AddDataString(string id, string name);
		IDynamicSimConnectDataItem Find(string id);
		/// <summary>
		/// With no arguments this targets object 0, updates every sim frame, reports only changes,
		/// and returns a uint.
		/// </summary>
		uint RequestUpdates(uint objectID = 0, SIMCONNECT_PERIOD updatePeriod = SIMCONNECT_PERIOD.SIM_FRAME, bool onlyIfChanged = true, uint origin = 0, uint interval = 0, uint limit = 0);
		void StopUpdates(uint objectID = 0);
		void ForceUpdate(uint objectID = 0);
		void SendUpdate(uint objectID = 0);
		/// <summary>
		/// Returns the interface type, so callers get a new ISimConnectDynamic rather than a
		/// concrete class.
		/// </summary>
		ISimConnectDynamic Clone();
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	/// <summary>
	/// The four Open overloads take either a name alone, a host plus pipe name, a host plus port,
	/// or a host plus port with an IPv6 flag.
	/// </summary>
	public interface ISimConnectBase {
		void Open(string strAppName);
		void Open(string strAppName, string strHostName, string strPipeName);
		void Open(string strAppName, string strHostName, int iPort);
		void Open(string strAppName, string strHostName, int iPort, bool bIsIPV6);
		/// <summary>
		/// sendCloseMessage defaults to true; passing false closes without that message.
		/// </summary>
		void Close(bool sendCloseMessage = true);
		void StopEvents();
		bool IsConnected { get; }
		SimConnectMode Mode { get; set; }
		int InstanceID { get; }
	}
}
namespace IXROREN.neXt.SimConnect.Interfaces
{
	// Extends ISimConnectDynamic and exposes some more functionality from the internals
	internal interface ISimConnectDynamicInternal : ISimConnectDynamic, IDisposable {
		/// <summary>
		/// Adds short-index overloads of GetValue and SetValue next to the string-id ones from the
		/// base, and the short type matches InternalIndex on data items.
		/// </summary>
		string TypeName { get; }
		IDynamicSimConnectDataItem SetValue(short index, object val);
		object GetValue(short index);
		/// <summary>
		/// Takes the object, request and define ids that the public interface exposes only as
		/// read-only properties.
		/// </summary>
		void SetObjectInformation(uint dwObjectID, uint dwRequestID, uint dwDefineID);
		void RaiseChangedEvent(ISimConnectDataEventArgs e);
		/// <summary>
		/// This Parent is a mapping object, unlike the Parent on data items, which points to the
		/// dynamic object.
		/// </summary>
		IXROREN.neXt.SimConnectInterface.Custom.MappingBase<ISimConnectDynamicInternal> Parent { get; }
		int GetUnitId(string units);
		/// <summary>
		/// Sits beside GetUnitId; by its name it registers a unit only when it is not yet known.
		/// </summary>
		int RegUnitIfNew(string units);
		bool StaticMode { get; }
		bool WriteAccess { get; }
		bool Dirty { get; set; }

	}
}
namespace IXROREN.neXt.Logging
{
	/// <summary>
	/// Log severity levels, in order of ascending importance.
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// Values rise from Trace 0 to Fatal 5, so comparing levels numerically follows their
		/// severity.
		/// </summary>
		Trace,
		Debug,
		Info,
		Warn,
		Error,
		Fatal,
	}
}
namespace IXROREN.neXt.Logging
{
	/// <summary>
	/// Returns a bool so that callers can tell whether the message was written or dropped.
	/// </summary>
	internal interface ILog
	{
		/// <summary>
		/// Log a message the the log name, level and message func supplied.
		/// Returns true if the message got logged, false otherwise.
		/// </summary>
		/// <param name="logLevel">Severity of event</param>
		/// <param name="messageFunc">Function that will return message text when needed</param>
		/// <param name="exception">A thrown exception</param>
		/// <param name="formatParameters">Format parameters for message text</param>
		bool Log(LogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
	}
}
namespace IXROREN.neXt.Logging
{
	/// <summary>
	/// Represents a way to get a <see cref="ILog"/>
	/// </summary>
	internal interface ILogProvider
	{
		/// <summary>
		/// Gets the specified named logger.
		/// </summary>
		/// <param name="name">Name of the <see cref="ILog"/>.</param>
		/// <returns>The logger reference, contract that this method must always return a Log</returns>
		Logger GetLogger(string name);

        /// <summary>
        /// Opens a nested diagnostics context.
        /// </summary>
        /// <param name="message">The message to add to the diagnostics context.</param>
        /// <returns>A disposable that when disposed removes the message from the context.</returns>
        IDisposable OpenNestedContext(string message);

        /// <summary>
        /// Opens a mapped diagnostics context.
        /// </summary>
        /// <param name="key">A key.</param>
        /// <param name="value">A value.</param>
        /// <returns>A disposable that when disposed removes the map from the context.</returns>
        IDisposable OpenMappedContext(string key, string value);
	}
}
