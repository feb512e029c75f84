using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface.Custom;

namespace IXROREN.neXt.SimConnectInterface
{
    /// <summary>
    /// Reads [DataStruct] types into DataStructData, adds their members to a data definition of
    /// the connection and indexes them, and turns instances into the bytes of the wire format and
    /// back (each value sized by its SIMCONNECT_DATATYPE).
    /// </summary>
    internal sealed class DataStructureManager
    {
        private readonly SimConnect simConnect;
        private readonly ConcurrentDictionary<uint, DataStructData> byDefineID = new ConcurrentDictionary<uint, DataStructData>();
        private readonly ConcurrentDictionary<Type, DataStructData> byType = new ConcurrentDictionary<Type, DataStructData>();

        internal DataStructureManager(SimConnect simConnect)
        {
            this.simConnect = simConnect;
        }

        #region reading types

        /// <summary>
        /// The type's mapped members in definition order, or null when it is no [DataStruct].
        /// </summary>
        internal static DataStructData ReadDataStruct(Type type)
        {
            var dsa = type.GetCustomAttribute<DataStructAttribute>(true);
            if (dsa == null)
            {
                return null;
            }
            var members = new List<DataItemDataBase>();
            foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).OrderBy(m => m.MetadataToken))
            {
                var dia = member.GetCustomAttribute<DataItemAttributeBase>(true);
                DataItemDataBase item = member is FieldInfo fi && dia != null ? new DataItemDataField(dia, fi)
                    : member is PropertyInfo pi && dia != null ? (DataItemDataBase)new DataItemDataProperty(dia, pi) : null;
                if (item != null)
                {
                    item.DatumType = GetDatumType(item.FieldType, dia.ItemSize);
                    members.Add(item);
                }
            }
            // Indexed members ([InternalDataItem], [ClientDataItem]) keep their index order; the
            // sort is stable, so [DataItem] members stay in declaration order.
            return new DataStructData
            {
                type = type,
                dsa = dsa,
                DynamicCreate = dsa.DynamicCreate,
                members = members.OrderBy(m => m.dia.ItemIndex).ToList()
            };
        }

        /// <summary>
        /// The data type of a member: from its .NET type, and for strings from the attribute's size.
        /// </summary>
        internal static SIMCONNECT_DATATYPE GetDatumType(Type type, int size)
        {
            if (type == typeof(double)) return SIMCONNECT_DATATYPE.FLOAT64;
            if (type == typeof(float)) return SIMCONNECT_DATATYPE.FLOAT32;
            if (type == typeof(long) || type == typeof(ulong)) return SIMCONNECT_DATATYPE.INT64;
            if (type == typeof(int) || type == typeof(uint) || type == typeof(short) || type == typeof(ushort)
                || type == typeof(byte) || type == typeof(bool) || type.IsEnum) return SIMCONNECT_DATATYPE.INT32;
            if (type == typeof(SIMCONNECT_DATA_INITPOSITION)) return SIMCONNECT_DATATYPE.INITPOSITION;
            if (type == typeof(SIMCONNECT_DATA_MARKERSTATE)) return SIMCONNECT_DATATYPE.MARKERSTATE;
            if (type == typeof(SIMCONNECT_DATA_WAYPOINT)) return SIMCONNECT_DATATYPE.WAYPOINT;
            if (type == typeof(SIMCONNECT_DATA_LATLONALT)) return SIMCONNECT_DATATYPE.LATLONALT;
            if (type == typeof(SIMCONNECT_DATA_XYZ)) return SIMCONNECT_DATATYPE.XYZ;
            if (type == typeof(string))
            {
                switch (size)
                {
                    case 8: return SIMCONNECT_DATATYPE.STRING8;
                    case 32: return SIMCONNECT_DATATYPE.STRING32;
                    case 64: return SIMCONNECT_DATATYPE.STRING64;
                    case 128: return SIMCONNECT_DATATYPE.STRING128;
                    case 0:
                    case 256: return SIMCONNECT_DATATYPE.STRING256;
                    case 260: return SIMCONNECT_DATATYPE.STRING260;
                    default: return SIMCONNECT_DATATYPE.STRINGV;
                }
            }
            return SIMCONNECT_DATATYPE.INVALID;
        }

        /// <summary>
        /// Bytes of one value of the type; STRINGV counts as 0.
        /// </summary>
        internal static int SizeOf(SIMCONNECT_DATATYPE type)
        {
            switch (type)
            {
                case SIMCONNECT_DATATYPE.INT32:
                case SIMCONNECT_DATATYPE.FLOAT32: return 4;
                case SIMCONNECT_DATATYPE.INT64:
                case SIMCONNECT_DATATYPE.FLOAT64: return 8;
                case SIMCONNECT_DATATYPE.STRING8: return 8;
                case SIMCONNECT_DATATYPE.STRING32: return 32;
                case SIMCONNECT_DATATYPE.STRING64: return 64;
                case SIMCONNECT_DATATYPE.STRING128: return 128;
                case SIMCONNECT_DATATYPE.STRING256: return 256;
                case SIMCONNECT_DATATYPE.STRING260: return 260;
                case SIMCONNECT_DATATYPE.INITPOSITION: return 56;
                case SIMCONNECT_DATATYPE.MARKERSTATE: return 68;
                case SIMCONNECT_DATATYPE.WAYPOINT: return 44;
                case SIMCONNECT_DATATYPE.LATLONALT:
                case SIMCONNECT_DATATYPE.XYZ: return 24;
                default: return 0;
            }
        }

        /// <summary>
        /// The bytes one element of the structure takes.
        /// </summary>
        internal int SizeOf(DataStructData dataStruct)
        {
            return dataStruct.members.Sum(m => SizeOf(m.DatumType));
        }

        #endregion

        #region registering

        /// <summary>
        /// Registers a [DataStruct] type once: adds each member to a new data definition and
        /// indexes it. Returns the define id, or 0 for a type that is no [DataStruct].
        /// </summary>
        internal uint Register(Type type)
        {
            DataStructData dataStruct = ReadDataStruct(type);
            if (dataStruct == null)
            {
                return 0;
            }
            dataStruct.eDefineID = dataStruct.dsa.DefinitionID != 0 ? dataStruct.dsa.DefinitionID : SimConnectManager.GetRequestID();
            if (dataStruct.dsa is ClientDataStructAttribute clientData)
            {
                // A client data area: its name is mapped to an id, and its definition is the whole
                // structure as one block.
                dataStruct.eClientDataID = clientData.ClientDataID != 0 ? clientData.ClientDataID : SimConnectManager.GetRequestID();
                if (simConnect.MapClientDataNameToID(clientData.ClientDataName, dataStruct.eClientDataID) < 0
                    || simConnect.AddToClientDataDefinition(dataStruct.eDefineID, (uint)SizeOf(dataStruct), clientData.IsReadOnly ? SIMCONNECT_CREATE_CLIENT_DATA_FLAG.READ_ONLY : SIMCONNECT_CREATE_CLIENT_DATA_FLAG.DEFAULT) < 0)
                {
                    return 0;
                }
            }
            for (int i = 0; i < dataStruct.members.Count && dataStruct.eClientDataID == 0; i++)
            {
                if (simConnect.AddDataItemToDefinition(dataStruct.members[i], dataStruct.eDefineID, i) < 0)
                {
                    return 0;
                }
            }
            byDefineID[dataStruct.eDefineID] = dataStruct;
            byType[type] = dataStruct;
            simConnect.IndexDataStruct(dataStruct, dataStruct.eDefineID);
            return dataStruct.eDefineID;
        }

        /// <summary>
        /// The registered structure of a [ClientDataStruct] type, registered when it is not yet;
        /// null for any other type.
        /// </summary>
        internal DataStructData ClientData(Type type)
        {
            if (!byType.TryGetValue(type, out DataStructData dataStruct))
            {
                simConnect.RegisterDataDefinition(type);
                byType.TryGetValue(type, out dataStruct);
            }
            return dataStruct != null && dataStruct.dsa is ClientDataStructAttribute ? dataStruct : null;
        }

        internal void Unregister(DataStructData dataStruct)
        {
            byDefineID.TryRemove(dataStruct.eDefineID, out _);
            byType.TryRemove(dataStruct.type, out _);
        }

        internal DataStructData Find(uint defineID)
        {
            byDefineID.TryGetValue(defineID, out DataStructData dataStruct);
            return dataStruct;
        }

        /// <summary>
        /// The structure a write names: a DataStructData itself, a dynamic data object's
        /// definition or the registered structure of an instance's type.
        /// </summary>
        internal DataStructData GetDataStruct(object data)
        {
            if (data is DataStructData dataStruct)
            {
                return dataStruct;
            }
            if (data is DynamicSimConnectDataBase dynamic)
            {
                return dynamic.Definition ?? throw new SimConnectException("the dynamic data object is not registered");
            }
            if (data != null && byType.TryGetValue(data.GetType(), out dataStruct))
            {
                return dataStruct;
            }
            throw new SimConnectException($"{data?.GetType().Name ?? "null"} is no registered data structure");
        }

        #endregion

        #region writing

        /// <summary>
        /// The bytes a write sends: an instance, a dynamic data object, or several of them. Tagged,
        /// each value comes after the datum id its definition gave it: the item's index, the
        /// member's position, or 0 before the whole block of a client data structure.
        /// </summary>
        internal byte[] GetBytes(object data, bool tagged = false)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            if (data is DynamicSimConnectDataBase dynamic)
            {
                foreach (DynamicSimConnectDataItem item in dynamic.DataItems.OrderBy(i => i.InternalIndex))
                {
                    if (tagged)
                    {
                        writer.Write((uint)item.InternalIndex);
                    }
                    WriteValue(writer, item.DatumType, item.SendValue);
                }
            }
            else if (data is IEnumerable list && !(data is string))
            {
                foreach (object element in list)
                {
                    writer.Write(GetBytes(element, tagged));
                }
            }
            else if (data != null && !(data is DataStructData))
            {
                // A [DataStruct] that is not registered (a SIMCONNECT_DATA_* argument) is read here.
                DataStructData dataStruct = byType.TryGetValue(data.GetType(), out DataStructData known) ? known : ReadDataStruct(data.GetType());
                dataStruct = dataStruct ?? GetDataStruct(data);
                for (int i = 0; i < dataStruct.members.Count; i++)
                {
                    if (tagged && (dataStruct.eClientDataID == 0 || i == 0))
                    {
                        writer.Write(dataStruct.eClientDataID == 0 ? (uint)i : 0u);
                    }
                    WriteValue(writer, dataStruct.members[i].DatumType, dataStruct.members[i].GetVal(data));
                }
            }
            return stream.ToArray();
        }

        private static void WriteMembers(BinaryWriter writer, IEnumerable<DataItemDataBase> members, object instance)
        {
            foreach (DataItemDataBase member in members)
            {
                WriteValue(writer, member.DatumType, member.GetVal(instance));
            }
        }

        internal static void WriteValue(BinaryWriter writer, SIMCONNECT_DATATYPE type, object value)
        {
            switch (type)
            {
                case SIMCONNECT_DATATYPE.INT32:
                    writer.Write(value is uint u ? unchecked((int)u) : Convert.ToInt32(value ?? 0));
                    break;
                case SIMCONNECT_DATATYPE.INT64:
                    writer.Write(value is ulong ul ? unchecked((long)ul) : Convert.ToInt64(value ?? 0));
                    break;
                case SIMCONNECT_DATATYPE.FLOAT32:
                    writer.Write(Convert.ToSingle(value ?? 0));
                    break;
                case SIMCONNECT_DATATYPE.FLOAT64:
                    writer.Write(Convert.ToDouble(value ?? 0));
                    break;
                case SIMCONNECT_DATATYPE.STRINGV:
                    writer.Write(Encoding.UTF8.GetBytes(Convert.ToString(value) ?? ""));
                    writer.Write((byte)0);
                    break;
                case SIMCONNECT_DATATYPE.INITPOSITION:
                case SIMCONNECT_DATATYPE.MARKERSTATE:
                case SIMCONNECT_DATATYPE.WAYPOINT:
                case SIMCONNECT_DATATYPE.LATLONALT:
                case SIMCONNECT_DATATYPE.XYZ:
                    // The nested structures are written member by member from their own
                    // [InternalDataItem] members.
                    WriteMembers(writer, ReadDataStruct(value.GetType()).members, value);
                    break;
                default:
                    int length = SizeOf(type);
                    byte[] text = Encoding.UTF8.GetBytes(Convert.ToString(value) ?? "");
                    var field = new byte[length];
                    Array.Copy(text, field, Math.Min(text.Length, length - 1));
                    writer.Write(field);
                    break;
            }
        }

        #endregion

        #region reading data

        /// <summary>
        /// A new instance of the structure with the values received; with the TAGGED flag each
        /// value comes after its datum id (the member's position, or 0 before the whole block of a
        /// client data structure), and only those are set.
        /// </summary>
        internal static object Read(DataStructData dataStruct, byte[] data, bool tagged)
        {
            object instance = Activator.CreateInstance(dataStruct.type, true);
            var reader = new BinaryReader(new MemoryStream(data));
            if (tagged && dataStruct.eClientDataID != 0)
            {
                // A client data structure is one datum (id 0): its id comes once, before the block.
                reader.ReadUInt32();
                tagged = false;
            }
            for (int i = 0; i < dataStruct.members.Count && reader.BaseStream.Position < data.Length; i++)
            {
                DataItemDataBase member = tagged ? dataStruct.members[(int)reader.ReadUInt32()] : dataStruct.members[i];
                member.SetVal(instance, ConvertTo(ReadValue(reader, member.DatumType, member.FieldType), member.FieldType));
            }
            return instance;
        }

        /// <summary>
        /// Gives the received values to a dynamic data object's items, in index order (or by datum
        /// id when tagged).
        /// </summary>
        internal static void Read(DynamicSimConnectDataBase dynamic, byte[] data, bool tagged)
        {
            var items = dynamic.DataItems.Cast<DynamicSimConnectDataItem>().OrderBy(i => i.InternalIndex).ToList();
            var reader = new BinaryReader(new MemoryStream(data));
            for (int i = 0; i < items.Count && reader.BaseStream.Position < data.Length; i++)
            {
                uint datumID = tagged ? reader.ReadUInt32() : 0;
                DynamicSimConnectDataItem item = tagged ? items.First(x => x.InternalIndex == datumID) : items[i];
                item.Receive(ReadValue(reader, item.DatumType, typeof(object)));
            }
        }

        internal static object ReadValue(BinaryReader reader, SIMCONNECT_DATATYPE type, Type fieldType)
        {
            switch (type)
            {
                case SIMCONNECT_DATATYPE.INT32: return reader.ReadInt32();
                case SIMCONNECT_DATATYPE.INT64: return reader.ReadInt64();
                case SIMCONNECT_DATATYPE.FLOAT32: return reader.ReadSingle();
                case SIMCONNECT_DATATYPE.FLOAT64: return reader.ReadDouble();
                case SIMCONNECT_DATATYPE.STRINGV: return NAIFGDIIPKKCGNLEEHGJFNCODMBDJLNIGIOB.ReadStringZ(reader);
                case SIMCONNECT_DATATYPE.INITPOSITION:
                case SIMCONNECT_DATATYPE.MARKERSTATE:
                case SIMCONNECT_DATATYPE.WAYPOINT:
                case SIMCONNECT_DATATYPE.LATLONALT:
                case SIMCONNECT_DATATYPE.XYZ:
                    DataStructData nested = ReadDataStruct(fieldType);
                    object value = Activator.CreateInstance(fieldType, true);
                    foreach (DataItemDataBase member in nested.members)
                    {
                        member.SetVal(value, ConvertTo(ReadValue(reader, member.DatumType, member.FieldType), member.FieldType));
                    }
                    return value;
                default:
                    return NAIFGDIIPKKCGNLEEHGJFNCODMBDJLNIGIOB.ReadString(reader, SizeOf(type));
            }
        }

        private static object ConvertTo(object value, Type type)
        {
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, value);
            }
            if (type == typeof(uint))
            {
                return unchecked((uint)(int)value);
            }
            if (type == typeof(ulong))
            {
                return unchecked((ulong)(long)value);
            }
            if (type == typeof(bool))
            {
                return Convert.ToInt64(value) != 0;
            }
            return Convert.ChangeType(value, type);
        }

        #endregion
    }
}
