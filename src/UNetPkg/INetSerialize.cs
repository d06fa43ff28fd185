using UnityEngine;

namespace UNetPkg
{
    /// <summary>
    /// ToDataStream returns a count and writes the encoded bytes to result; ToStruct fills the
    /// object from bytes.
    /// </summary>
    public interface INetSerialize
    {
        int ToDataStream(out byte[] result);
        void ToStruct(byte[] data);
    }
}
