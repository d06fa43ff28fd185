using System;
using System.Text;

namespace UNetPkg
{
    /// <summary>
    /// Reads what ByteStreamWriter writes. Reading past the end throws.
    /// </summary>
    public class ByteStreamReader : IDisposable
    {
        private byte[] mData;
        private int mPos;

        public ByteStreamReader(byte[] data)
        {
            mData = data;
            mPos = 0;
        }

        public byte ReadByte()
        {
            if (mPos >= mData.Length)
            {
                throw new IndexOutOfRangeException("ByteStreamReader : read past the end");
            }
            return mData[mPos++];
        }

        public bool ReadBool()
        {
            return ReadByte() != 0;
        }

        public short ReadShort()
        {
            int hi = ReadByte();
            return (short)((hi << 8) | ReadByte());
        }

        public int ReadInt()
        {
            int hi = ReadShort();
            return (hi << 16) | (ushort)ReadShort();
        }

        public long ReadLong()
        {
            long hi = ReadInt();
            return (hi << 32) | (uint)ReadInt();
        }

        public double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadLong());
        }

        public byte[] ReadBytes(int count)
        {
            if (count < 0 || mPos + count > mData.Length)
            {
                throw new IndexOutOfRangeException("ByteStreamReader : read past the end");
            }
            byte[] bytes = new byte[count];
            Array.Copy(mData, mPos, bytes, 0, count);
            mPos += count;
            return bytes;
        }

        public string ReadUTF8WithLength()
        {
            int count = (ushort)ReadShort();
            return Encoding.UTF8.GetString(ReadBytes(count));
        }

        public void Dispose()
        {
            mData = null;
        }
    }
}
