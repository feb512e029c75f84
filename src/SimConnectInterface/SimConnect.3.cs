/*
 * Defines the numbered send identifiers inside the partial SimConnect class, a socket extension
 * method, and a per-event registration record. ClientEventRegistration stores an event's name and
 * numeric ID, which are fixed once built. It also keeps three flags that callers may change later,
 * and a set of definition strings that starts empty.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface.Custom;
namespace IXROREN.neXt.SimConnectInterface
{
	/// <summary>
	///     Class SimConnect supports communication with an MSFS flight simulator.
	/// </summary>
	internal sealed partial class SimConnect : ISimConnect, ISimConnectEvents, ISimConnectBase, ISimConnectNative, ISimConnectManaged, ISimConnectInternal
	{
		/// <summary>
		/// Members take implicit values from zero in declaration order: SIMCONNECT_SEND_ID_NULL is
		/// 0, Open is 1, Close is 2, and so on. Inserting or reordering a member shifts the value
		/// of every member after it.
		/// </summary>
		public enum SIMCONNECT_SEND_ID
		{
			SIMCONNECT_SEND_ID_NULL,
			Open,
			Close,
			Test,
			MapClientEventToSimEvent,
			TransmitClientEvent,
			SetSystemEventState,
			AddClientEventToNotificationGroup,
			RemoveClientEvent,
			SetNotificationGroupPriority,
			ClearNotificationGroup,
			RequestNotificationGroup,
			AddToDataDefinition,
			ClearDataDefinition,
			RequestDataOnSimObject,
			RequestDataOnSimObjectType,
			SetDataOnSimObject,
			MapInputEventToClientEvent,
			SetInputGroupPriority,
			RemoveInputEvent,
			ClearInputGroup,
			SetInputGroupState,
			RequestReservedKey,
			SubscribeToSystemEvent,
			UnsubscribeFromSystemEvent,
			WeatherRequestInterpolatedObservation,
			WeatherRequestObservationAtStation,
			WeatherRequestObservationAtNearestStation,
			WeatherCreateStation,
			WeatherRemoveStation,
			WeatherSetObservation,
			WeatherSetModeServer,
			WeatherSetModeTheme,
			WeatherSetModeGlobal,
			WeatherSetModeCustom,
			WeatherSetDynamicUpdateRate,
			WeatherRequestCloudState,
			WeatherCreateThermal,
			WeatherRemoveThermal,
			AICreateParkedATCAircraft,
			AICreateEnrouteATCAircraft,
			AICreateNonATCAircraft,
			AICreateSimulatedObject,
			AIReleaseControl,
			AIRemoveObject,
			AISetAircraftFlightPlan,
			ExecuteMissionAction,
			CompleteCustomMissionAction,
			CameraSetRelative6DOF,
			MenuAddItem,
			MenuDeleteItem,
			MenuAddSubItem,
			MenuDeleteSubItem,
			RequestSystemState,
			SetSystemState,
			MapClientDataNameToID,
			CreateClientData,
			AddToClientDataDefinition,
			ClearClientDataDefinition,
			RequestClientData,
			SetClientData,
			FlightLoad,
			FlightSave,
			FlightPlanLoad,
			Text,
			SubscribeToFacilities,
			UnsubscribeToFacilities,
			RequestFacilitiesList,
			/// <summary>
			/// Following the count through, RequestFacilitiesList is 67 and this member is 68. That
			/// equals the number of members before it, so it can serve as an exclusive upper bound.
			/// </summary>
			SIMCONNECT_SEND_ID_LAST
		}
	}
	internal static class SocketExtensions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsConnected(this System.Net.Sockets.Socket socket)
		{
			return true;
		}
	}
	/// <summary>
	/// Name, EventID and the Definitions reference have private setters and are assigned only by
	/// the constructor. The remaining flags stay publicly writable.
	/// </summary>
	internal class ClientEventRegistration
	{
		private string mName;

		private uint mEventID;

		private bool mIsCustomClientEvent;

		private bool mIsSimulationEvent;

		private bool mIsRegistered;

		/// <summary>
		/// The string set ignores duplicate adds and compares case-sensitively by default. Callers
		/// can change its contents through the getter even though the reference itself cannot be
		/// replaced.
		/// </summary>
		private HashSet<string> mDefinitions;

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				mName = value;
			}
		}

		public uint EventID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mEventID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				mEventID = value;
			}
		}

		/// <summary>
		/// This flag is false unless the constructor's optional argument sets it, but it can still
		/// be changed afterwards.
		/// </summary>
		public bool IsCustomClientEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mIsCustomClientEvent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				mIsCustomClientEvent = value;
			}
		}

		/// <summary>
		/// This flag is never set by the constructor, so it starts false until a caller assigns it.
		/// </summary>
		public bool IsSimulationEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mIsSimulationEvent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				mIsSimulationEvent = value;
			}
		}

		/// <summary>
		/// This flag also starts false after construction, and nothing in this class changes it.
		/// </summary>
		public bool IsRegistered
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mIsRegistered;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				mIsRegistered = value;
			}
		}

		public HashSet<string> Definitions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mDefinitions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				mDefinitions = value;
			}
		}

		/// <summary>
		/// Definitions is created before anything else, so it is never null once construction
		/// completes. For example, new ClientEventRegistration("X", 5) gives EventID 5,
		/// IsCustomClientEvent false and an empty Definitions set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClientEventRegistration(string eventname, uint clientEventID, bool isCustomClientEvent = false)
		{
			Definitions = new HashSet<string>();
			IsCustomClientEvent = isCustomClientEvent;
			Name = eventname;
			EventID = clientEventID;
		}
	}
}
