using UnityEngine;

namespace UNetPkg
{
    /// <summary>
    /// ToDataSteam returns a count and writes the encoded bytes to result; ToStruct fills the
    /// object from bytes.
    /// </summary>
    public interface INetSerialize
    {
        int ToDataSteam(out byte[] result);
        void ToStruct(byte[] data);
    }
}
