using System;
using System.IO;
using System.Text;

namespace UNetPkg
{
    /// <summary>
    /// Writes the wire format: big-endian numbers, a bool as one byte, and a string as a 2-byte
    /// count of its UTF-8 bytes followed by the bytes.
    /// </summary>
    public class ByteStreamWriter : IDisposable
    {
        private MemoryStream mStream = new MemoryStream();

        public void WriteByte(byte v)
        {
            mStream.WriteByte(v);
        }

        public void WriteBool(bool v)
        {
            mStream.WriteByte(v ? (byte)1 : (byte)0);
        }

        public void WriteShort(short v)
        {
            mStream.WriteByte((byte)(v >> 8));
            mStream.WriteByte((byte)v);
        }

        public void WriteInt(int v)
        {
            WriteShort((short)(v >> 16));
            WriteShort((short)v);
        }

        public void WriteLong(long v)
        {
            WriteInt((int)(v >> 32));
            WriteInt((int)v);
        }

        public void WriteDouble(double v)
        {
            WriteLong(BitConverter.DoubleToInt64Bits(v));
        }

        public void WriteBytes(byte[] v)
        {
            mStream.Write(v, 0, v.Length);
        }

        /// <summary>
        /// A null string goes out as an empty one.
        /// </summary>
        public void WriteUTF8WithLength(string v)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
            WriteShort((short)bytes.Length);
            WriteBytes(bytes);
        }

        /// <summary>
        /// Exactly the bytes written so far.
        /// </summary>
        public byte[] GetBuffer()
        {
            return mStream.ToArray();
        }

        public void Dispose()
        {
            mStream.Dispose();
        }
    }
}
