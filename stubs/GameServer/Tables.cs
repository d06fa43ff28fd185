// Stand-in for the game's server: the data tables it reads from the assets folder (columns by
// position, as DataManager reads them) and the zip of that folder for the resource download.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

public partial class GameServer
{
    public class Item
    {
        public int Id;
        public int Box; // column 2, which the client does not read: the lottery box the item is drawn from
        public bool Rare;
        public int[] SkillIds; // item skills 1..3
        public int[] SkillCounts; // copies needed to unlock each skill
    }

    public class Skill
    {
        public int Id;
        public int Type; // server skill type
        public int Level;
        public int Cost; // upgrade cost in skill points (feverRemain / GameDefine.Fever2SkillPoint)
        public int AddTime; // minutes
    }

    public class ShopRow
    {
        public int Id;
        public int ItemId;
        public ShopMoneyType MoneyType;
        public int Price;
        public int PrizeId;
        public int PrizeAmount;
    }

    private List<Item> mItems = new List<Item>();
    private List<Skill> mSkills = new List<Skill>();
    private List<ShopRow> mShop = new List<ShopRow>();
    private List<int[]> mLoginPrizes = new List<int[]>(); // {prize type, value} per login day
    private List<int> mNotices = new List<int>();
    private byte[] mZip;

    private void LoadTables(string dir)
    {
        foreach (string[] c in Rows(dir, "item.xml"))
        {
            Item it = new Item();
            it.Id = int.Parse(c[0]);
            int.TryParse(c[2], out it.Box);
            it.Rare = c[3] != "0";
            string[] sk = c[6].Length > 1 ? c[6].Split(';') : new string[0];
            it.SkillIds = new int[sk.Length];
            it.SkillCounts = new int[sk.Length];
            for (int i = 0; i < sk.Length; i++)
            {
                string[] p = sk[i].Split(',');
                it.SkillIds[i] = int.Parse(p[0]);
                it.SkillCounts[i] = int.Parse(p[1]);
            }
            mItems.Add(it);
        }
        foreach (string[] c in Rows(dir, "skill.xml"))
        {
            mSkills.Add(new Skill { Id = int.Parse(c[0]), Type = int.Parse(c[3]), Level = int.Parse(c[4]), Cost = int.Parse(c[5]), AddTime = int.Parse(c[7]) });
        }
        foreach (string[] c in Rows(dir, "shop.xml"))
        {
            mShop.Add(new ShopRow { Id = int.Parse(c[0]), ItemId = int.Parse(c[1]), MoneyType = (ShopMoneyType)int.Parse(c[2]), Price = int.Parse(c[3]), PrizeId = int.Parse(c[4]), PrizeAmount = int.Parse(c[5]) });
        }
        foreach (string[] c in Rows(dir, "login_reward.xml"))
        {
            mLoginPrizes.Add(new int[] { int.Parse(c[1]), int.Parse(c[2]) });
        }
        foreach (string[] c in Rows(dir, "activity.xml"))
        {
            mNotices.Add(int.Parse(c[0]));
        }

        MemoryStream ms = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            foreach (string file in Directory.GetFiles(dir))
            {
                zip.CreateEntryFromFile(file, Path.GetFileName(file));
            }
        }
        mZip = ms.ToArray();
    }

    private static IEnumerable<string[]> Rows(string dir, string file)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(dir, file));
        foreach (XmlNode row in doc.SelectSingleNode("RECORDS").ChildNodes)
        {
            if (row.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            string[] cols = new string[row.ChildNodes.Count];
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i] = row.ChildNodes[i].InnerText.Trim();
            }
            yield return cols;
        }
    }

    private Item FindItem(int id)
    {
        return mItems.Find(x => x.Id == id);
    }

    private Skill FindSkill(int id)
    {
        return mSkills.Find(x => x.Id == id);
    }

    private Skill FindSkill(int type, int level)
    {
        return mSkills.Find(x => x.Type == type && x.Level == level);
    }
}
