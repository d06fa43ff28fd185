// Stand-in for the game's server: the message centre (messages with prizes) and gift codes.
using System;
using System.Collections.Generic;
using UNetPkg;

public partial class GameServer
{
    public class Mail
    {
        public int Id;
        public string Title;
        public string Text;
        public long Ms;
        public int[] PrizeIds;
        public int[] PrizeNums;
        public bool Read;
        public bool Claimed;
        public bool Delivered; // sent to the client since its last login
    }

    private int mNextMailId = 1;

    /// <summary>
    /// 0 ok (a message with the prize waits in the message centre), 1 unknown code, 2 this account
    /// used it already.
    /// </summary>
    private void VerifyGiftCode(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        string code = r.ReadUTF8WithLength().Trim();
        byte state = Array.IndexOf(mSettings.GiftCodes, code) < 0 ? (byte)1 : a.GiftCodesUsed.Contains(code) ? (byte)2 : (byte)0;
        if (state == 0)
        {
            a.GiftCodesUsed.Add(code);
            a.Mails.Add(new Mail { Id = mNextMailId++, Title = "Gift", Text = "Gift code " + code, Ms = Now(),
                PrizeIds = new int[] { mSettings.GiftPrizeId }, PrizeNums = new int[] { mSettings.GiftPrizeNum } });
        }
        w.WriteByte(state);
    }

    /// <summary>
    /// 21003: the messages not yet sent since the login go out as GetMessageList_CO (the client
    /// appends them to its list).
    /// </summary>
    private void PushMessages(Account a)
    {
        List<Mail> send = a.Mails.FindAll(m => !m.Delivered);
        ByteStreamWriter x = new ByteStreamWriter();
        x.WriteShort((short)send.Count);
        foreach (Mail m in send)
        {
            bool prize = !m.Claimed && m.PrizeIds.Length > 0;
            x.WriteInt(m.Id);
            x.WriteUTF8WithLength(m.Title);
            x.WriteBool(prize);
            x.WriteUTF8WithLength(m.Text);
            x.WriteLong(m.Ms);
            x.WriteBool(m.Read);
            if (prize)
            {
                x.WriteShort((short)m.PrizeIds.Length);
                for (int i = 0; i < m.PrizeIds.Length; i++)
                {
                    x.WriteInt(m.PrizeIds[i]);
                    x.WriteInt(m.PrizeNums[i]);
                }
            }
            m.Delivered = true;
        }
        Push((int)IMSGMessage.GetMessageList_CO, x);
    }

    private void ReadMessage(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int id = r.ReadInt();
        Mail m = a.Mails.Find(x => x.Id == id);
        if (m != null)
        {
            m.Read = true;
        }
        w.WriteBool(m != null);
    }

    /// <summary>
    /// Gives a message's prizes once. The reply carries the first item prize with its skills,
    /// which the client applies to each item prize of the message.
    /// </summary>
    private void GetMessagePrize(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int id = r.ReadInt();
        Mail m = a.Mails.Find(x => x.Id == id);
        if (m == null || m.Claimed || m.PrizeIds.Length == 0)
        {
            w.WriteByte(0);
            w.WriteByte(0);
            return;
        }
        m.Claimed = true;
        Item item = null;
        for (int i = 0; i < m.PrizeIds.Length; i++)
        {
            ApplyPrize(a, m.PrizeIds[i], m.PrizeNums[i]);
            item = item ?? FindItem(m.PrizeIds[i]);
        }
        w.WriteByte(1);
        w.WriteBool(item != null);
        if (item != null)
        {
            WriteItem(w, a, item, false);
        }
    }
}
