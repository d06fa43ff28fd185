// Stand-in for the game's server: accounts, login, lives, skills and buffs, high scores.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UNetPkg;

public partial class GameServer
{
    public class Account
    {
        public int Id;
        public int Key; // session key from 10002; 0 = none
        public string Login = string.Empty; // channel account or device id it was made for
        public string Name = string.Empty;
        public int Money = 100; // a new player can pay the tutorial's lottery box (50)
        public int Points;
        public int Fever;
        public int FeverRemain;
        public int MaxScore;
        public byte TutorialStep;
        public int LoginCount;
        public int LoginPrizeIndex; // 1-based row of login_reward.xml
        public bool PrizeTaken;
        public long LoginDay = -1; // days since 1970 of the last login
        public long LastLoginMs;
        public int Lives = 5;
        public long NextLifeMs; // when the next life comes back; 0 while full
        public int[] SkillLevel = new int[9]; // by server skill type 1..8
        public long[] BuffEnd = new long[9]; // expiry ms by server skill type 3, 4, 6, 7
        public int GameItemMask;
        public Dictionary<int, int> Items = new Dictionary<int, int>(); // item id -> copies
        public int Litter;
        public int Visiting; // the other player's room this one is in (10006), 0 after leaving it (10012)
        public long LitterMs;
        public HashSet<int> Friends = new HashSet<int>();
        public List<int> Applicants = new List<int>();
        public List<News> News = new List<News>();
        public List<Mail> Mails = new List<Mail>();
        public HashSet<string> GiftCodesUsed = new HashSet<string>();
    }

    private static readonly long LifeMs = GameDefine.DT_LIFE_RECOVER_MIN * 60000L;

    private Dictionary<int, Account> mAccounts = new Dictionary<int, Account>();
    private int mNextId = 10001;

    public Account FindAccount(int id) // public: a test sets up the account it plays
    {
        Account a;
        mAccounts.TryGetValue(id, out a);
        return a;
    }

    private void NewAccount(ByteStreamReader r, ByteStreamWriter w)
    {
        byte channel = r.ReadByte();
        string channelAccount = r.ReadUTF8WithLength();
        r.ReadUTF8WithLength(); // channel session
        r.ReadUTF8WithLength(); // mac
        string udid = r.ReadUTF8WithLength();
        // The same channel account or device gets its account back; with neither, a new one.
        string login = channelAccount.Length > 0 ? channel + ":" + channelAccount : udid.Length > 0 ? "udid:" + udid : string.Empty;
        Account a = null;
        foreach (Account x in mAccounts.Values)
        {
            if (login.Length > 0 && x.Login == login)
            {
                a = x;
            }
        }
        if (a == null)
        {
            a = new Account();
            a.Id = mNextId++;
            a.Login = login;
            a.LitterMs = Now();
            mAccounts[a.Id] = a;
        }
        w.WriteByte(1);
        w.WriteInt(a.Id);
    }

    private void GetSessionID(ByteStreamReader r, ByteStreamWriter w)
    {
        Account a = FindAccount(r.ReadInt());
        // A new key ends any older session of the account; an unknown account gets 0.
        if (a != null)
        {
            a.Key = mRandom.Next(1, int.MaxValue);
        }
        w.WriteInt(a != null ? a.Key : 0);
    }

