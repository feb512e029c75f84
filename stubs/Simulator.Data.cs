// Simulator data of the stand-in (see Simulator.cs): data definitions, requests for each period
// with the CHANGED and TAGGED flags, writes, and requests by object type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SimulatorStandIn
{
    /// <summary>
    /// One datum of a client's data definition.
    /// </summary>
    internal sealed class Datum
    {
        public string Name;
        public string Units;
        public uint Type;
        public float Epsilon;
        public uint DatumId;
    }

    /// <summary>
    /// A request that sends data every period: which, how often and what it sent last.
    /// </summary>
    internal sealed class DataRequest
    {
        public Client Client;
        public uint RequestId;
        public uint DefineId;
        public uint ObjectId;
        public uint Period;
        public uint Flags;
        public uint Origin;
        public uint Interval;
        public uint Limit;
        public int Periods;
        public int Sent;
        public object[] Last;
        /// <summary>
        /// The client data area a client data request reads.
        /// </summary>
        public string Area;

        /// <summary>
        /// Counts a period: true when the request sends in it, after its origin and every
        /// interval + 1 periods.
        /// </summary>
        public bool Due()
        {
            Periods++;
            return Periods > Origin && (Periods - Origin - 1) % (Interval + 1) == 0;
        }

        /// <summary>
        /// Counts a send: true when the request has reached its limit.
        /// </summary>
        public bool Done()
        {
            return Limit > 0 && ++Sent >= Limit;
        }
    }

    public sealed partial class Simulator
    {
        internal const uint PeriodNever = 0, PeriodOnce = 1, PeriodVisualFrame = 2, PeriodSimFrame = 3, PeriodSecond = 4;
        internal const uint FlagChanged = 1, FlagTagged = 2;

        private readonly Dictionary<Client, Dictionary<uint, List<Datum>>> definitions = new Dictionary<Client, Dictionary<uint, List<Datum>>>();
        private readonly List<DataRequest> dataRequests = new List<DataRequest>();

        private Dictionary<uint, List<Datum>> Definitions(Client client)
        {
            if (!definitions.TryGetValue(client, out var defs))
            {
                definitions[client] = defs = new Dictionary<uint, List<Datum>>();
            }
            return defs;
        }

        private void RegisterDataHandlers()
        {
            On(SendId.AddToDataDefinition, 4 + 256 + 256 + 4 + 4 + 4, (client, request) =>
            {
                uint defineId = request.ReadUInt();
                var datum = new Datum { Name = request.ReadString(256), Units = request.ReadString(256), Type = request.ReadUInt(), Epsilon = request.ReadFloat(), DatumId = request.ReadUInt() };
                if (!User.Variables.ContainsKey(datum.Name))
                {
                    client.Exception(request, ExceptionId.NameUnrecognized, 1);
                    return;
                }
                if (!Definitions(client).TryGetValue(defineId, out List<Datum> datums))
                {
                    Definitions(client)[defineId] = datums = new List<Datum>();
                }
                datums.Add(datum);
            });
            On(SendId.ClearDataDefinition, 4, (client, request) =>
            {
                uint defineId = request.ReadUInt();
                if (!Definitions(client).Remove(defineId))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                dataRequests.RemoveAll(r => r.Client == client && r.DefineId == defineId);
            });
            On(SendId.RequestDataOnSimObject, 32, (client, request) =>
            {
                var rq = new DataRequest
                {
                    Client = client,
                    RequestId = request.ReadUInt(),
                    DefineId = request.ReadUInt(),
                    ObjectId = request.ReadUInt(),
                    Period = request.ReadUInt(),
                    Flags = request.ReadUInt(),
                    Origin = request.ReadUInt(),
                    Interval = request.ReadUInt(),
                    Limit = request.ReadUInt()
                };
                if (!Definitions(client).ContainsKey(rq.DefineId))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 1);
                    return;
                }
                if (FindObject(rq.ObjectId) == null)
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 2);
                    return;
                }
                // A request id names one request of the client: a new one replaces it.
                dataRequests.RemoveAll(r => r.Client == client && r.RequestId == rq.RequestId);
                if (rq.Period == PeriodOnce)
                {
                    SendData(rq, FindObject(rq.ObjectId), RecvId.SimObjectData, 1, 1);
                }
                else if (rq.Period != PeriodNever)
                {
                    dataRequests.Add(rq);
                }
            });
            On(SendId.RequestDataOnSimObjectType, 16, (client, request) =>
            {
                var rq = new DataRequest { Client = client, RequestId = request.ReadUInt(), DefineId = request.ReadUInt() };
                uint radius = request.ReadUInt();
                uint type = request.ReadUInt();
                if (!Definitions(client).ContainsKey(rq.DefineId))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 1);
                    return;
                }
                List<SimObject> found = objects.Values.Where(o => o.Id == UserObject
                    ? type != 4 && type != 5 && type != 3
                    : type != 0 && (type == 1 || o.Type == type) && Distance(User, o) <= radius).OrderBy(o => o.Id).ToList();
                for (int i = 0; i < found.Count; i++)
                {
                    rq.ObjectId = found[i].Id;
                    SendData(rq, found[i], RecvId.SimObjectDataByType, (uint)i + 1, (uint)found.Count);
                }
            });
            On(SendId.SetDataOnSimObject, -1, (client, request) =>
            {
                uint defineId = request.ReadUInt();
                uint objectId = request.ReadUInt();
                uint flags = request.ReadUInt();
                // ArrayCount and the unit size are read and ignored, and elements are applied
                // until the request's bytes run out, whereas SimConnect takes the element count
                // from ArrayCount.
                request.ReadUInt();
                request.ReadUInt();
                if (!Definitions(client).TryGetValue(defineId, out List<Datum> datums))
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 0);
                    return;
                }
                SimObject target = FindObject(objectId);
                if (target == null)
                {
                    client.Exception(request, ExceptionId.UnrecognizedId, 1);
                    return;
                }
                // Each element of the data set is applied in turn; with the TAGGED flag each value
                // comes after its datum id.
                do
                {
                    for (int i = 0; i < datums.Count && request.Remaining > 0; i++)
                    {
                        uint datumId = (flags & 1) != 0 ? request.ReadUInt() : 0;
                        Datum datum = (flags & 1) != 0 ? datums.First(d => d.DatumId == datumId) : datums[i];
                        Write(target, datum, request);
                    }
                }
                while (request.Remaining > 0 && datums.Count > 0);
            });
        }

        private void ForgetData(Client client)
        {
            definitions.Remove(client);
            dataRequests.RemoveAll(r => r.Client == client);
        }

        /// <summary>
        /// Sends the requests of a period that are due, as their origin, interval and limit say.
        /// </summary>
        private void DataPeriod(uint period)
        {
            foreach (DataRequest rq in dataRequests.Where(r => r.Period == period).ToList())
            {
                if (!rq.Due())
                {
                    continue;
                }
                SimObject target = FindObject(rq.ObjectId);
                if (target == null)
                {
                    dataRequests.Remove(rq);
                    continue;
                }
                if (SendData(rq, target, RecvId.SimObjectData, 1, 1) && rq.Done())
                {
                    dataRequests.Remove(rq);
                }
            }
        }

        /// <summary>
        /// SIMOBJECT_DATA (or _BYTYPE) with the object's values; with CHANGED only when a value moved
        /// by more than its epsilon, with TAGGED each value after its datum id, and with both only
        /// the values that moved.
        /// </summary>
        private bool SendData(DataRequest rq, SimObject target, RecvId id, uint entry, uint outOf)
        {
            List<Datum> datums = Definitions(rq.Client)[rq.DefineId];
            object[] values = datums.Select(d => Value(target, d)).ToArray();
            bool[] moved = values.Select((v, i) => rq.Last == null || Moved(rq.Last[i], v, datums[i].Epsilon)).ToArray();
            if ((rq.Flags & FlagChanged) != 0 && !moved.Contains(true))
            {
                return false;
            }
            bool tagged = (rq.Flags & FlagTagged) != 0;
            var data = new Reply();
            uint count = 0;
            for (int i = 0; i < datums.Count; i++)
            {
                if (tagged && (rq.Flags & FlagChanged) != 0 && !moved[i])
                {
                    continue;
                }
                if (tagged)
                {
                    data.UInt(datums[i].DatumId);
                }
                data.Bytes(Encode(target, datums[i]));
                count++;
            }
            rq.Last = values;
            rq.Client.Send(id, new Reply().UInt(rq.RequestId).UInt(target.Id).UInt(rq.DefineId).UInt(rq.Flags)
                .UInt(entry).UInt(outOf).UInt(count).Bytes(data.ToArray()));
            return true;
        }

        private static bool Moved(object last, object now, float epsilon)
        {
            if (last is double a && now is double b)
            {
                return Math.Abs(a - b) > epsilon || (epsilon == 0 && a != b);
            }
            return !Equals(last, now);
        }

        #region values

        private Variable Find(SimObject target, string name)
        {
            return target.Variables.TryGetValue(name, out Variable v) ? v : User.Variables[name];
        }

        internal double Number(SimObject target, string name, string units)
        {
            Variable v = Find(target, name);
            return v.IsText ? 0 : Convert(v.Number, v.Units, units);
        }

        internal void SetNumber(SimObject target, string name, string units, double value)
        {
            Variable v = Find(target, name);
            if (!target.Variables.ContainsKey(name))
            {
                target.Variables[name] = v = v.Copy();
            }
            v.Number = Convert(value, units, v.Units);
            v.Text = v.IsText ? value.ToString(System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// What a datum holds now, to compare with what was sent: a number in the datum's units,
        /// a text, or the bytes of a structure.
        /// </summary>
        private object Value(SimObject target, Datum datum)
        {
            Variable v = Find(target, datum.Name);
            if (v.Members != null)
            {
                return System.Convert.ToBase64String(Encode(target, datum));
            }
            return v.IsText ? (object)v.Text : Number(target, datum.Name, datum.Units);
        }

        /// <summary>
        /// The layout of a structure type: d a double, u a uint, s a 64-byte text.
        /// </summary>
        private static string Layout(uint type)
        {
            switch (type)
            {
                case 12: return "ddddddUU";
                case 13: return "sU";
                case 14: return "dddUdd";
                case 15:
                case 16: return "ddd";
                default: return null;
            }
        }

        private static int StringLength(uint type)
        {
            switch (type)
            {
                case 5: return 8;
                case 6: return 32;
                case 7: return 64;
                case 8: return 128;
                case 9: return 256;
                case 10: return 260;
                default: return 0;
            }
        }

        private byte[] Encode(SimObject target, Datum datum)
        {
            Variable v = Find(target, datum.Name);
            var reply = new Reply();
            string layout = Layout(datum.Type);
            if (layout != null)
            {
                for (int i = 0; i < layout.Length; i++)
                {
                    Variable member = v.Members != null && i < v.Members.Length ? Find(target, v.Members[i]) : null;
                    double number = member == null || member.IsText ? 0 : member.Number;
                    if (layout[i] == 'd') reply.Double(number);
                    else if (layout[i] == 'U') reply.UInt((uint)number);
                    else reply.String(member?.Text ?? "", 64);
                }
                return reply.ToArray();
            }
            string text = v.IsText ? v.Text : Number(target, datum.Name, datum.Units).ToString(System.Globalization.CultureInfo.InvariantCulture);
            double value = v.IsText ? 0 : Number(target, datum.Name, datum.Units);
            switch (datum.Type)
            {
                case 1: return reply.Int((int)Math.Round(value)).ToArray();
                case 2: return reply.Bytes(BitConverter.GetBytes((long)Math.Round(value))).ToArray();
                case 3: return reply.Float((float)value).ToArray();
                case 4: return reply.Double(value).ToArray();
                case 11: return reply.StringZ(text).ToArray();
                default: return reply.String(text, StringLength(datum.Type)).ToArray();
            }
        }

        private void Write(SimObject target, Datum datum, Request request)
        {
            Variable v = Find(target, datum.Name);
            string layout = Layout(datum.Type);
            if (layout != null)
            {
                for (int i = 0; i < layout.Length; i++)
                {
                    string member = v.Members != null && i < v.Members.Length ? v.Members[i] : null;
                    double number = layout[i] == 'd' ? request.ReadDouble() : layout[i] == 'U' ? request.ReadUInt() : 0;
                    string text = layout[i] == 's' ? request.ReadString(64) : null;
                    if (member != null && text == null)
                    {
                        SetNumber(target, member, Find(target, member).Units, number);
                    }
                }
                return;
            }
            switch (datum.Type)
            {
                case 1: SetNumber(target, datum.Name, datum.Units, request.ReadInt()); break;
                case 2: SetNumber(target, datum.Name, datum.Units, BitConverter.ToInt64(request.ReadBytes(8), 0)); break;
                case 3: SetNumber(target, datum.Name, datum.Units, request.ReadFloat()); break;
                case 4: SetNumber(target, datum.Name, datum.Units, request.ReadDouble()); break;
                default:
                    string text = datum.Type == 11 ? request.ReadStringZ() : request.ReadString(StringLength(datum.Type));
                    if (!target.Variables.ContainsKey(datum.Name))
                    {
                        target.Variables[datum.Name] = v = v.Copy();
                    }
                    v.Text = text;
                    break;
            }
        }

        /// <summary>
        /// Meters between two objects, from their latitude and longitude.
        /// </summary>
        internal double Distance(SimObject a, SimObject b)
        {
            return Distance(Number(a, "PLANE LATITUDE", "degrees"), Number(a, "PLANE LONGITUDE", "degrees"), Number(b, "PLANE LATITUDE", "degrees"), Number(b, "PLANE LONGITUDE", "degrees"));
        }

        /// <summary>
        /// Meters between two places given in degrees.
        /// </summary>
        internal static double Distance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double lat1 = latitude1 * Math.PI / 180, lat2 = latitude2 * Math.PI / 180;
            double dLat = lat2 - lat1, dLon = (longitude2 - longitude1) * Math.PI / 180;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
        }

        #endregion
    }
}
