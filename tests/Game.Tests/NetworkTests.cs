// Tests of the game's network layer (src/UNetPkg) against the server stand-in.
using System;
using System.IO;
using UnityEngine;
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

    [Fact]
    public void GetResVersionReachesTheServerAndItsHandlerRuns()
    {
        // The game starts its network as InitNet does (NetThread.Instance.Init(GameDefine.NET_ADDRESS,
        // true, true, true, false, false, NetWaitingUI.NetRetryFail)) and the resource updater sends
        // IAccount.GetResVersion with IAccountHandler.GetResVersionHandler. A version the game does not
        // start with shows that the handler ran on the server's reply.
        TestGame.Settings.ResVersion = 29;
        try
        {
            TestGame.Boot();
            Assert.True(TestGame.RunUntil(() => NetThread.Instance.ResVersion == 29), "10015 answered and handled");
            // The handler moved the updater on: it fetches 29.zip and records the version.
            Assert.True(TestGame.RunUntil(() => PlayerPrefs.GetInt(LocalRecordDefine.ResVersion, 1) == 29), "update done");
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "item.xml")));
        }
        finally
        {
            TestGame.Settings.ResVersion = 28;
        }
    }
}
