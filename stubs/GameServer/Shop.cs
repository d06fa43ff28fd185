// Stand-in for the game's server: owned items and their skills, the lottery, the shop, real-money
// orders and the offer wall.
using System;
using System.Collections.Generic;
using UNetPkg;

public partial class GameServer
{
    public class Order
    {
        public int AccountId;
        public ShopRow Row;
        public bool Paid;
    }

    private Dictionary<int, Order> mOrders = new Dictionary<int, Order>();
    private int mNextOrderId = 1;

    /// <summary>
    /// An item's skill unlocks at its copy count (item.xml) and gains a level for each copy after
    /// that, up to 10. Its value is a plain choice: 0.01 a level for the rate skills 1 and 3, 0.1 s
    /// a level for energy (2).
    /// </summary>
    private static int SkillLevel(Item it, int copies, int i)
    {
        return copies < it.SkillCounts[i] ? 0 : Math.Min(10, copies - it.SkillCounts[i] + 1);
    }

    /// <summary>
    /// ItemState: id, [copies], then every skill of the item (locked ones at level 0).
    /// </summary>
    private static void WriteItem(ByteStreamWriter w, Account a, Item it, bool withNum)
    {
        int copies;
        a.Items.TryGetValue(it.Id, out copies);
        w.WriteInt(it.Id);
        if (withNum)
        {
            w.WriteShort((short)copies);
        }
        w.WriteShort((short)it.SkillIds.Length);
        for (int i = 0; i < it.SkillIds.Length; i++)
        {
            int lv = SkillLevel(it, copies, i);
            w.WriteInt(it.SkillIds[i]);
            w.WriteByte((byte)lv);
            w.WriteDouble(lv * (it.SkillIds[i] == 2 ? 0.1 : 0.01));
        }
    }

    /// <summary>
    /// Adds copies of an item and the fever its skills are worth, as LotteryFunc counts it:
    /// 20 * sum(ITEM_FEVER_LV_FACTOR[skill-1] * 10 + level).
    /// </summary>
    private void GiveItem(Account a, Item it, int num)
    {
        if (it == null)
        {
            return;
        }
        int copies;
        a.Items.TryGetValue(it.Id, out copies);
        copies += num;
        a.Items[it.Id] = copies;
        float fever = 0;
        for (int i = 0; i < it.SkillIds.Length; i++)
        {
            fever += GameDefine.ITEM_FEVER_LV_FACTOR[it.SkillIds[i] - 1] * 10f;
            fever += SkillLevel(it, copies, i);
        }
        fever *= 20f;
        a.Fever += (int)fever;
        a.FeverRemain += (int)fever;
    }

    /// <summary>
    /// Boxes 1 and 3 cost 50 money, box 2 costs 200 points (LotteryFunc). The item is drawn from
    /// those of item.xml whose column 2 names the box, or from all items if none does.
    /// </summary>
    private void Lottery(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int box = r.ReadInt();
        bool ok = (box == 1 || box == 3) ? a.Money >= 50 : box == 2 && a.Points >= 200;
        if (!ok || mItems.Count == 0)
        {
            w.WriteByte(0);
            return;
        }
        if (box == 2)
        {
            a.Points -= 200;
        }
        else
        {
            a.Money -= 50;
        }
        List<Item> pool = mItems.FindAll(x => x.Box == box);
        if (pool.Count == 0)
        {
            pool = mItems;
        }
        Item it = pool[mRandom.Next(pool.Count)];
        GiveItem(a, it, 1);
        if (it.Rare)
        {
            foreach (int f in a.Friends)
            {
                AddNews(FindAccount(f), a, MessageType.GivenItem, x => x.WriteInt(it.Id));
            }
        }
        w.WriteByte(1);
        WriteItem(w, a, it, false);
    }

    /// <summary>
    /// What a shop row gives (BuyItem.BuyItemResult): 5 lives for item 10003, the buff time of a
    /// skill.xml id, and PrizeAmount money when PrizeID is 1.
    /// </summary>
    private void Grant(Account a, ShopRow row)
    {
        if (row.ItemId == 10003)
        {
            AddLives(a, 5);
        }
        else if (row.ItemId <= 10000)
        {
            Skill s = FindSkill(row.ItemId);
            if (s != null && (s.Type == 3 || s.Type == 4 || s.Type == 6 || s.Type == 7))
            {
                AddBuff(a, s.Type, s.AddTime);
            }
        }
        if (row.PrizeId == 1)
        {
            a.Money += row.PrizeAmount;
        }
    }

    /// <summary>
    /// Rows paid in money (Stone) or points (Point); real-money rows (Cash) go through 15000/15001.
    /// </summary>
    private void Buy(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int id = r.ReadInt();
        ShopRow row = mShop.Find(x => x.Id == id);
        bool ok = row != null && ((row.MoneyType == ShopMoneyType.Stone && a.Money >= row.Price) || (row.MoneyType == ShopMoneyType.Point && a.Points >= row.Price));
        if (ok)
        {
            if (row.MoneyType == ShopMoneyType.Stone)
            {
                a.Money -= row.Price;
            }
            else
            {
                a.Points -= row.Price;
            }
            Grant(a, row);
        }
        w.WriteBool(ok);
    }

    /// <summary>
    /// The product id is the id of a real-money row of shop.xml; anything else gets order 0.
    /// </summary>
    private void RequestPaymentOrderID(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        r.ReadByte(); // channel
        int product = r.ReadInt();
        ShopRow row = mShop.Find(x => x.Id == product && x.MoneyType == ShopMoneyType.Cash);
        int orderId = 0;
        if (row != null)
        {
            orderId = mNextOrderId++;
            mOrders[orderId] = new Order { AccountId = a.Id, Row = row };
        }
        w.WriteInt(orderId);
    }

    /// <summary>
    /// Only an unpaid order this server gave this account, with a receipt, is paid and granted.
    /// </summary>
    private void VerifyPaymentOrderID(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        int orderId = r.ReadInt();
        string receipt = r.ReadUTF8WithLength();
        Order o;
        bool ok = mOrders.TryGetValue(orderId, out o) && o.AccountId == a.Id && !o.Paid && receipt.Length > 0;
        if (ok)
        {
            o.Paid = true;
            Grant(a, o.Row);
        }
        w.WriteByte(ok ? (byte)ResultStat.Success : (byte)ResultStat.Error);
    }

    /// <summary>
    /// The offer wall (1 or 2) has taken its points: 10 money (OfferWallItem).
    /// </summary>
    private void Charge(Account a, ByteStreamReader r, ByteStreamWriter w)
    {
        byte channel = r.ReadByte();
        bool ok = channel == 1 || channel == 2;
        if (ok)
        {
            a.Money += 10;
        }
        w.WriteBool(ok);
    }
}
