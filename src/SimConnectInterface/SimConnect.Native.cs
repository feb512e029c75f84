/*
 * Every writer here builds a SendPacket tagged with its send id, appends its arguments in the
 * fixed field order the simulator expects, and hands it to Send. Send stamps the packet with the
 * next send id and writes it under the send lock. Several overloads funnel into one writer: both
 * string Text forms become zero-terminated bytes for the byte[] form, and the int-id
 * AddToDataDefinition fills in a zero epsilon. RegisterEvent uses MapClientEventToSimEvent and
 * keeps the event marked registered only when it returns HResult.OK.
 */
using System.IO;
using System.Text;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnect.Serializers;

namespace IXROREN.neXt.SimConnectInterface
{
    /// <summary>
    /// The native methods the wrapper calls as this.X(simConnectHandle, ...): each writes its packet
    /// of the SimConnect wire format and sends it on the open connection. They return 0 when sent
    /// and a negative value when not.
    /// </summary>
    internal sealed partial class SimConnect
    {
        #region packet writers

        private int MapClientEventToSimEvent(Stream hSimConnect, uint eventID, string eventName = "", uint reserved = 0)
        {
            // eventName goes into a string field of length 256. The reserved argument is never
            // written, so changing it has no effect on the packet.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.MapClientEventToSimEvent).WriteUInt(eventID).WriteString(eventName, 256));
        }

        private int TransmitClientEvent(Stream hSimConnect, uint objectID, uint eventID, uint data, uint groupID, SIMCONNECT_EVENT_FLAG flags)
        {
            // The field order is object, event, data, group, then flags. Any reordering would make
            // the simulator read the values into the wrong fields.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.TransmitClientEvent).WriteUInt(objectID).WriteUInt(eventID).WriteUInt(data).WriteUInt(groupID).WriteUInt((uint)flags));
        }

