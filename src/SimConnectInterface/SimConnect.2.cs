using System;
using System.Linq;
using IXROREN.neXt.SimConnect.Serializers;

namespace IXROREN.neXt.SimConnectInterface
{
	/// <summary>
	/// Definition of the main wrapper class for SimConnect.
	/// This class can be instantiated to create a connection with a simulator.
	/// </summary>
	internal sealed partial class SimConnect : IXROREN.neXt.SimConnect.Interfaces.ISimConnect, IXROREN.neXt.SimConnect.Interfaces.ISimConnectEvents, IXROREN.neXt.SimConnect.Interfaces.ISimConnectBase, IXROREN.neXt.SimConnect.Interfaces.ISimConnectNative, IXROREN.neXt.SimConnect.Interfaces.ISimConnectManaged, IXROREN.neXt.SimConnect.Interfaces.ISimConnectInternal
	{
		#region native Interface
		/// <summary>
		/// Use this function to add the definition for a specific input event to a group
		/// </summary>
		/// <param name="eGroupID">The ID of the input event group that the input definition should be added to.</param>
		/// <param name="szInputDefinition">the exact name of the input specification.
		/// </param>
		/// <param name="eDownEventID">The pre-defined or client defined ID to transmit when this input specifiation
		/// event is received. Can be zero.
		/// </param>
		/// <param name="DownValue">An unsigned integer value to be transmitted with the event ID to the server. This
		/// number can be a value between 0 and 4294967295UL. The value is additional
		/// to the IDs, but its type (position, RPM, switch position) must be appropriate to the
		/// operation the ID performs. If the event is one of the pre-defined IDs this type is known.
		/// Otherwise it is determined by what the client application requires.
		/// </param>
		/// <param name="eUpEventID">The pre-defined or client defined ID to transmit when this input specification
		/// event is released. Can be zero.
		/// </param>
		/// <param name="UpValue">An unsigned integer value to be transmitted with the event ID to the server.
		/// </param>
		/// <param name="bMaskable">Can this input specification event be masked by higher priority clients?
		/// </param>
		/// <returns>Returns S_OK when the function succeeded, otherwise returns an error:
		/// E_FAIL (some error in input string).
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int MapInputEventToClientEvent(uint eGroupID, string szInputDefinition, uint eDownEventID, uint DownValue,
												uint eUpEventID, uint UpValue, bool bMaskable) { return MapInputEventToClientEvent(simConnectHandle, eGroupID, szInputDefinition, eDownEventID, DownValue, eUpEventID, UpValue, bMaskable); }

		/// <summary>
		/// Use this function to specify the priority of an input group.
		/// </summary>
		/// <param name="eGroupID">The ID of the input group to receive the priority.</param>
		/// <param name="uPriority"> An unsigned int value containing the priority of the group.
		/// </param>
		/// <returns>Returns S_OK when the function succeeded otherwise returns E_FAIL</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SetInputGroupPriority(uint eGroupID, uint uPriority) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.SetInputGroupPriority).WriteUInt(eGroupID).WriteUInt(uPriority)); }

