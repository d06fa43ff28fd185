// Stand-in for the game's server: rooms and their litter, friends, applications, friend news and
// rank lists.
using System;
using System.Collections.Generic;
using UNetPkg;

public partial class GameServer
{
    public class News
    {
        public int UserId;
        public string Name;
        public MessageType Type;
        public byte[] Extra; // the fields that follow the type (IFriendHandler.FriendsInfoListener)
        public long Ms;
    }

    private const int FriendMax = 50;
    private const int NewsMax = 20;
    private const int RankTop = 20;

    private void AddNews(Account to, Account from, MessageType type, Action<ByteStreamWriter> extra)
    {
        ByteStreamWriter x = new ByteStreamWriter();
        extra(x);
        to.News.Add(new News { UserId = from.Id, Name = from.Name, Type = type, Extra = x.GetBuffer(), Ms = Now() });
        if (to.News.Count > NewsMax)
        {
            to.News.RemoveAt(0);
        }
    }

    /// <summary>
    /// The pending applications and the friend news; each push replaces the client's list.
    /// </summary>
    private void PushFriendLists(Account a)
    {
        ByteStreamWriter apps = new ByteStreamWriter();
        apps.WriteShort((short)a.Applicants.Count);
        foreach (int id in a.Applicants)
        {
            WritePlayer(apps, FindAccount(id));
        }
        Push((int)ISocialMessage.VerifyFriendList_CO, apps);

        ByteStreamWriter news = new ByteStreamWriter();
        news.WriteShort((short)a.News.Count);
        foreach (News n in a.News)
        {
            news.WriteInt(n.UserId);
            news.WriteUTF8WithLength(n.Name);
            news.WriteByte((byte)n.Type);
            news.WriteBytes(n.Extra);
            news.WriteLong(n.Ms);
        }
        Push((int)ISocialMessage.FriendsInfo_CO, news);
    }

    private static void WritePlayer(ByteStreamWriter w, Account o)
    {
        w.WriteInt(o.Id);
        w.WriteUTF8WithLength(o.Name);
        w.WriteInt(o.Points);
        w.WriteInt(o.MaxScore);
        w.WriteInt(o.Fever);
        w.WriteInt(o.Money);
        w.WriteLong(o.LastLoginMs);
    }

    /// <summary>
    /// A room gains one litter a minute up to 5, as the client's own room does (UpdateCleanRoomItem).
    /// </summary>
    private static void UpdateLitter(Account o)
    {
        long now = Now();
        long minutes = (now - o.LitterMs) / 60000;
        o.Litter = (int)Math.Min(5, o.Litter + minutes);
        o.LitterMs = o.Litter >= 5 ? now : o.LitterMs + minutes * 60000;
    }

    private void GotoFriendHouse(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int ownerId = r.ReadInt();
        Account o = FindAccount(ownerId);
        a.Visiting = o != null && o != a ? ownerId : 0;
        // 0: the owner is a friend.
        w.WriteByte(o != null && a.Friends.Contains(o.Id) ? (byte)0 : (byte)1);
        w.WriteInt(ownerId);
        w.WriteUTF8WithLength(o != null ? o.Name : string.Empty);
        w.WriteInt(o != null ? o.Money : 0);
        w.WriteInt(o != null ? o.Points : 0);
        w.WriteInt(o != null ? o.Fever : 0);
        List<Item> owned = o != null ? mItems.FindAll(x => o.Items.ContainsKey(x.Id)) : new List<Item>();
        w.WriteShort((short)owned.Count);
        foreach (Item it in owned)
        {
            WriteItem(w, o, it, true);
        }
        if (o != null)
        {
            UpdateLitter(o);
        }
        ByteStreamWriter litter = new ByteStreamWriter();
        litter.WriteByte((byte)(o != null ? o.Litter : 0));
        Push((int)ISubSocialMessage.GetFriendLitterNum_CO, litter);
    }

    /// <summary>
    /// Cleaning one litter of a room (own or a friend's) gives one prize of a random kind
    /// (CleanRoomPrize: 1 fever, 2 points, 3 money); with no litter left there is none.
    /// </summary>
    private void CleanFriendHouse(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        Account o = FindAccount(r.ReadInt());
        if (o != null)
        {
            UpdateLitter(o);
        }
        if (o == null || o.Litter == 0)
        {
            w.WriteInt(0);
            w.WriteByte(0);
            return;
        }
        o.Litter--;
        int type = mRandom.Next(1, 4);
        int value = type == 1 ? 20 : type == 2 ? 10 : 2;
        if (type == 1)
        {
            a.Fever += value;
            a.FeverRemain += value;
        }
        else if (type == 2)
        {
            a.Points += value;
        }
        else
        {
            a.Money += value;
        }
        if (o != a)
        {
            AddNews(o, a, MessageType.ClinanedHisRoom, x => { });
        }
        w.WriteInt(o.Litter);
        w.WriteByte((byte)type);
        w.WriteInt(value);
    }

