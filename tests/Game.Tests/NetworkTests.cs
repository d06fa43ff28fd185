// Tests of the game's network layer (src/UNetPkg).
using System;
using UNetPkg;
using Xunit;

[Collection("Game")]
public class NetworkTests
{
    [Fact]
    public void StreamsUseTheWireLayout()
    {
        ByteStreamWriter w = new ByteStreamWriter();
        w.WriteShort(127);
        w.WriteInt(-2);
        w.WriteUTF8WithLength("é");
        w.WriteLong(1L << 40);
        w.WriteBool(true);
        w.WriteDouble(1.5);
        byte[] b = w.GetBuffer();
        w.Dispose();
        Assert.Equal("00-7F-FF-FF-FF-FE-00-02-C3-A9-00-00-01-00-00-00-00-00-01-3F-F8-00-00-00-00-00-00", BitConverter.ToString(b));

        ByteStreamReader r = new ByteStreamReader(b);
        Assert.Equal(127, r.ReadShort());
        Assert.Equal(-2, r.ReadInt());
        Assert.Equal("é", r.ReadUTF8WithLength());
        Assert.Equal(1L << 40, r.ReadLong());
        Assert.True(r.ReadBool());
        Assert.Equal(1.5, r.ReadDouble());
        Assert.Throws<IndexOutOfRangeException>(() => r.ReadByte());
    }
}
