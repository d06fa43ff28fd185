// Tests of the game's network layer (src/UNetPkg).
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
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

    // A socket client on a host that does not resolve, used after that failure, then set again to a local peer that
    // keeps the connection open after its reply.
    [Fact]
    public void SocketClientFailsWithoutThrowingAndReadsAReplyOnAConnectionKeptOpen()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        try
        {
            Client c = new Client("no-such-host.invalid:1");
            byte[] data = new byte[0];
            Assert.False(c.Connect());
            Assert.False(c.Send(new byte[] { 1 }));
            Assert.False(c.Receive(ref data));

            c.SetAddress("127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            Assert.True(c.Connect());
            using (Socket peer = server.AcceptSocket())
            {
                Assert.True(c.Send(new byte[] { 1, 2 }));
                peer.Send(new byte[] { 3, 4, 5 });
                Assert.True(c.Receive(ref data));
                Assert.Equal(new byte[] { 3, 4, 5 }, data);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    // The quit stops the network thread and a new Init follows at once; RestartGame's InitNet calls Init again with
    // no Stop. Each leaves one send thread, and the game is still answered.
    [Fact]
    public void InitAfterStopOrAgainLeavesOneSendThread()
    {
        TestGame.Login();
        NetThread net = NetThread.Instance;
        FieldInfo worker = typeof(NetThread).GetField("mNetThread", BindingFlags.NonPublic | BindingFlags.Instance);
        Thread first = (Thread)worker.GetValue(net);
        net.Stop();
        net.Init(GameDefine.NET_ADDRESS, true, true, true, false, false, NetWaitingUI.Instance.NetRetryFail);
        Assert.False(first.IsAlive);
        Thread second = (Thread)worker.GetValue(net);
        net.Init(GameDefine.NET_ADDRESS, true, true, true, false, false, NetWaitingUI.Instance.NetRetryFail);
        Assert.False(second.IsAlive);
        TestGame.Settle();
    }

    // Reaches Init, which a client that connects again after a failure calls with the address.
    class Client : SocketClient
    {
        public Client(string address) : base(address, 1, 1) { }

        public void SetAddress(string address)
        {
            Init(address, 1, 1);
        }
    }
}