		/// <summary>
		/// Use this function to remove an input specification event from an existing group
		/// </summary>
		/// <param name="eGroupID">The ID of the group that the input event will be removed from.</param>
		/// <param name="szInputDefinition">a string containing the exact name of the input specification.
		/// </param>
		/// <returns>Returns S_OK when the function succeeded, otherwise returns an error:
		/// E_FAIL (the group ID does not exist in the client, or the input definition was not
		/// found in the group).
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RemoveInputEvent(uint eGroupID, string szInputDefinition) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.RemoveInputEvent).WriteUInt(eGroupID).WriteString(szInputDefinition, 256)); }

		/// <summary>
		/// Use this function to clear the contents of an input group, leaving it empty,
		/// ready for adding definitions by calls to MapInputEventToClientEvent.
		/// </summary>
		/// <param name="eGroupID">The group ID</param>
		/// <returns>Returns S_OK when the function succeeded, otherwise returns an error:
		/// E_FAIL.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int ClearInputGroup(uint eGroupID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.ClearInputGroup).WriteUInt(eGroupID)); }

		/// <summary>
		/// Set the state of an input event group.
		/// </summary>
		/// <param name="eGroupID">The group ID</param>
		/// <param name="dwState">A value which can be either on or off (1 or 0).</param>
		/// <returns>Returns S_OK when the function succeeded, otherwise returns an error:
		/// E_FAIL.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SetInputGroupState(uint eGroupID, uint dwState) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.SetInputGroupState).WriteUInt(eGroupID).WriteUInt(dwState)); }

		/// <summary>
		/// Request and reserve a set of keys for events (key events used are undefined)
		/// </summary>
		/// <param name="eEventID">the client defined event ID to associate with these key events (note this is not
		/// the Windows Virtual Key code).</param>
		/// <returns>Returns S_OK when the function succeeded, otherwise returns an error: E_FAIL</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestReservedKey(uint eEventID) { return RequestReservedKey(eEventID, "", "", ""); }
		/// <summary>
		/// Request and reserve a set of keys for events, supplying a key choice.
		/// </summary>
		/// <param name="eEventID">The event ID to be applied to the reserved key.</param>
		/// <param name="szKeyChoice1">a string containing the keys to be used.The string may
		/// contain any combination of the modifier keys (SHIFT, CTRL and ALT) or one conventional key
		/// such as a letter, a number or F1 to F12. All the elements of the string must be in upper case
		/// and separated by a + sign. For example "ALT+SHIFT+Y".
		/// </param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestReservedKey(uint eEventID, string szKeyChoice1) { return RequestReservedKey(eEventID, szKeyChoice1, "", ""); }
		/// <summary>
		/// Request and reserve a set of keys for events, supplying a key choice.
		/// </summary>
		/// <param name="eEventID">The event ID to be applied to the reserved key.</param>
		/// <param name="szKeyChoice1">a string containing the keys to be used.The string may
		/// contain any combination of the modifier keys (SHIFT, CTRL and ALT) or one conventional key
		/// such as a letter, a number or F1 to F12. All the elements of the string must be in upper case
		/// and separated by a + sign. For example "ALT+SHIFT+Y".
		/// </param>
		/// <param name="szKeyChoice2">another string containing keys, as above. This allows multiple
		/// choice if the first choice is unavailable. Use empty string if not used.
		/// </param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestReservedKey(uint eEventID, string szKeyChoice1, string szKeyChoice2) { return RequestReservedKey(eEventID, szKeyChoice1, szKeyChoice2, ""); }
		/// <summary>
		/// Request and reserve a set of keys for events, supplying a key choice.
		/// </summary>
		/// <param name="eEventID">The event ID to be applied to the reserved key.</param>
		/// <param name="szKeyChoice1">a string containing the keys to be used.The string may
		/// contain any combination of the modifier keys (SHIFT, CTRL and ALT) or one conventional key
		/// such as a letter, a number or F1 to F12. All the elements of the string must be in upper case
		/// and separated by a + sign. For example "ALT+SHIFT+Y".
		/// </param>
		/// <param name="szKeyChoice2">another string containing keys, as above. This allows multiple
		/// choice if the first choice is unavailable. Use empty string if not used.
		/// </param>
		/// <param name="szKeyChoice3">another string containing keys, as above. This allows multiple
		/// choice if the first choice is unavailable. Use empty string if not used.
		/// </param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestReservedKey(uint eEventID, string szKeyChoice1, string szKeyChoice2, string szKeyChoice3) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.RequestReservedKey).WriteUInt(eEventID).WriteString(szKeyChoice1, 30).WriteString(szKeyChoice2, 30).WriteString(szKeyChoice3, 30)); }

		/// <summary>
		/// Request notification when a specific system event occurs.
		/// </summary>
		/// <param name="eEventID">the client defined event ID to associate with the requested system event.
		/// </param>
		/// <param name="SystemEventName">a string containing the name of the SimConnect specific event you are
		/// requesting. For a list of the system event names see SimConnect Events.
		/// </param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SubscribeToSystemEvent(uint eEventID, string SystemEventName) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.SubscribeToSystemEvent).WriteUInt(eEventID).WriteString(SystemEventName, 256)); }

		/// <summary>
		/// Request that notification of a specific system event is stopped.
		/// </summary>
		/// <param name="eEventID">the client defined event ID originally associated with the subscribed system
		/// event.
		/// </param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int UnsubscribeFromSystemEvent(uint eEventID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.UnsubscribeFromSystemEvent).WriteUInt(eEventID)); }

		/// <summary>
		/// Request a weather observation interpolated for the specified position.
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude where to observe the weather.</param>
		/// <param name="lon">the longitude where to observe the weather.</param>
		/// <param name="alt">the altitude where to observe the weather.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherRequestInterpolatedObservation(uint eRequestID, float lat, float lon, float alt) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherRequestInterpolatedObservation).WriteUInt(eRequestID).WriteFloat(lat).WriteFloat(lon).WriteFloat(alt)); }

		/// <summary>
		/// Request the weather above a specified weather station.
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="szICAO">the nearby ICAO weather station.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherRequestObservationAtStation(uint eRequestID, string szICAO) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherRequestObservationAtStation).WriteUInt(eRequestID).WriteString(szICAO, 5)); }

		/// <summary>
		/// Request the weather from the nearest weather station
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude where to observe the weather.</param>
		/// <param name="lon">the longitude where to observe the weather.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherRequestObservationAtNearestStation(uint eRequestID, float lat, float lon) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherRequestObservationAtNearestStation).WriteUInt(eRequestID).WriteFloat(lat).WriteFloat(lon)); }

		/// <summary>
		/// Create a weather station providing weather reports for a specific location.
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="szICAO">the ICAO airport code.</param>
		/// <param name="szName">the station name.</param>
		/// <param name="lat">the station latitude.</param>
		/// <param name="lon">the station longitude.</param>
		/// <param name="alt">the station altitude.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateStation(uint eRequestID, string szICAO, string szName, float lat, float lon, float alt) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherCreateStation).WriteUInt(eRequestID).WriteString(szICAO, 5).WriteString(szName, 256).WriteFloat(lat).WriteFloat(lon).WriteFloat(alt)); }

		/// <summary>
		/// Permanently remove a previously created weather station.
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="szICAO">the station ICAO.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherRemoveStation(uint eRequestID, string szICAO) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherRemoveStation).WriteUInt(eRequestID).WriteString(szICAO, 5)); }

		/// <summary>
		/// Set the current weather observations
		/// </summary>
		/// <param name="Seconds">the integration time for the METAR</param>
		/// <param name="szMETAR">a string containing the entire METAR</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherSetObservation(uint Seconds, string szMETAR) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherSetObservation).WriteUInt(Seconds).WriteStringZ(szMETAR)); }

		/// <summary>
		/// Set SimConnect into server weather mode.
		/// </summary>
		/// <param name="dwPort">the TCP/IP port to use to transmit weather information.</param>
		/// <param name="dwSeconds">the integrating time for the METAR.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherSetModeServer(uint dwPort, uint dwSeconds) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherSetModeServer).WriteUInt(dwPort).WriteUInt(dwSeconds)); }

		/// <summary>
		/// Set SimConnect into weather theme mode.
		/// </summary>
		/// <param name="szThemeName">The name of the theme.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherSetModeTheme(string szThemeName) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherSetModeTheme).WriteString(szThemeName, 256)); }

		/// <summary>
		/// Set SimConnect into global weather mode.
		/// The global weather data is specified in a file.
		/// </summary>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherSetModeGlobal() { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherSetModeGlobal)); }

		/// <summary>
		/// Set SimConnect into custom model.
		/// </summary>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherSetModeCustom() { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherSetModeCustom)); }

		/// <summary>
		/// Set the frequency of updates to dynamic weather conditions from the simulation.
		/// </summary>
		/// <param name="dwRate">the update rate, in seconds. The default is 180 seconds(3 minutes).</param>
		/// <returns>Returns S_OK when the function succeeded.
		/// This function will generate the following exception: SIMCONNECT_EXCEPTION_UNRECOGNIZED_ID.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherSetDynamicUpdateRate(uint dwRate) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherSetDynamicUpdateRate).WriteUInt(dwRate)); }

		/// <summary>
		/// Request cloud state information within a rectangular region of the 3D sky.
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="minLat">the minimum latitude.</param>
		/// <param name="minLon">the minimum longitude.</param>
		/// <param name="minAlt">the minimum altitude.</param>
		/// <param name="maxLat">the maximum latitude.</param>
		/// <param name="maxLon">the maximum longitude.</param>
		/// <param name="maxAlt">the maximum altitude.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherRequestCloudState(uint eRequestID, float minLat, float minLon, float minAlt,
			float maxLat, float maxLon, float maxAlt) { return WeatherRequestCloudState(eRequestID, minLat, minLon, minAlt, maxLat, maxLon, maxAlt, 0); }

		/// <summary>
		/// Request cloud state information within a rectangular region of the 3D sky.
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="minLat">the minimum latitude.</param>
		/// <param name="minLon">the minimum longitude.</param>
		/// <param name="minAlt">the minimum altitude.</param>
		/// <param name="maxLat">the maximum latitude.</param>
		/// <param name="maxLon">the maximum longitude.</param>
		/// <param name="maxAlt">the maximum altitude.</param>
		/// <param name="dwFlags">the information request flag.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherRequestCloudState(uint eRequestID, float minLat, float minLon, float minAlt,
			float maxLat, float maxLon, float maxAlt, uint dwFlags) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherRequestCloudState).WriteUInt(eRequestID).WriteFloat(minLat).WriteFloat(minLon).WriteFloat(minAlt).WriteFloat(maxLat).WriteFloat(maxLon).WriteFloat(maxAlt).WriteUInt(dwFlags)); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, 3.0f, 0.05f, 3.0f, 0.2f, 0.4f, 0.1f, 0.4f, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, coreRate, 0.05f, 3.0f, 0.2f, 0.4f, 0.1f, 0.4f, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <param name="coreTurbulence">the core turbulence [m/s].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate, float coreTurbulence) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, coreRate, coreTurbulence, 3.0f, 0.2f, 0.4f, 0.1f, 0.4f, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <param name="coreTurbulence">the core turbulence [m/s].</param>
		/// <param name="sinkRate">the sink rate [m/s].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate, float coreTurbulence, float sinkRate) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, coreRate, coreTurbulence, sinkRate, 0.2f, 0.4f, 0.1f, 0.4f, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <param name="coreTurbulence">the core turbulence [m/s].</param>
		/// <param name="sinkRate">the sink rate [m/s].</param>
		/// <param name="sinkTurbulence">the sink turbulence [m/s].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate, float coreTurbulence,
			float sinkRate, float sinkTurbulence) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, coreRate, coreTurbulence, sinkRate, sinkTurbulence, 0.4f, 0.1f, 0.4f, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <param name="coreTurbulence">the core turbulence [m/s].</param>
		/// <param name="sinkRate">the sink rate [m/s].</param>
		/// <param name="sinkTurbulence">the sink turbulence [m/s].</param>
		/// <param name="coreSize">the core size [m].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate, float coreTurbulence,
			float sinkRate, float sinkTurbulence, float coreSize) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, coreRate, coreTurbulence, sinkRate, sinkTurbulence, coreSize, 0.1f, 0.4f, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <param name="coreTurbulence">the core turbulence [m/s].</param>
		/// <param name="sinkRate">the sink rate [m/s].</param>
		/// <param name="sinkTurbulence">the sink turbulence [m/s].</param>
		/// <param name="coreSize">the core size [m].</param>
		/// <param name="coreTransitionSize">the core transition size [m].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate, float coreTurbulence,
			float sinkRate, float sinkTurbulence, float coreSize, float coreTransitionSize) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, coreRate, coreTurbulence, sinkRate, sinkTurbulence, coreSize, coreTransitionSize, 0.4f, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <param name="coreTurbulence">the core turbulence [m/s].</param>
		/// <param name="sinkRate">the sink rate [m/s].</param>
		/// <param name="sinkTurbulence">the sink turbulence [m/s].</param>
		/// <param name="coreSize">the core size [m].</param>
		/// <param name="coreTransitionSize">the core transition size [m].</param>
		/// <param name="sinkLayerSize">the sink layer size [m].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate, float coreTurbulence, float sinkRate,
			float sinkTurbulence, float coreSize, float coreTransitionSize, float sinkLayerSize) { return WeatherCreateThermal(eRequestID, lat, lon, alt, radius, height, coreRate, coreTurbulence, sinkRate, sinkTurbulence, coreSize, coreTransitionSize, sinkLayerSize, 0.1f); }

		/// <summary>
		/// Create a thermal in the sky at the location specified, with the sink rate specified,
		/// and of the size specified (all lengths are in meters).
		/// Several clients can create thermals at once.
		/// If two thermals overlap the one with the higher lift rate takes precedence.
		/// There can be up to 512 thermals created with this funtion (including effects that cannot be claimed back).
		/// </summary>
		/// <param name="eRequestID">the ID of the request.</param>
		/// <param name="lat">the latitude.</param>
		/// <param name="lon">the longitude.</param>
		/// <param name="alt">the altitude.</param>
		/// <param name="radius">the radius.</param>
		/// <param name="height">the height.</param>
		/// <param name="coreRate">the core rate [m/s].</param>
		/// <param name="coreTurbulence">the core turbulence [m/s].</param>
		/// <param name="sinkRate">the sink rate [m/s].</param>
		/// <param name="sinkTurbulence">the sink turbulence [m/s].</param>
		/// <param name="coreSize">the core size [m].</param>
		/// <param name="coreTransitionSize">the core transition size [m].</param>
		/// <param name="sinkLayerSize">the sink layer size [m].</param>
		/// <param name="sinkTransitionSize">the sink transition size [m].</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This policy may be changed to enable more thermals, or different management of the numbers of thermals
		/// based on the application's need to see the effect. Note that many aircrafts did not support thermals in the
		/// simulation, so in those cases even if one is created it will have no effect.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherCreateThermal(uint eRequestID, float lat, float lon, float alt,
			float radius, float height, float coreRate, float coreTurbulence, float sinkRate, float sinkTurbulence,
			float coreSize, float coreTransitionSize, float sinkLayerSize, float sinkTransitionSize) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherCreateThermal).WriteUInt(eRequestID).WriteFloat(lat).WriteFloat(lon).WriteFloat(alt).WriteFloat(radius).WriteFloat(height).WriteFloat(coreRate).WriteFloat(coreTurbulence).WriteFloat(sinkRate).WriteFloat(sinkTurbulence).WriteFloat(coreSize).WriteFloat(coreTransitionSize).WriteFloat(sinkLayerSize).WriteFloat(sinkTransitionSize)); }

		/// <summary>
		/// Delete a thermal.
		/// </summary>
		/// <param name="eObjectID">the object ID.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int WeatherRemoveThermal(uint eObjectID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.WeatherRemoveThermal).WriteUInt(eObjectID)); }

		/// <summary>
		/// Create a parked ATC aircraft for AI manipulation. If an aircraft is already parked at the airport,
		/// the new aircraft will not overlap it. If there are no more parking spots, the aircraft will not be created.
		/// </summary>
		/// <param name="szContainerTitle">the name of the container title for the parked aircraft.</param>
		/// <param name="szTailNumber">the desired tail number (56 chars maximum). If kept empty, the same registration
		/// code as the user can be used.</param>
		/// <param name="szAirportID">the airport ICAO code.</param>
		/// <param name="eRequestID">the object ID of the agent making the request.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int AICreateParkedATCAircraft(string szContainerTitle, string szTailNumber,
				string szAirportID, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AICreateParkedATCAircraft).WriteString(szContainerTitle, 256).WriteString(szTailNumber, 12).WriteString(szAirportID, 5).WriteUInt(eRequestID)); }

		/// <summary>
		/// Create an enroute ATC aircraft for AI manipulation.
		/// </summary>
		/// <param name="szContainerTitle">the name of the container title for the enroute aircraft.</param>
		/// <param name="szTailNumber">the desired tail number (56 chars maximum). If kept empty, the same registration
		/// code as the user can be used.</param>
		/// <param name="iFlightNumber">the flight number.</param>
		/// <param name="szFlightPlanPath">the path of the flight plan (if kept empty it will search the default path
		/// for a "active.pln").</param>
		/// <param name="dFlightPlanPosition">the position on the flight plan [m].</param>
		/// <param name="bTouchAndGo">a value indicating whether the aircraft will be in Touch&amp;Go or not.</param>
		/// <param name="eRequestID">the object ID of the agent making the request.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int AICreateEnrouteATCAircraft(string szContainerTitle, string szTailNumber, int iFlightNumber,
												string szFlightPlanPath, double dFlightPlanPosition, bool bTouchAndGo,
												uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AICreateEnrouteATCAircraft).WriteString(szContainerTitle, 256).WriteString(szTailNumber, 12).WriteInt(iFlightNumber).WriteString(szFlightPlanPath, 260).WriteDouble(dFlightPlanPosition).WriteUInt(bTouchAndGo ? 1u : 0u).WriteUInt(eRequestID)); }

		/// <summary>
		/// Create a non ATC aircraft for AI manipulation.
		/// </summary>
		/// <param name="szContainerTitle">the name of the container title for the enroute aircraft.</param>
		/// <param name="szTailNumber">the desired tail number (56 chars maximum). If kept empty, the same registration
		/// code as the user can be used.</param>
		/// <param name="InitPos">the <see cref="SIMCONNECT_DATA_INITPOSITION"/> specifying the aircraft initial position.</param>
		/// <param name="eRequestID">the object ID of the agent making the request.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int AICreateNonATCAircraft(string szContainerTitle, string szTailNumber, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_DATA_INITPOSITION InitPos, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AICreateNonATCAircraft).WriteString(szContainerTitle, 256).WriteString(szTailNumber, 12).WriteBytes(dsm.GetBytes(InitPos)).WriteUInt(eRequestID)); }

		/// <summary>
		/// Create a simulated object for AI manipulation.
		/// </summary>
		/// <param name="szContainerTitle">the name of the container title for the simulated object.</param>
		/// <param name="InitPos">the <see cref="SIMCONNECT_DATA_INITPOSITION"/> specifying the simulated object initial position.</param>
		/// <param name="eRequestID">the object ID of the agent making the request.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int AICreateSimulatedObject(string szContainerTitle, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_DATA_INITPOSITION InitPos, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AICreateSimulatedObject).WriteString(szContainerTitle, 256).WriteBytes(dsm.GetBytes(InitPos)).WriteUInt(eRequestID)); }

		/// <summary>
		/// Release control of a created object
		/// </summary>
		/// <param name="dwObjectID">the object ID of the object to be released</param>
		/// <param name="eRequestID">the object ID of the agent making the request</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>It is considered good practice to release any objects you have taken control of, and can
		/// significantly reduce the numbers of objects that need to be managed by the simulation. The object
		/// will remain after released, but it's AI will immediately try and return to what you were doing
		/// before you took control of it.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int AIReleaseControl(uint dwObjectID, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AIReleaseControl).WriteUInt(dwObjectID).WriteUInt(eRequestID)); }

		/// <summary>
		/// Remove an obejct from the simulation
		/// </summary>
		/// <param name="dwObjectID">the object ID of the object to be removed</param>
		/// <param name="eRequestID">the object ID of the agent making the request</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int AIRemoveObject(uint dwObjectID, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AIRemoveObject).WriteUInt(dwObjectID).WriteUInt(eRequestID)); }

		/// <summary>
		/// Trigger an aircraft to load or re-load a flight plan. It will automatically climb to the correct altitude.
		/// </summary>
		/// <param name="dwObjectID">the object ID of the aircraft</param>
		/// <param name="szFlightPlanPath">the complete path for the flight plan</param>
		/// <param name="eRequestID">the object ID of the agent making the request</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int AISetAircraftFlightPlan(uint dwObjectID, string szFlightPlanPath, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AISetAircraftFlightPlan).WriteUInt(dwObjectID).WriteString(szFlightPlanPath, 260).WriteUInt(eRequestID)); }

		/// <summary>
		/// Trigger a previously intialized mission action to be executed on the user's plane.
		/// </summary>
		/// <param name="guidInstanceId">the Guid generated when the MISSION_ACTIONS entries are created in the SimObject definition.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int ExecuteMissionAction(Guid guidInstanceId) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.ExecuteMissionAction).WriteGuid(guidInstanceId)); }

		/// <summary>
		/// Send a message to the default COM1 port that indicates a CUSTOM_ACTION mission action queued by the specified Guid has been completed.
		/// </summary>
		/// <param name="guidInstanceId">the Guid generated when the MISSION_ACTIONS entries are created in the SimObject definition.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int CompleteCustomMissionAction(Guid guidInstanceId) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.CompleteCustomMissionAction).WriteGuid(guidInstanceId)); }

		/// <summary>
		/// Set the camera position and orientation in the world.
		/// </summary>
		/// <param name="fDeltaX">the X translation from the current position in meters.</param>
		/// <param name="fDeltaY">the Y translation from the current position in meters.</param>
		/// <param name="fDeltaZ">the Z translation from the current position in meters.</param>
		/// <param name="fPitchDeg">the pitch offset from the current pitch in degrees.</param>
		/// <param name="fBankDeg">the bank offset from the current bank offset in degrees.</param>
		/// <param name="fHeadingDeg">the heading offset from the current heading in degrees.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int CameraSetRelative6DOF(float fDeltaX, float fDeltaY, float fDeltaZ, float fPitchDeg, float fBankDeg, float fHeadingDeg) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.CameraSetRelative6DOF).WriteFloat(fDeltaX).WriteFloat(fDeltaY).WriteFloat(fDeltaZ).WriteFloat(fPitchDeg).WriteFloat(fBankDeg).WriteFloat(fHeadingDeg)); }

		/// <summary>
		/// Add a new entry to the main menu.
		/// </summary>
		/// <param name="szMenuItem">the name of the menu entry.</param>
		/// <param name="eMenuEventID">the unique menu event ID.</param>
		/// <param name="dwData">an arbitrary integer to be associated with this event.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>Parameter <paramref name="dwData"/> is reserved for future use. Set this to zero.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int MenuAddItem(string szMenuItem, uint eMenuEventID, uint dwData) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.MenuAddItem).WriteString(szMenuItem, 256).WriteUInt(eMenuEventID).WriteUInt(dwData)); }

		/// <summary>
		/// Remove an entry from the main menu.
		/// </summary>
		/// <param name="eMenuEventID">the unique menu event ID.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int MenuDeleteItem(uint eMenuEventID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.MenuDeleteItem).WriteUInt(eMenuEventID)); }

		/// <summary>
		/// Add a new entry to the main menu as a child of the the specified menu.
		/// </summary>
		/// <param name="eMenuEventID">the client defined ID of the parent main menu entry.</param>
		/// <param name="szMenuItem">the name of the menu entry.</param>
		/// <param name="eSubMenuEventID">a client defined ID to associate with the new menu entry</param>
		/// <param name="dwData">an arbitrary integer to be associated with this event.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>Parameter <paramref name="dwData"/> is reserved for future use. Set this to zero.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int MenuAddSubItem(uint eMenuEventID, string szMenuItem, uint eSubMenuEventID,
									uint dwData) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.MenuAddSubItem).WriteUInt(eMenuEventID).WriteString(szMenuItem, 256).WriteUInt(eSubMenuEventID).WriteUInt(dwData)); }

		/// <summary>
		/// Remove an entry from the main menu which is a child to the specified menuEventID.
		/// </summary>
		/// <param name="eMenuEventID">the client defined ID of the parent main menu entry.</param>
		/// <param name="eSubMenuEventID">the client defined ID of the child menu entry.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int MenuDeleteSubItem(uint eMenuEventID, uint eSubMenuEventID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.MenuDeleteSubItem).WriteUInt(eMenuEventID).WriteUInt(eSubMenuEventID)); }

		/// <summary>
		/// Get information about the simulator state.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="szState">the name of the state. The valid names are 'Sim','FlightLoaded','FlightPlan','Paused','SimRunning'.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestSystemState(uint eRequestID, string szState) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.RequestSystemState).WriteUInt(eRequestID).WriteString(szState, 256)); }

		/// <summary>
		/// Set the current sim state as per the specified state name.
		/// </summary>
		/// <param name="szState">the name of the state. The valid names are 'Sim','DialogMode','AircraftLoaded','FlightLoaded','FlightPlan'.</param>
		/// <param name="dwInteger">the integer parameter. In some cases with custom setups it could be usable.
		/// With default setup is useless and must be set to zero.</param>
		/// <param name="fFloat">the float parameter. In some cases with custom setups it could be usable.
		/// With default setup is useless and must be set to zero.</param>
		/// <param name="szString">the string parameter.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>Set state 'Sim': dwInteger is 0 or 1 (to start or stop the simulator); set state 'DialogMode':
		/// dwInteger is 0 or 1 (to end or start the dialog mode); set state 'AircraftLoaded' and 'FlightLoaded': szString
		/// is the path of the respective to be loaded file; set state 'FlightPlan': szString the the path of the flight plan
		/// to be loaded.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SetSystemState(string szState, uint dwInteger, float fFloat, string szString) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.SetSystemState).WriteString(szState, 256).WriteUInt(dwInteger).WriteFloat(fFloat).WriteString(szString, 256)); }

		/// <summary>
		/// Associate a client data ID with a string name.
		/// Creates a new ID if the name does not exist or just re-map the ID if name already exists.
		/// </summary>
		/// <param name="szClientDataName">the null-terminated string containing the client data name.</param>
		/// <param name="eClientDataID">the client defined ID to associate with the name.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>This method can fail if too many IDs have been mapped. Currently the maximum is set to 1000.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int MapClientDataNameToID(string szClientDataName, uint eClientDataID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.MapClientDataNameToID).WriteString(szClientDataName, 256).WriteUInt(eClientDataID)); }

		/// <summary>
		/// Allocate an block of memory for client data. The data will be associated with a client data ID and a
		/// client data definition.
		/// </summary>
		/// <param name="dataType">the <see cref="Type"/> of the object to be used for the client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		/// <remarks>Be sure to pass an object that correctly support the StructLayout attribute (and
		/// that was correctly defined exactly as the SimConnect buffer)!</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int CreateClientData(Type dataType) { DataStructData dataStruct = dsm.ClientData(dataType); return dataStruct == null ? (int)HResult.Fail : Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.CreateClientData).WriteUInt(dataStruct.eClientDataID).WriteUInt((uint)dsm.SizeOf(dataStruct)).WriteUInt(((IXROREN.neXt.SimConnect.Interfaces.ClientDataStructAttribute)dataStruct.dsa).IsReadOnly ? 1u : 0u)); }

		/// <summary>
		/// Internal, so the DataStructureManager adds a client data structure as one block of
		/// dwSizeOrType bytes under datum id 0; the flags are not sent. Returns 0 when sent.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal int AddToClientDataDefinition(uint dwDefineID, uint dwSizeOrType,
												IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CREATE_CLIENT_DATA_FLAG flags) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.AddToClientDataDefinition).WriteUInt(dwDefineID).WriteUInt(0).WriteUInt(dwSizeOrType).WriteFloat(0).WriteUInt(0)); }

		/// <summary>
		/// Request the client data.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="dataInstance">the buffer with client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, object dataInstance) { return RequestClientData(eRequestID, dataInstance.GetType()); }

		/// <summary>
		/// Request the client data.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="dataInstance">the buffer with client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, object dataInstance) { return RequestClientData(eRequestID, Period, dataInstance.GetType()); }

		/// <summary>
		/// Request the client data.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="dataInstance">the buffer with client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, object dataInstance) { return RequestClientData(eRequestID, Period, Flags, dataInstance.GetType()); }

		/// <summary>
		/// Request the client data.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="origin">the number of DATA_PERIOD to skip before the first DATA_REQUEST.</param>
		/// <param name="dataInstance">the buffer with client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, object dataInstance) { return RequestClientData(eRequestID, Period, Flags, origin, dataInstance.GetType()); }

		/// <summary>
		/// Request the client data.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="origin">the number of DATA_PERIOD to skip before the first DATA_REQUEST.</param>
		/// <param name="interval">the number of DATA_PERIOD between each DATA_REQUEST.</param>
		/// <param name="dataInstance">the buffer with client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, object dataInstance) { return RequestClientData(eRequestID, Period, Flags, origin, interval, dataInstance.GetType()); }

		/// <summary>
		/// Request the client data.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="origin">the number of DATA_PERIOD to skip before the first DATA_REQUEST.</param>
		/// <param name="interval">the number of DATA_PERIOD between each DATA_REQUEST.</param>
		/// <param name="limit">the number of DATA_REQUEST messages to send (0 value means
		/// send repeatedly forever).</param>
		/// <param name="dataInstance">the buffer with client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, object dataInstance) { return RequestClientData(eRequestID, Period, Flags, origin, interval, limit, dataInstance.GetType()); }


		/// <summary>
		/// Request the client data.
		/// Creates a data block to be sent based on information of the block <see cref="Type"/>.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="dataType">the <see cref="Type"/> of the client data object.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, System.Type dataType) { return RequestClientData(eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD.ONCE, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0, dataType); }

		/// <summary>
		/// Request the client data.
		/// Creates a data block to be sent based on information of the block <see cref="Type"/>.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="dataType">the <see cref="Type"/> of the client data object.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, System.Type dataType) { return RequestClientData(eRequestID, Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0, dataType); }

		/// <summary>
		/// Request the client data.
		/// Creates a data block to be sent based on information of the block <see cref="Type"/>.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="dataType">the <see cref="Type"/> of the client data object.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, System.Type dataType) { return RequestClientData(eRequestID, Period, Flags, 0, 0, 0, dataType); }

		/// <summary>
		/// Request the client data.
		/// Creates a data block to be sent based on information of the block <see cref="Type"/>.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="origin">the number of DATA_PERIOD to skip before the first DATA_REQUEST.</param>
		/// <param name="dataType">the <see cref="Type"/> of the client data object.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, System.Type dataType) { return RequestClientData(eRequestID, Period, Flags, origin, 0, 0, dataType); }

		/// <summary>
		/// Request the client data.
		/// Creates a data block to be sent based on information of the block <see cref="Type"/>.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="origin">the number of DATA_PERIOD to skip before the first DATA_REQUEST.</param>
		/// <param name="interval">the number of DATA_PERIOD between each DATA_REQUEST.</param>
		/// <param name="dataType">the <see cref="Type"/> of the client data object.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, System.Type dataType) { return RequestClientData(eRequestID, Period, Flags, origin, interval, 0, dataType); }

		/// <summary>
		/// Request the client data.
		/// Creates a data block to be sent based on information of the block <see cref="Type"/>.
		/// </summary>
		/// <param name="eRequestID">the client defined request ID.</param>
		/// <param name="Period">an element from the <see cref="SIMCONNECT_CLIENT_DATAPERIOD"/> enum, defining
		/// the reporting period.</param>
		/// <param name="Flags">an element from the <see cref="SIMCONNECT_CLIENT_DATAREQUEST"/> flag, defining
		/// whether to send repeatdly or just once or changed.</param>
		/// <param name="origin">the number of DATA_PERIOD to skip before the first DATA_REQUEST.</param>
		/// <param name="interval">the number of DATA_PERIOD between each DATA_REQUEST.</param>
		/// <param name="limit">the number of DATA_REQUEST messages to send (0 value means
		/// send repeatedly forever).</param>
		/// <param name="dataType">the <see cref="Type"/> of the client data object.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestClientData(uint eRequestID, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_PERIOD Period, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit, System.Type dataType) { DataStructData dataStruct = dsm.ClientData(dataType); return dataStruct == null ? (int)HResult.Fail : Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.RequestClientData).WriteUInt(dataStruct.eClientDataID).WriteUInt(eRequestID).WriteUInt(dataStruct.eDefineID).WriteUInt((uint)Period).WriteUInt((uint)Flags).WriteUInt(origin).WriteUInt(interval).WriteUInt(limit)); }



		/// <summary>
		/// Transmit updated data to linked simulation vars of the client data.
		/// </summary>
		/// <param name="pDataSet">the buffer containing the client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SetClientData(object pDataSet) { return SetClientData(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, pDataSet); }

		/// <summary>
		/// Transmit updated data to linked simulation vars of the client data.
		/// </summary>
		/// <param name="Flags">additional flags.</param>
		/// <param name="pDataSet">the buffer containing the client data.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SetClientData(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_SET_FLAG Flags, object pDataSet) { DataStructData dataStruct = dsm.ClientData(pDataSet.GetType()); if (dataStruct == null) { return (int)HResult.Fail; } byte[] data = dsm.GetBytes(pDataSet, (Flags & IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_CLIENT_DATA_SET_FLAG.TAGGED) != 0); return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.SetClientData).WriteUInt(dataStruct.eClientDataID).WriteUInt(dataStruct.eDefineID).WriteUInt((uint)Flags).WriteUInt(0).WriteUInt((uint)data.Length).WriteBytes(data)); }

		/// <summary>
		/// Load the specified flight file.
		/// </summary>
		/// <param name="szFileName">the full path of the file.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int FlightLoad(string szFileName) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.FlightLoad).WriteString(szFileName, 260)); }

		/// <summary>
		/// Call this to save the current flight to disk.
		/// </summary>
		/// <param name="szFileName">the full path + name of the file.</param>
		/// <param name="szTitle">a string containing the title of the flight. A maximum of 255 characters is allowed.</param>
		/// <param name="szDescription">a string containing the description of the flight. A maximum
		/// of 2047 characters is allowed.</param>
		/// <param name="Flags">One of the Simulation FlightSaveFlags values.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int FlightSave(string szFileName, string szTitle, string szDescription, uint Flags) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.FlightSave).WriteString(szFileName, 260).WriteString(szTitle, 256).WriteString(szDescription, 256).WriteUInt(Flags)); }

		/// <summary>
		/// Call this to load the specified flight plan file.
		/// </summary>
		/// <param name="szFileName">a string containing the full path (apart from the file extension) of the flight plan file.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int FlightPlanLoad(string szFileName) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.FlightPlanLoad).WriteString(szFileName, 260)); }

		/// <summary>
		/// Request information about facilities of the requested type within the user's current viewable range.
		/// </summary>
		/// <param name="type">the type of facilities to search.</param>
		/// <param name="eRequestID">the client defined ID for this call.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SubscribeToFacilities(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_FACILITY_LIST_TYPE type, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.SubscribeToFacilities).WriteUInt((uint)type).WriteUInt(eRequestID)); }

		/// <summary>
		/// Cancel the search of facilites previously set with <see cref="SubscribeToFacilities(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_FACILITY_LIST_TYPE, uint)"/>.
		/// </summary>
		/// <param name="type">the type of facilities to search.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int UnsubscribeToFacilities(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_FACILITY_LIST_TYPE type) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.UnsubscribeToFacilities).WriteUInt((uint)type)); }

		/// <summary>
		/// Request that all the facilities of the requested type are sent. The number of data packets returned will
		/// depend on the number of facilities.
		/// </summary>
		/// <param name="type">the type of facilities to search.</param>
		/// <param name="eRequestID">the client defined ID for this call.</param>
		/// <returns>Returns S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int RequestFacilitiesList(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_FACILITY_LIST_TYPE type, uint eRequestID) { return Send(simConnectHandle, new SendPacket(SIMCONNECT_SEND_ID.RequestFacilitiesList).WriteUInt((uint)type).WriteUInt(eRequestID)); }


		/// <summary>
		/// Returns 0 (S_OK) when the packet was sent, a negative value when it could not be; the
		/// simulator answers an unknown define id with an exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int ClearDataDefinition(uint eDefineID) { return Send(simConnectHandle, new IXROREN.neXt.SimConnect.Serializers.SendPacket(SIMCONNECT_SEND_ID.ClearDataDefinition).WriteUInt(eDefineID)); }
		#endregion

		/// <summary>
		/// The body leaves the time point unused, so calling this never changes what CheckTimeOut
		/// reports.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void SetTimeOut(ulong timePoint)
		{
		}

		/// <summary>
		/// Always reports true whatever was passed to SetTimeOut, so any loop that waits on this
		/// check ends on the first test.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal bool CheckTimeOut() { return true; }

		/// <summary>
		/// Check if the connection has been established.
		/// </summary>
		public bool IsConnected { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return opened && (tcpClient == null || tcpClient.Connected); } }

		#region no longer used
		/// <summary>
		/// The empty add and remove accessors drop every handler, so subscribing is allowed but no
		/// handler is ever kept or invoked.
		/// </summary>
		private event EventHandler OnConnected
		{
			// NoInlining keeps each accessor as its own call frame, like every other member in
			// this class.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add { }
			// Removing a handler that was never added is harmless, because nothing is stored to
			// remove.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove { }
		}
		#endregion

		/// <summary>
		/// Returns the native interface ISimConnect.
		/// </summary>
		public IXROREN.neXt.SimConnect.Interfaces.ISimConnectNative Native
		{
			// NoInlining keeps the getter a real call, so the property is read through a method
			// call each time and not folded into the caller.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// The connection is itself the native interface.
				return this;
			}
		}
		#region native methods
		/// <summary>
		/// Maps client event names to SimConnect public event names
		/// </summary>
		/// <param name="eventname">the name of the client event to link to the simulator event.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public uint RegisterClientEvent(string eventname) { return RegisterEvent(eventname, false); }

		/// <summary>
		/// Request notification when a specific system event occurs.
		/// </summary>
		/// <param name="sEventID">name of a system event to monitor.</param>
		/// <returns>The event id the events arrive under, or 0 when nothing could be sent.</returns>
		/// <remarks>
		/// For a list of the system event names see <see href="https://msdn.microsoft.com/en-us/library/cc526983.aspx"/>
		/// for more details.
		/// </remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public uint SubscribeToSystemEvent(string sEventID) { return RegisterEvent(sEventID, true); }

		/// <summary>
		/// Request notification when a specific system event occurs.
		/// </summary>
		/// <param name="eventID">value of element of <see cref="SIMCONNECT_SIMULATION_EVENT"/> enum type to monitor.</param>
		/// <returns>Method return S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SubscribeToSystemEvent(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_SIMULATION_EVENT eventID) { return SubscribeToSystemEvent((uint)eventID, SystemEventName(eventID)); }

		/// <summary>
		/// Request that notification of a specific system event is stopped.
		/// </summary>
		/// <param name="sEventID">name of a previous subscribed system event.</param>
		/// <returns>The event id of the subscription, or 0 when there was none or nothing was sent.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public uint UnsubscribeFromSystemEvent(string sEventID) { return clientEvents.TryRemove(sEventID, out ClientEventRegistration registration) && UnsubscribeFromSystemEvent(registration.EventID) == 0 ? registration.EventID : 0u; }

		/// <summary>
		/// Request that notification of a specific system event is stopped.
		/// </summary>
		/// <param name="eEventID">value of previous subscribed system event.</param>
		/// <returns>Method return S_OK when the function succeeded.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int UnsubscribeFromSystemEvent(IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_SIMULATION_EVENT eEventID) { return UnsubscribeFromSystemEvent((uint)eEventID); }

		/// <summary>
		/// Get information about the simulator state.
		/// </summary>
		/// <param name="stateName">the name of the state. The valid names are 'Sim','FlightLoaded','FlightPlan','Paused','SimRunning', 'DisplayMode'.</param>
		/// <remarks>'Sim':1=running,0=not running</remarks>
		/// <remarks>'FlightLoaded':path.flt</remarks>
		/// <remarks>'FlightPlan':path.PLN</remarks>
		/// <remarks>'Paused':1=paused,0=not paused</remarks>
		/// <remarks>'SimRunning':1=running,0=not running.</remarks>
		/// <remarks>'DisplayMode':1=task,0=sim.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RequestSystemState(string stateName) { RequestSystemState(IXROREN.neXt.SimConnect.SimConnectManager.GetRequestID(), stateName); }



		/// <summary>
		/// Transmits a client event to the user aircraft.
		/// </summary>
		/// <param name="eventName">the name of the event to be transmitted.</param>
		/// <param name="parameter">an additional parameter to be sent with the event.</param>
		/// <remarks>This method overwrites the <see cref="SIMCONNECT_GROUP_PRIORITY_HIGHEST_MASKABLE"/> and is useful for sending key events.</remarks>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int TransmitClientEventToUser(string eventName, uint parameter = 0) { return TransmitClientEventToUser(RegisterClientEvent(eventName), parameter, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_GROUP_PRIORITY.HIGHEST_MASKABLE); }

		/// <summary>
		/// Transmits a client event to a simulation object or systen.
		/// </summary>
		/// <param name="objectID">the ID of the simulation object the event has to be send or <see cref="SIMCONNECT_SIMOBJECT_TYPE.USER"/>
		/// to send to the aircaft or  <see cref="SIMCONNECT_SIMOBJECT_TYPE.ALL"/> to send to all aircrafts (multiplayer supported).</param>
		/// <param name="eventName">the name of the event to be transmitted.</param>
		/// <param name="parameter">an additional paramemter to be sent with the event.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int TransmitClientEvent(uint objectID, string eventName, uint parameter) { return TransmitClientEvent(objectID, RegisterClientEvent(eventName), parameter, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_GROUP_PRIORITY.HIGHEST_MASKABLE); }

		/// <summary>
		/// Request information if any object of a given type is present in a sphere area.
		/// </summary>
		/// <param name="dwRadiusMeters">the radius around the user aircraft to look in, in meters.</param>
		/// <param name="type">the type of SimObject.</param>
		/// <param name="dataStruct">the data struct containing the data to be retrieved.</param>
		/// <returns>Returns a request ID if succeeded, zero otherwise. </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public uint RequestDataOnSimObjectType(uint dwRadiusMeters, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_SIMOBJECT_TYPE type, IXROREN.neXt.SimConnect.Interfaces.ISimConnectDynamic dataStruct) { return RequestDataOnSimObjectType(dwRadiusMeters, type, (Custom.DynamicSimConnectDataBase)dataStruct); }

		/// <summary>
		/// Request information if any object of a given type is present in a sphere area.
		/// </summary>
		/// <param name="dwRadiusMeters">the radius around the user aircraft to look in, in meters.</param>
		/// <param name="type">the type of SimObject.</param>
		/// <param name="dataStruct">the data struct containing the data to be retrieved.</param>
		/// <returns>Returns a request ID if succeeded, zero otherwise. </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public uint RequestDataOnSimObjectType(uint dwRadiusMeters, IXROREN.neXt.SimConnect.Interfaces.SIMCONNECT_SIMOBJECT_TYPE type, Custom.DynamicSimConnectDataBase dataStruct)
		{
			uint requestID = IXROREN.neXt.SimConnect.SimConnectManager.GetRequestID();
			RegisterDataObject(requestID, dataStruct);
			return this.RequestDataOnSimObjectType(simConnectHandle, requestID, dataStruct.DefineID, dwRadiusMeters, type) < 0 ? 0 : requestID;
		}
		#endregion

		/// <summary>
		/// Registers class or structure members used in the SimConnect interface.
		/// </summary>
		/// <param name="dataDefinitionObject">the structure instance to be registered.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public uint RegisterDynamicObject(IXROREN.neXt.SimConnect.Interfaces.ISimConnectDynamic dataDefinitionObject)
		{
			// Zero, the failure result for an ID, is returned when the definition could not be
			// sent (a closed connection).
			var dataObject = (Custom.DynamicSimConnectDataBase)dataDefinitionObject;
			uint defineID = IXROREN.neXt.SimConnect.SimConnectManager.GetRequestID();
			var items = dataObject.DataItems.Cast<Custom.DynamicSimConnectDataItem>().OrderBy(i => i.InternalIndex).ToList();
			foreach (var item in items)
			{
				if ((int)this.AddToDataDefinition(simConnectHandle, defineID, item.ItemName, item.StringMode ? "" : item.Units, item.DatumType, item.StringMode ? 0f : item.ItemEpsilon, (uint)item.InternalIndex) < 0)
				{
					return 0;
				}
			}
			dataObject.Attach(this, defineID);
			dataObject.Definition = new DataStructData { type = dataObject.GetType(), eDefineID = defineID, Origin = DataOrigin.HOME, members = items.Cast<DataItemDataBase>().ToList() };
			IndexDataStruct(dataObject.Definition, defineID);
			dynamicData[defineID.ToString()] = dataObject;
			dataObject.IsRegistered = true;
			return defineID;
		}

		/// <summary>
		/// The signature matches EventHandler, so this method can be attached to an event with that
		/// delegate type; the body ignores both arguments.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Dynamic_ConnectionEstablished(object d, EventArgs e) { }

		/// <summary>
		/// Unregister class or structure members.
		/// </summary>
		/// <param name="dataDefinitionObject">a structure instance.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UnregisterDynamicObject(IXROREN.neXt.SimConnect.Interfaces.ISimConnectDynamic dataDefinitionObject)
		{
			var dataObject = (Custom.DynamicSimConnectDataBase)dataDefinitionObject;
			if (dynamicData.TryRemove(dataObject.DefineID.ToString(), out _))
			{
				if (dataObject.IsActive)
				{
					dataObject.StopUpdates(dataObject.ObjectID);
				}
				ClearDataDefinition(dataObject.DefineID);
				dataObject.IsRegistered = false;
			}
		}

		/// <summary>
		/// Takes no arguments and returns nothing; calling it has no effect on this instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InstanceHook()
		{ }

		/// <summary>
		/// Same shape as InstanceHook, and also has no effect when called.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InstanceHookSecondary()
		{ }

		/// <summary>
		/// Static, so it can be called before any connection object exists.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsPrimaryCheckPassed()
		{
			// Always true, so any branch guarded by this check always takes its passed path.
			return true;
		}

		/// <summary>
		/// Static like IsPrimaryCheckPassed and likewise needs no instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsSecondaryCheckPassed()
		{
			// Always true, so the secondary check never blocks a caller.
			return true;
		}

		/// <summary>
		/// One of four Resolve overloads; the overload is picked by the argument count and types,
		/// so changing a parameter type can silently redirect calls to another overload.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object Resolve(object d, object e)
		{
			// Always null for any inputs, so callers must handle a null result.
			return null;
		}

		/// <summary>
		/// Takes the same two object arguments as the two-argument Resolve and ResolveSecond.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ResolveFirst(object d, object e)
		{
			// Always null, matching the two-argument Resolve.
			return null;
		}

		/// <summary>
		/// Overload taking one object; a call with one int argument binds to Resolve(int) instead,
		/// because that is the exact match.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int Resolve(object d)
		{
			// Always 0 for any input, including null.
			return 0;
		}

		/// <summary>
		/// Overload taking an int; a boxed int or other object argument binds to Resolve(object)
		/// instead, because overloads are chosen from the compile-time type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object Resolve(int d)
		{
			// Always null for any integer, including zero and negative values.
			return null;
		}

		/// <summary>
		/// Same parameters as ResolveFirst and the two-argument Resolve; calls must name the method
		/// to reach this one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ResolveSecond(object d, object e)
		{
			// Always null, like the other object-returning Resolve members.
			return null;
		}

		/// <summary>
		/// Three-argument overload with no return value; the arguments are ignored.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Resolve(object d, object e, object i)
		{
		}
	}
}