    private void AddFriend(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        Account o = FindAccount(r.ReadInt());
        byte result = o == null ? (byte)3
            : o == a ? (byte)5
            : a.Friends.Contains(o.Id) ? (byte)1
            : o.Applicants.Contains(a.Id) ? (byte)2
            : a.Friends.Count >= FriendMax ? (byte)7
            : o.Friends.Count >= FriendMax ? (byte)6
            : (byte)0;
        if (result == 0)
        {
            o.Applicants.Add(a.Id);
        }
        w.WriteByte(result);
    }

    /// <summary>
    /// Accepting or refusing an application answers 0 and removes it; accepting makes both friends.
    /// </summary>
    private void VerifyFriend(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int applicant = r.ReadInt();
        bool allow = r.ReadBool();
        Account o = FindAccount(applicant);
        byte result = 0;
        if (allow && o != null && a.Applicants.Contains(applicant))
        {
            result = a.Friends.Count >= FriendMax ? (byte)1 : o.Friends.Count >= FriendMax ? (byte)2 : (byte)0;
            if (result == 0)
            {
                a.Friends.Add(o.Id);
                o.Friends.Add(a.Id);
                o.Applicants.Remove(a.Id);
                AddNews(a, o, MessageType.AddFriendSucess, x => { x.WriteInt(a.Id); x.WriteUTF8WithLength(a.Name); });
                AddNews(o, a, MessageType.AddFriendSucess, x => { x.WriteInt(o.Id); x.WriteUTF8WithLength(o.Name); });
            }
        }
        if (result == 0)
        {
            a.Applicants.Remove(applicant);
        }
        w.WriteByte(result);
        PushFriendLists(a);
    }

    private void FindFriend(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        Account o = FindAccount(r.ReadInt());
        w.WriteBool(o != null);
        if (o != null)
        {
            WritePlayer(w, o);
            w.WriteBool(a.Friends.Contains(o.Id));
        }
    }

    private void RemoveFriend(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        Account o = FindAccount(r.ReadInt());
        bool ok = o != null && a.Friends.Remove(o.Id);
        if (ok)
        {
            o.Friends.Remove(a.Id);
        }
        w.WriteByte(ok ? (byte)0 : (byte)1);
    }

    /// <summary>
    /// The best RankTop by score (or fever), then the player's own row with its rank if it is not
    /// among them.
    /// </summary>
    private void WorldRank(Account a, ByteStreamWriter w, bool fever)
    {
        List<Account> all = new List<Account>(mAccounts.Values);
        all.Sort((x, y) => Value(y, fever) != Value(x, fever) ? Value(y, fever).CompareTo(Value(x, fever)) : x.Id.CompareTo(y.Id));
        int top = Math.Min(RankTop, all.Count);
        w.WriteShort((short)top);
        for (int i = 0; i < top; i++)
        {
            w.WriteInt(all[i].Id);
            w.WriteUTF8WithLength(all[i].Name);
            w.WriteInt(Value(all[i], fever));
        }
        int mine = all.IndexOf(a);
        w.WriteShort(mine >= top ? (short)1 : (short)0);
        if (mine >= top)
        {
            w.WriteInt(a.Id);
            w.WriteUTF8WithLength(a.Name);
            w.WriteInt(Value(a, fever));
            w.WriteInt(mine + 1);
        }
    }

    /// <summary>
    /// The player and its friends, best first.
    /// </summary>
    private void FriendRank(Account a, ByteStreamWriter w, bool fever)
    {
        List<Account> list = new List<Account>();
        list.Add(a);
        foreach (int f in a.Friends)
        {
            list.Add(FindAccount(f));
        }
        list.Sort((x, y) => Value(y, fever).CompareTo(Value(x, fever)));
        w.WriteShort((short)list.Count);
        foreach (Account o in list)
        {
            w.WriteInt(o.Id);
            w.WriteUTF8WithLength(o.Name);
            w.WriteInt(Value(o, fever));
        }
        if (!fever)
        {
            PushFriendLists(a);
        }
    }

    private static int Value(Account o, bool fever)
    {
        return fever ? o.Fever : o.MaxScore;
    }
}
