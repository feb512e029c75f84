using System;
using System.IO;
using System.Text;
using SendId = IXROREN.neXt.SimConnectInterface.SimConnect.SIMCONNECT_SEND_ID;

namespace IXROREN.neXt.SimConnect.Serializers
{
    /// <summary>
    /// One packet sent to the simulator in the SimConnect wire format: its body is written field
    /// by field, the 16-byte header is put in front when the connection gives it its send id.
    /// </summary>
    internal class SendPacket
    {
        private readonly MemoryStream body = new MemoryStream();
        private readonly BinaryWriter writer;

        public SendPacket(SendId type)
        {
            Type = type;
            writer = new BinaryWriter(body);
        }

        public SendId Type { get; }

        public string Name => Type.ToString();

        /// <summary>
        /// The send id of the connection, set when the packet is sent.
        /// </summary>
        public uint PacketID { get; private set; }

        public DateTime Created { get; } = DateTime.UtcNow;

        /// <summary>
        /// The whole packet as it was sent, header included.
        /// </summary>
        public byte[] Data { get; private set; }

        public int Size => 16 + (int)body.Length;

        public SendPacket WriteUInt(uint value)
        {
            writer.Write(value);
            return this;
        }

        public SendPacket WriteInt(int value)
        {
            writer.Write(value);
            return this;
        }

        public SendPacket WriteFloat(float value)
        {
            writer.Write(value);
            return this;
        }

        public SendPacket WriteDouble(double value)
        {
            writer.Write(value);
            return this;
        }

        public SendPacket WriteBytes(byte[] value)
        {
            writer.Write(value);
            return this;
        }

        public SendPacket WriteGuid(Guid value)
        {
            writer.Write(value.ToByteArray());
            return this;
        }

        /// <summary>
        /// A field of exactly length bytes: the text cut to length - 1 bytes, then zero bytes.
        /// </summary>
        public SendPacket WriteString(string value, int length)
        {
            byte[] text = Encoding.UTF8.GetBytes(value ?? "");
            var field = new byte[length];
            Array.Copy(text, field, Math.Min(text.Length, length - 1));
            writer.Write(field);
            return this;
        }

        /// <summary>
        /// The text with one terminating zero byte.
        /// </summary>
        public SendPacket WriteStringZ(string value)
        {
            writer.Write(Encoding.UTF8.GetBytes(value ?? ""));
            writer.Write((byte)0);
            return this;
        }

        /// <summary>
        /// Puts the header in front of the body: size, version 4, 0xF0000000 | id, send id.
        /// </summary>
        public byte[] Seal(uint packetId)
        {
            PacketID = packetId;
            var packet = new MemoryStream(Size);
            var header = new BinaryWriter(packet);
            header.Write((uint)Size);
            header.Write(4u);
            header.Write(0xF0000000u | (uint)Type);
            header.Write(packetId);
            body.WriteTo(packet);
            Data = packet.ToArray();
            return Data;
        }
    }
}
