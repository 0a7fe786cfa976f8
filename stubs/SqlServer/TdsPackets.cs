// stubs/SqlServer (the replacement for SQL Server that hands on to PostgreSQL): TDS packets. A
// request arrives as one or more packets (8-byte header, the last marked end-of-message); an answer
// is written into a TdsWriter and goes out in packets no bigger than the size agreed at login.
using System;
using System.IO;
using System.Text;

namespace SqlServer
{
    /// <summary>Reads whole TDS messages from the client and sends answers in packets.</summary>
    sealed class TdsPackets
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        public const byte StatusEom = 0x01, StatusResetConnection = 0x08;

        readonly Stream stream;
        readonly byte[] header = new byte[8];
        public int PacketSize = 4096;
        public int Spid;
        byte packetId;

        public TdsPackets(Stream stream, int spid)
        {
            this.stream = stream;
            Spid = spid;
        }

        /// <summary>Reads one message (all its packets); false when the client has gone.</summary>
        public bool Read(out byte type, out byte status, out byte[] payload)
        {
            type = 0;
            status = 0;
            payload = null;
            var body = new MemoryStream();
            bool first = true;
            while (true)
            {
                if (!ReadFully(header, 8))
                    return false;
                int length = (header[2] << 8) | header[3];
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                var data = new byte[Math.Max(0, length - 8)];
                if (!ReadFully(data, data.Length))
                    return false;
                body.Write(data, 0, data.Length);
                if ((header[1] & StatusEom) != 0)
                    break;
            }
            payload = body.ToArray();
            return true;
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0)
                    return false;
                done += n;
            }
            return true;
        }

        /// <summary>Sends what the writer holds beyond one packet, keeping the rest (at least one byte) for later.</summary>
        public void SendFull(TdsWriter w, byte type)
        {
            int room = PacketSize - 8;
            int offset = 0;
            while (w.Length - offset > room)
            {
                SendPacket(type, 0, w.Buffer, offset, room);
                offset += room;
            }
            w.Shift(offset);
        }

        /// <summary>Sends all the writer holds, the last packet marked end-of-message, and empties it.</summary>
        public void SendAll(TdsWriter w, byte type)
        {
            SendFull(w, type);
            SendPacket(type, StatusEom, w.Buffer, 0, w.Length);
            w.Shift(w.Length);
            stream.Flush();
        }

        void SendPacket(byte type, byte status, byte[] data, int offset, int count)
        {
            var packet = new byte[count + 8];
            packet[0] = type;
            packet[1] = status;
            packet[2] = (byte)((count + 8) >> 8);
            packet[3] = (byte)(count + 8);
            packet[4] = (byte)(Spid >> 8);
            packet[5] = (byte)Spid;
            packet[6] = ++packetId;
            packet[7] = 0;
            Buffer.BlockCopy(data, offset, packet, 8, count);
            stream.Write(packet, 0, packet.Length);
        }
    }

    /// <summary>A growing buffer of little-endian TDS data.</summary>
    sealed class TdsWriter
    {
        public byte[] Buffer = new byte[8192];
        public int Length;

        void Room(int n)
        {
            if (Length + n > Buffer.Length)
                Array.Resize(ref Buffer, Math.Max(Buffer.Length * 2, Length + n));
        }

        public void Shift(int count)
        {
            System.Buffer.BlockCopy(Buffer, count, Buffer, 0, Length - count);
            Length -= count;
        }

        public void Byte(byte b)
        {
            Room(1);
            Buffer[Length++] = b;
        }

        public void Bytes(byte[] data) => Bytes(data, 0, data.Length);

        public void Bytes(byte[] data, int offset, int count)
        {
            Room(count);
            System.Buffer.BlockCopy(data, offset, Buffer, Length, count);
            Length += count;
        }

        public void UInt16(int v)
        {
            Byte((byte)v);
            Byte((byte)(v >> 8));
        }

        public void Int32(int v)
        {
            UInt16(v);
            UInt16(v >> 16);
        }

        public void Int64(long v)
        {
            Int32((int)v);
            Int32((int)(v >> 32));
        }

        /// <summary>UCS-2 text without a length.</summary>
        public void Unicode(string s) => Bytes(Encoding.Unicode.GetBytes(s));

        /// <summary>B_VARCHAR: a length in characters (one byte), then UCS-2.</summary>
        public void BVarChar(string s)
        {
            s ??= "";
            if (s.Length > 255)
                s = s.Substring(0, 255);
            Byte((byte)s.Length);
            Unicode(s);
        }

        /// <summary>US_VARCHAR: a length in characters (two bytes), then UCS-2.</summary>
        public void UsVarChar(string s)
        {
            s ??= "";
            if (s.Length > 65535)
                s = s.Substring(0, 65535);
            UInt16(s.Length);
            Unicode(s);
        }

        /// <summary>Writes the length of what was written since <paramref name="start"/> into the two bytes before it.</summary>
        public void PatchLength16(int start)
        {
            int n = Length - start;
            Buffer[start - 2] = (byte)n;
            Buffer[start - 1] = (byte)(n >> 8);
        }
    }

    /// <summary>Reads little-endian TDS data from a request.</summary>
    sealed class TdsReader
    {
        readonly byte[] data;
        public int Position;

        public TdsReader(byte[] data, int position = 0)
        {
            this.data = data;
            Position = position;
        }

        public bool AtEnd => Position >= data.Length;
        public byte Peek() => data[Position];
        public byte Byte() => data[Position++];

        public byte[] Bytes(int n)
        {
            if (n < 0 || Position + n > data.Length)
                throw new InvalidDataException("TDS request cut short");
            var b = new byte[n];
            System.Buffer.BlockCopy(data, Position, b, 0, n);
            Position += n;
            return b;
        }

        public int UInt16() => Byte() | (Byte() << 8);
        public int Int32() => UInt16() | (UInt16() << 16);
        public uint UInt32() => (uint)Int32();
        public long Int64() => (uint)Int32() | ((long)Int32() << 32);
        public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
        public string BVarChar() => Unicode(Byte());
        public string UsVarChar() => Unicode(UInt16());

        /// <summary>Skips ALL_HEADERS (TDS 7.2 and later: a total length that counts itself, then the headers).</summary>
        public void SkipAllHeaders()
        {
            int start = Position;
            int total = Int32();
            Position = start + total;
        }
    }
}
