using System;

namespace Calvalin.Mbm.ModelComponent.Debug
{
    /// <summary>
    /// A packet of the module's debug mux (AT*EDEBUGMUX). On the line a packet is a header of 4 bytes,
    /// 'B' 'B' and the length of the body (low byte first), and the body: the packet type, the sequence
    /// numbers (own in the high nibble, the server's in the low nibble) and the data.
    /// </summary>
    public class DebugMuxPacket
    {
        /// <summary>The packet types of the debug mux</summary>
        public enum DebugMuxMessageType
        {
            CONN = 0,
            CONN_RESP,
            CONN_ESTABLISH,
            CONN_ESTABLISH_RESP,
            DISCONN,
            DISCONN_RESP,
            INFORMATION,
        }

        /// <summary>The first two bytes of a header</summary>
        private const byte HeaderStart = 66;

        /// <summary>The size of the header</summary>
        private const int HeaderSize = 4;

        /// <summary>The size of the body before the data: type and sequence numbers</summary>
        private const int ControlSize = 2;

        /// <summary>The bytes of the packet: the message to send, or the body received</summary>
        private byte[] mBuffer;

        private byte mSequenceNumber;
        private byte mServerSequenceNumber;

        /// <summary>Creates a packet to send</summary>
        /// <param name="type">The packet type</param>
        /// <param name="sequenceNumber">The own sequence number</param>
        /// <param name="serverSequenceNumber">The server's sequence number</param>
        /// <param name="data">The data (or null)</param>
        /// <param name="length">The number of bytes of data</param>
        public DebugMuxPacket(DebugMuxMessageType type, byte sequenceNumber, byte serverSequenceNumber, byte[] data, int length)
        {
            PacketType = type;
            mSequenceNumber = sequenceNumber;
            mServerSequenceNumber = serverSequenceNumber;
            Data = new byte[length];
            if (length > 0)
            {
                Array.Copy(data, Data, length);
            }
            DataSize = HeaderSize + ControlSize + length;
        }

        /// <summary>Creates a received packet from its body; Parse reads it</summary>
        /// <param name="buffer">The received bytes</param>
        /// <param name="offset">Where the body starts</param>
        /// <param name="length">The length of the body (from the header)</param>
        public DebugMuxPacket(byte[] buffer, int offset, int length)
        {
            mBuffer = new byte[length];
            Array.Copy(buffer, offset, mBuffer, 0, length);
            DataSize = length;
        }

        /// <summary>Gets the packet type</summary>
        public DebugMuxMessageType PacketType { get; private set; }

        /// <summary>Gets the data of the packet</summary>
        public byte[] Data { get; private set; }

        /// <summary>Gets the number of bytes of the packet: the message to send, or the body received</summary>
        public int DataSize { get; private set; }

        /// <summary>Builds the message to send: header and body</summary>
        /// <returns>The message</returns>
        public byte[] BuildMessage()
        {
            int bodyLength = ControlSize + Data.Length;
            mBuffer = new byte[HeaderSize + bodyLength];
            mBuffer[0] = HeaderStart;
            mBuffer[1] = HeaderStart;
            mBuffer[2] = (byte)(bodyLength & 0x00FF);
            mBuffer[3] = (byte)((bodyLength & 0xFF00) >> 8);
            mBuffer[4] = (byte)PacketType;
            mBuffer[5] = (byte)(((mSequenceNumber & 0x0F) << 4) | (mServerSequenceNumber & 0x0F));
            Array.Copy(Data, 0, mBuffer, HeaderSize + ControlSize, Data.Length);
            return mBuffer;
        }

        /// <summary>Reads a received body</summary>
        /// <returns>True if it is a packet of a known type</returns>
        public bool Parse()
        {
            if (mBuffer.Length < ControlSize || !Enum.IsDefined(typeof(DebugMuxMessageType), (int)mBuffer[0]))
            {
                return false;
            }

            PacketType = (DebugMuxMessageType)mBuffer[0];
            mSequenceNumber = (byte)(mBuffer[1] >> 4);
            mServerSequenceNumber = (byte)(mBuffer[1] & 0x0F);
            Data = new byte[mBuffer.Length - ControlSize];
            Array.Copy(mBuffer, ControlSize, Data, 0, Data.Length);
            return true;
        }
    }
}