        private int SetSystemEventState(Stream hSimConnect, uint eventID, SIMCONNECT_STATE state)
        {
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.SetSystemEventState).WriteUInt(eventID).WriteUInt((uint)state));
        }

        private int AddClientEventToNotificationGroup(Stream hSimConnect, uint groupID, uint eventID, bool maskable)
        {
            // The bool goes out as a uint: 1 when maskable, 0 when not.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.AddClientEventToNotificationGroup).WriteUInt(groupID).WriteUInt(eventID).WriteUInt(maskable ? 1u : 0u));
        }

        private int RemoveClientEvent(Stream hSimConnect, uint groupID, uint eventID)
        {
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.RemoveClientEvent).WriteUInt(groupID).WriteUInt(eventID));
        }

        private int SetNotificationGroupPriority(Stream hSimConnect, uint groupID, uint priority)
        {
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.SetNotificationGroupPriority).WriteUInt(groupID).WriteUInt(priority));
        }

        private int ClearNotificationGroup(Stream hSimConnect, uint groupID)
        {
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.ClearNotificationGroup).WriteUInt(groupID));
        }

        private int RequestNotificationGroup(Stream hSimConnect, uint groupID, uint flags)
        {
            // A zero uint sits between groupID and flags, so flags is the third field of the
            // packet.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.RequestNotificationGroup).WriteUInt(groupID).WriteUInt(0).WriteUInt(flags));
        }

        /// <summary>
        /// The result is the HRESULT held in a uint: reinterpreted as int, failures are negative.
        /// </summary>
        private uint AddToDataDefinition(Stream hSimConnect, uint defineID, string datumName, string unitsName, SIMCONNECT_DATATYPE datumType, float epsilon, uint datumID = uint.MaxValue)
        {
            // When no datumID is given, the default uint.MaxValue is written unchanged. The Send
            // result is cast to uint, so a zero result stays 0.
            return (uint)Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.AddToDataDefinition)
                .WriteUInt(defineID).WriteString(datumName, 256).WriteString(unitsName, 256)
                .WriteUInt((uint)datumType).WriteFloat(epsilon).WriteUInt(datumID));
        }

        private uint AddToDataDefinition(Stream hSimConnect, uint defineID, string datumName, string unitsName, SIMCONNECT_DATATYPE datumType, int datumID)
        {
            // The int is cast unchecked, so -1 becomes uint.MaxValue, the same value the other
            // overload writes by default. Epsilon is fixed at 0.
            return AddToDataDefinition(hSimConnect, defineID, datumName, unitsName, datumType, 0f, (uint)datumID);
        }

        /// <summary>
        /// The object type is not sent: the object id names the object.
        /// </summary>
        private int RequestDataOnSimObject(Stream hSimConnect, uint requestID, uint defineID, uint objectID, SIMCONNECT_SIMOBJECT_TYPE objectType, SIMCONNECT_PERIOD period, SIMCONNECT_DATA_REQUEST_FLAG flags, uint origin, uint interval, uint limit)
        {
            // Eight uints follow one another: request, define, object, period, flags, origin,
            // interval, limit.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.RequestDataOnSimObject)
                .WriteUInt(requestID).WriteUInt(defineID).WriteUInt(objectID).WriteUInt((uint)period)
                .WriteUInt((uint)flags).WriteUInt(origin).WriteUInt(interval).WriteUInt(limit));
        }

        private int RequestDataOnSimObjectType(Stream hSimConnect, uint requestID, uint defineID, uint radiusMeters, SIMCONNECT_SIMOBJECT_TYPE type)
        {
            // The radius is written before the object type, the reverse of the parameter names'
            // emphasis.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.RequestDataOnSimObjectType).WriteUInt(requestID).WriteUInt(defineID).WriteUInt(radiusMeters).WriteUInt((uint)type));
        }

        /// <summary>
        /// data is the DataStructData (or the list of them) to write; its values are serialised by
        /// the DataStructureManager.
        /// </summary>
        private int SetDataOnSimObject(Stream hSimConnect, uint defineID, uint objectID, SIMCONNECT_DATA_SET_FLAG flags, uint arrayCount, uint unitSize, object data)
        {
            // arrayCount and unitSize are written as given and not derived from data. The TAGGED
            // bit in flags decides whether dsm writes the values in tagged form.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.SetDataOnSimObject)
                .WriteUInt(defineID).WriteUInt(objectID).WriteUInt((uint)flags).WriteUInt(arrayCount).WriteUInt(unitSize)
                .WriteBytes(dsm.GetBytes(data, (flags & SIMCONNECT_DATA_SET_FLAG.TAGGED) != 0)));
        }

        private int MapInputEventToClientEvent(Stream hSimConnect, uint groupID, string inputDefinition, uint downEventID, uint downValue, uint upEventID, uint upValue, bool maskable = false)
        {
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.MapInputEventToClientEvent)
                .WriteUInt(groupID).WriteString(inputDefinition, 256).WriteUInt(downEventID).WriteUInt(downValue)
                .WriteUInt(upEventID).WriteUInt(upValue).WriteUInt(maskable ? 1u : 0u));
        }

        private int Text(Stream hSimConnect, SIMCONNECT_TEXT_TYPE type, float timeSeconds, uint eventID, string text)
        {
            // Null text is sent as an empty string, giving a one-byte payload of a single zero.
            // "Hi" gives 3 bytes: 'H', 'i', 0.
            return Text(hSimConnect, type, timeSeconds, eventID, Encoding.UTF8.GetBytes((text ?? "") + "\0"));
        }

        /// <summary>
        /// A menu: title, prompt, then each item, each ending in a zero byte.
        /// </summary>
        private int Text(Stream hSimConnect, SIMCONNECT_TEXT_TYPE type, float timeSeconds, uint eventID, string[] items)
        {
            // For items {"T","P","A"} the payload is T 0 P 0 A 0, 6 bytes. An empty array gives
            // just one zero byte.
            return Text(hSimConnect, type, timeSeconds, eventID, Encoding.UTF8.GetBytes(string.Join("\0", items) + "\0"));
        }

        private int Text(Stream hSimConnect, SIMCONNECT_TEXT_TYPE type, float timeSeconds, uint eventID, byte[] text)
        {
            // The length field counts every byte of text, including the zero terminators added by
            // the string overloads.
            return Send(hSimConnect, new SendPacket(SIMCONNECT_SEND_ID.Text)
                .WriteUInt((uint)type).WriteFloat(timeSeconds).WriteUInt(eventID).WriteUInt((uint)text.Length).WriteBytes(text));
        }

        #endregion
    }
}
