// Stand-in for the game's server: serves the game's protocol over HTTP on 127.0.0.1. POST / takes
// one request frame and answers one reply frame (the reply, then any pushes); GET /<version>.zip
// serves the data tables. All state is in memory and made from the requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using UNetPkg;

public partial class GameServer
{
    private ServerSettings mSettings;
    private HttpListener mListener;
    private Thread mThread;
    private object mLock = new object();
    private Random mRandom = new Random();
    // Replies and pushes of the request being answered: (code, body).
    private List<KeyValuePair<int, byte[]>> mOut = new List<KeyValuePair<int, byte[]>>();

    // Requests answered without a session: those sent before login, and the server time.
    private static readonly int[] NoSession = { 10001, 10002, 10015, 10016, 16001, 16003 };

    public GameServer(ServerSettings settings)
    {
        mSettings = settings;
        LoadTables(settings.AssetsPath);
    }

    public void Start(int port)
    {
        mListener = new HttpListener();
        mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        mListener.Start();
        mThread = new Thread(Serve);
        mThread.IsBackground = true;
        mThread.Start();
    }

    public void Stop()
    {
        mListener.Close();
        mThread.Join();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = mListener.GetContext();
            }
            catch (Exception)
            {
                return; // stopped
            }
            try
            {
                byte[] answer = Answer(ctx.Request);
                if (answer == null)
                {
                    ctx.Response.StatusCode = 404;
                }
                else
                {
                    ctx.Response.ContentType = "application/octet-stream";
                    ctx.Response.ContentLength64 = answer.Length;
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer : " + e.Message);
                ctx.Response.StatusCode = 400;
            }
            ctx.Response.Close();
        }
    }

    private byte[] Answer(HttpListenerRequest req)
    {
        if (req.HttpMethod == "GET")
        {
            return req.Url.AbsolutePath == "/" + mSettings.ResVersion + ".zip" ? mZip : null;
        }
        MemoryStream body = new MemoryStream();
        req.InputStream.CopyTo(body);
        return Process(body.ToArray());
    }

    /// <summary>
    /// One request frame in, one reply frame out (NetThread's layout).
    /// </summary>
    public byte[] Process(byte[] frame)
    {
        lock (mLock)
        {
            mOut.Clear();
            ByteStreamReader r = new ByteStreamReader(frame);
            if (r.ReadShort() != 127 || (ushort)r.ReadShort() != frame.Length)
            {
                throw new InvalidDataException("bad request frame");
            }
            int uid = r.ReadInt();
            int key = r.ReadInt();
            r.ReadShort(); // game version
            r.ReadInt(); // resource version
            int id = r.ReadInt();

            Account a;
            mAccounts.TryGetValue(uid, out a);
            if (Array.IndexOf(NoSession, id) < 0 && (a == null || key == 0 || a.Key != key))
            {
                // Another login took the account, or it is unknown: the client restarts.
                ByteStreamWriter restart = new ByteStreamWriter();
                restart.WriteByte((byte)ReStartGameType.SessionTimeout);
                Push((int)ISubSocialMessage.RestartGame_CO, restart);
            }
            else
            {
                ByteStreamWriter w = new ByteStreamWriter();
                Handle(id, a, r, w);
                mOut.Insert(0, new KeyValuePair<int, byte[]>(id, w.GetBuffer()));
            }

            ByteStreamWriter f = new ByteStreamWriter();
            f.WriteShort(127);
            f.WriteByte((byte)mOut.Count);
            foreach (KeyValuePair<int, byte[]> m in mOut)
            {
                f.WriteShort((short)(m.Value.Length + 6));
                f.WriteInt(m.Key);
                f.WriteBytes(m.Value);
            }
            return f.GetBuffer();
        }
    }

    /// <summary>
    /// Adds a listener message after the reply.
    /// </summary>
    private void Push(int code, ByteStreamWriter body)
    {
        mOut.Add(new KeyValuePair<int, byte[]>(code, body.GetBuffer()));
    }

    private void Handle(int id, Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        switch (id)
        {
            case 10001: NewAccount(r, w); break;
            case 10002: GetSessionID(r, w); break;
            case 10003: Login(a, r, w); break;
            case 10005: ChangeName(a, r, w); break;
            case 10006: GotoFriendHouse(a, r, w); break;
            case 10011: CleanFriendHouse(a, r, w); break;
            case 10012: if (r.ReadInt() == a.Visiting) a.Visiting = 0; w.WriteByte(1); break;
            case 10013: GetLoginPrize(a, w); break;
            case 10015: w.WriteInt(mSettings.ResVersion); break;
            case 10016: w.WriteLong(Now()); break;
            case 10017: UploadTutorialStep(a, r, w); break;
            case 10018: w.WriteInt(a.Money); break;
            case 12000: Lottery(a, r, w); break;
            case 13000: AddFriend(a, r, w); break;
            case 13001: VerifyFriend(a, r, w); break;
            case 13002: FindFriend(a, r, w); break;
            case 13005: RemoveFriend(a, r, w); break;
            case 15000: RequestPaymentOrderID(a, r, w); break;
            case 15001: VerifyPaymentOrderID(a, r, w); break;
            case 16001: w.WriteBool(mSettings.PassCode.Length > 0); w.WriteBool(mSettings.GiftCodes.Length > 0); break;
            case 16003: w.WriteByte(mSettings.PassCode.Length == 0 || r.ReadUTF8WithLength() == mSettings.PassCode ? (byte)0 : (byte)1); break;
            case 16004: VerifyGiftCode(a, r, w); break;
            case 20000: WorldRank(a, w, false); break;
            case 20001: WorldRank(a, w, true); break;
            case 20002: FriendRank(a, w, false); break;
            case 20003: FriendRank(a, w, true); break;
            case 21001: GetMessagePrize(a, r, w); break;
            case 21002: ReadMessage(a, r, w); break;
            case 21003: PushMessages(a); break; // the reply body is empty
            case 22001: BuffUpgrade(a, r, w); break;
            case 22002: AddBuffTime(a, r, w); break;
            case 23001: StartMiniGame(a, w); break;
            case 23002: UploadHighScore(a, r, w); break;
            case 24001: Buy(a, r, w); break;
            case 25001: Charge(a, r, w); break;
            default: throw new InvalidDataException("unknown message " + id);
        }
    }

    private static long Now()
    {
        return Utils.GetLocalUTCMilliSecond();
    }
}