    private void Login(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        string itemMd5 = r.ReadUTF8WithLength();
        long now = Now();
        long day = now / (24L * 3600 * 1000);
        if (day != a.LoginDay)
        {
            a.LoginDay = day;
            a.LoginCount++;
            a.LoginPrizeIndex = a.LoginPrizeIndex % Math.Max(1, mLoginPrizes.Count) + 1;
            a.PrizeTaken = false;
        }
        a.LastLoginMs = now;
        UpdateLives(a, now);

        w.WriteUTF8WithLength(a.Name);
        w.WriteInt(a.Money);
        w.WriteInt(a.Points);
        w.WriteInt(a.MaxScore);
        w.WriteInt(a.FeverRemain);
        w.WriteInt(a.Fever);
        w.WriteByte(a.TutorialStep);
        w.WriteInt(a.LoginCount);
        w.WriteInt(a.LoginPrizeIndex);
        w.WriteBool(a.PrizeTaken);
        w.WriteLong(now);
        w.WriteInt(a.Lives);
        w.WriteLong(a.NextLifeMs);
        w.WriteInt(a.GameItemMask);
        // The timed skills, as the client lists them (all but the life).
        w.WriteShort((short)MiniGameSkillManager.Skill_Life);
        for (int i = 0; i < MiniGameSkillManager.Skill_Life; i++)
        {
            byte t = MiniGameSkillManager.ServerSkillType[i];
            w.WriteByte(t);
            w.WriteByte((byte)a.SkillLevel[t]);
            w.WriteLong(a.BuffEnd[t]);
        }

        // The client's message list starts empty: every message goes out again on 21003.
        foreach (Mail m in a.Mails)
        {
            m.Delivered = false;
        }

        // Item list, unless the client's owned ids (MD5 of "id1,id2", in item.xml order) match.
        ByteStreamWriter items = new ByteStreamWriter();
        List<string> owned = new List<string>();
        foreach (Item it in mItems)
        {
            if (a.Items.ContainsKey(it.Id))
            {
                owned.Add(it.Id.ToString());
            }
        }
        string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(string.Join(",", owned))));
        if (md5 == itemMd5)
        {
            items.WriteByte((byte)ResultStat.Error);
        }
        else
        {
            items.WriteByte((byte)ResultStat.Success);
            items.WriteShort((short)owned.Count);
            foreach (Item it in mItems)
            {
                if (a.Items.ContainsKey(it.Id))
                {
                    WriteItem(items, a, it, true);
                }
            }
        }
        Push((int)IItemMessage.GetItemList_CO, items);
        PushFriendLists(a);
        ByteStreamWriter notices = new ByteStreamWriter();
        notices.WriteByte((byte)mNotices.Count);
        foreach (int n in mNotices)
        {
            notices.WriteInt(n);
        }
        Push((int)INoticeMessage.GetNoticeList_CO, notices);
    }

    private void ChangeName(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        string name = r.ReadUTF8WithLength().Trim();
        if (name.Length > 0)
        {
            a.Name = name;
        }
        w.WriteBool(name.Length > 0);
    }

    private void GetLoginPrize(Account a, ByteStreamWriter w)
    {
        // Today's row, once a day (the client applies the same row: UpdateLoginPrizeConfirm).
        bool ok = !a.PrizeTaken && a.LoginPrizeIndex >= 1 && a.LoginPrizeIndex <= mLoginPrizes.Count;
        if (ok)
        {
            int[] row = mLoginPrizes[a.LoginPrizeIndex - 1];
            ApplyPrize(a, row[0], row[1]);
            a.PrizeTaken = true;
        }
        w.WriteBool(ok);
    }

    private void UploadTutorialStep(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        a.TutorialStep = r.ReadByte();
        // The tutorial gives item 11 at Room2Lottery (Step3_Gift) and then uploads Lottery: keep it.
        if (a.TutorialStep >= (byte)TutorialStep.Lottery && FindItem(11) != null && !a.Items.ContainsKey(11))
        {
            a.Items[11] = 0; // owned, no copies counted: the client only sets it as existing
        }
        w.WriteByte(1);
    }

    private void UpdateLives(Account a, long now)
    {
        while (a.Lives < 5 && a.NextLifeMs > 0 && now >= a.NextLifeMs)
        {
            a.Lives++;
            a.NextLifeMs = a.Lives < 5 ? a.NextLifeMs + LifeMs : 0;
        }
    }

    private void AddLives(Account a, int n)
    {
        a.Lives += n;
        if (a.Lives >= 5)
        {
            a.NextLifeMs = 0;
        }
    }

    private void StartMiniGame(Account a, ByteStreamWriter w)
    {
        long now = Now();
        UpdateLives(a, now);
        bool ok = a.Lives > 0;
        if (ok)
        {
            a.Lives--;
            // Leaving full (5 to 4) starts the timer, as MiniGameSkillLife.UseLife does.
            if (a.Lives == 4)
            {
                a.NextLifeMs = now + LifeMs;
            }
        }
        w.WriteBool(ok);
    }

    private void UploadHighScore(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int score = r.ReadInt();
        int reviveMoney = r.ReadInt();
        int gem = r.ReadInt();
        int flag = r.ReadInt();
        // The revives are paid from the money (MiniGameData.GotoResult): refused if it is short.
        if (a.Money + gem - reviveMoney < 0)
        {
            w.WriteByte(0);
            return;
        }
        a.Money += gem - reviveMoney;
        // One point per 40 of the score, as the result screen adds (UpdateGameResult); a score
        // buff the screen adds on top is not counted here.
        a.Points += score / 40;
        a.GameItemMask |= flag;
        if (score > a.MaxScore)
        {
            // Friends whose best score this one passes hear of it.
            foreach (int f in a.Friends)
            {
                Account o = FindAccount(f);
                if (o.MaxScore > a.MaxScore && o.MaxScore < score)
                {
                    int old = o.MaxScore;
                    AddNews(o, a, MessageType.ApassHisGameRank, x => { x.WriteByte(1); x.WriteInt(old); x.WriteInt(score); });
                }
            }
            a.MaxScore = score;
        }
        w.WriteByte(1);
    }

    /// <summary>
    /// Request: the skill.xml id of the skill's current level, as DataManager.GetSkillID(type, lv)
    /// gives it. The next level's row (same type, level + 1) costs its upgrade points, taken from
    /// feverRemain at GameDefine.Fever2SkillPoint each; level 7 is the cap (DisplayCostSkillPoint).
    /// </summary>
    private void BuffUpgrade(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        Skill s = FindSkill(r.ReadInt());
        Skill next = s != null ? FindSkill(s.Type, s.Level + 1) : null;
        // Only the skills below Skill_Upgrade_Count are upgraded; the paid buffs are bought.
        int slot = s != null ? Array.IndexOf(MiniGameSkillManager.ServerSkillType, (byte)s.Type) : -1;
        bool ok = next != null && slot >= 0 && slot < MiniGameSkillManager.Skill_Upgrade_Count && a.SkillLevel[s.Type] == s.Level
            && s.Level < 7 && a.FeverRemain / GameDefine.Fever2SkillPoint >= next.Cost;
        if (ok)
        {
            a.FeverRemain -= next.Cost * GameDefine.Fever2SkillPoint;
            a.SkillLevel[s.Type] = next.Level;
        }
        w.WriteBool(ok);
    }

    /// <summary>
    /// A buff picked up in a run (skill.xml id of a ScoreBuff or Protect level) lasts its addTime
    /// longer.
    /// </summary>
    private void AddBuffTime(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        Skill s = FindSkill(r.ReadInt());
        bool ok = s != null && (s.Type == 3 || s.Type == 4);
        if (ok)
        {
            AddBuff(a, s.Type, s.AddTime);
        }
        w.WriteBool(ok);
    }

    private void AddBuff(Account a, int type, int minutes)
    {
        a.BuffEnd[type] = Math.Max(a.BuffEnd[type], Now()) + minutes * 60000L;
    }

    /// <summary>
    /// A login, message or gift prize: LoginPrizeType 10001..10006 (as UpdateLoginPrizeConfirm and
    /// DisplayMessageDetail apply them), or else an item id.
    /// </summary>
    private void ApplyPrize(Account a, int id, int num)
    {
        switch (id)
        {
            case (int)LoginPrizeType.Fever: a.Fever += num; a.FeverRemain += num; break;
            case (int)LoginPrizeType.Point: a.Points += num; break;
            case (int)LoginPrizeType.Life: AddLives(a, num); break;
            case (int)LoginPrizeType.GameProtector: AddBuff(a, 7, num); break;
            case (int)LoginPrizeType.Money: a.Money += num; break;
            case (int)LoginPrizeType.GameScoreBuff: AddBuff(a, 6, num); break;
            default: GiveItem(a, FindItem(id), num); break;
        }
    }
}
