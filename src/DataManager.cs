/*
 * Loads the game's static tables from XML on first access, builds the local player's record from
 * those tables and PlayerPrefs, and holds the session's ranking, friend and room lists. Instance
 * creates one DataManager lazily and calls Init on every access. Init runs its work once: it calls
 * InitBasicData before LoadPlayerData, because the player's item states are built from the item
 * table. Each table loader reads a downloaded file if one exists, otherwise the bundled asset,
 * then maps each record's child elements by position. Lookups scan linearly and return default
 * values on a miss, and SavePlayerData writes back the id, owned items and audio switches.
 */
using UnityEngine;  
using System.Collections;
using System.IO;  
using System;
using System.Xml;
using System.Collections.Generic;

public struct MessageData
{
    public int id;
    public string title;
    public string text;
    public DateTime time;
    public bool isNew;
    public bool isNotice;
    public bool isActive;
    public bool hasPrize;
    public int[] prizeID;
    public int[] prizeNum;
    /// <summary>
    /// Sorts newer messages first. When data1 is earlier than data2 the result is positive, so
    /// data2 goes ahead. Any instance can serve as the comparer, because the receiver's own fields
    /// are not read.
    /// </summary>
    public int Compare(MessageData data1,MessageData data2)
    {
        return data2.time.CompareTo(data1.time);
    }
}

public struct RankGameScore
{
    public int id;
    public string name;
    public int score;
    public int rank;
    /// <summary>
    /// Equality looks only at id, so two entries with the same id but different name, score or rank
    /// match. Passing null or any other type makes the cast throw.
    /// </summary>
    public override bool Equals(object obj)
    {
        RankGameScore match = (RankGameScore)obj;
        return match.id == id;
    }
    /// <summary>
    /// Sorts by ascending rank: rank 1 goes before rank 3 because 1 - 3 is negative.
    /// </summary>
    public static int Compare(RankGameScore data1,RankGameScore data2)
    {
        return data1.rank - data2.rank;
        
    }
}

public struct RankFever
{
    public int id;
    public string name;
    public int fever;
    public int rank;
    public override bool Equals(object obj)
    {
        RankFever match = (RankFever)obj;
        return match.id == id;
    }
    /// <summary>
    /// Sorts by ascending rank, the same way as RankGameScore.Compare.
    /// </summary>
    public static int Compare(RankFever data1, RankFever data2)
    {
        return data1.rank - data2.rank;

    }
}

public struct FriendMessage:IComparable
{
    public int id;
    public int userid;
    public string name;
    public string text;
    public DateTime time;

    /// <summary>
    /// Used by ArrayList.Sort in GetFriendMessageList to order messages by ascending id. The
    /// argument must be a FriendMessage or the cast throws.
    /// </summary>
    public int CompareTo(object x)
    {
        FriendMessage other = (FriendMessage)x;
        return id-other.id;
    }
}

public class DataManager
{
	private bool isInit = false;						//检测是否初始化完成
    
    private SItem[] mBasicItemData;                     //基础道具类数据
    private SGameItem[] mMGItemData;                    //小游戏掉落物数据
    private SGameScene[] mMGSceneData;                  //小游戏场景数据
    private SGrandientColorData[] mMGBGColor;           //小游戏背景颜色数据
    private SLoginPrize[] mLoginPrize;                  //登录赠送数据
    private SKill[] mBasicSKillData;                    //基础技能
    private MessageData[] mMessageData;                 //消息系统
    private ShopItem[] mShopItem;                       //商城道具

    private BetterList<RankGameScore> WorldRankGameScoreList = new BetterList<RankGameScore>();			    //世界排行榜
    private BetterList<RankFever> WorldRankFeverList = new BetterList<RankFever>();                    //世界金币排行

    private BetterList<RankGameScore> FriendRankGameScoreList = new BetterList<RankGameScore>();				//好友排行榜
    private BetterList<RankFever> FriendRankFeverList = new BetterList<RankFever>();                  //好友金币排行
    private BetterList<PlayerGameData> VerifyFriendList = new BetterList<PlayerGameData>();                     //好友验证信息
    private System.Collections.ArrayList FriendMessageList=new System.Collections.ArrayList();

    /// <summary>
    /// Starts at 1. SelectedBoxIndex reads and writes it with no range check.
    /// </summary>
    private int mBoxNow = 1;

    /// <summary>
    /// SetRoomInfoNow always sets this together with RoomInfoNeedAddFriend.
    /// </summary>
    private PlayerGameData RoomInfo;
    private bool RoomInfoNeedAddFriend;
    private PlayerGameData myData;

    private bool mHasMusic;
    private bool mHasSound;

    /// <summary>
    /// Stays TimeSpan.MinValue until something outside this class assigns it.
    /// </summary>
    public static TimeSpan ServerTime = TimeSpan.MinValue;//服务器时间

    private static DataManager sInstance = null;

    public static bool NeedPassCode = false;
	public static bool HasGiftCode = false;

    public int SelectedBoxIndex
    {
        get { return mBoxNow; }
        set { mBoxNow = value; }
    }

    public PlayerGameData GetMyGameData()
    {
        return this.myData;
    }

    public void SetMyGameData(PlayerGameData data)
    {
        this.myData = data;
    }

    /// <summary> 数据单例 </summary>  
    public static DataManager Instance { 
		get 
		{  
			if(sInstance == null)
			{  
				sInstance = new DataManager();  
			}
			// Init runs on every access but returns at once after the first full run. If a loader
			// throws, isInit stays false and the next access tries the whole load again.
			sInstance.Init();
			return sInstance;  
		}
	}

    public void Init()
    {
        if (!isInit)
        {
            Debug.Log("-----------------InitBasicData----------------");
            InitBasicData();
            LoadPlayerData();
            // Set only after both steps finish, so ItemCount and the getters treat a partial load
            // as not initialised.
            isInit = true;
        }
    }

    public bool IsInit
    {
        get { return isInit; }
    }

    #region 初始化基础数据
    /// <summary>
    /// None of these loaders reads another's table. LoadPlayerData, however, needs mBasicItemData,
    /// so InitBasicData must run first.
    /// </summary>
    private void InitBasicData()
    {
        loadBaseSKillData();
        loadNoticeData();
        LoadBasicItemData();
        loadShopData();
        loadMiniGameData();
        LoadLoginPrizeData();
    }

    private void LoadBasicItemData()
    {
        string filePath = ResDefine.ResDownloadedPath + ResDefine.ResItemXml;
        XmlDocument xmlCon=new XmlDocument();

        // A downloaded copy takes priority over the bundled asset. The same pattern repeats in
        // every loader below.
        if(File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            // filePath is reassigned here but the bundled bytes come from GetFileFromApkAsset by
            // name only.
            filePath = ResDefine.BinaryResPath + ResDefine.ResItemXml;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResItemXml);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }

        // Expects a RECORDS root whose children are records, with fields read by element position
        // rather than by name. A missing root makes SelectSingleNode return null and this line
        // throws. A record with too few children throws on indexing.
        XmlNodeList nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        int size = nodeList.Count;
        mBasicItemData = new SItem[size];

        for (int i = 0; i < size; i++)
		{
            XmlNodeList xl = nodeList[i].ChildNodes;

			mBasicItemData[i].id = Utils.ParseString2Int(xl[0].InnerText);
			mBasicItemData[i].name = xl[1].InnerText;

            // isRare is false only for the exact text "0". Any other text, including an empty one,
            // marks the item rare. Column 2 is not read.
            if (xl[3].InnerText.CompareTo("0") == 0)
            {
                mBasicItemData[i].isRare = false;
            }
            else
            {
                mBasicItemData[i].isRare = true;
            }



            mBasicItemData[i].desc = xl[4].InnerText;

            // Only the sprite name comes from the data. The atlas name is left empty for every
            // item.
            mBasicItemData[i].spriteInfo.atlasName = string.Empty;
            mBasicItemData[i].spriteInfo.spriteName = xl[5].InnerText;

            char[] arr1 = new char[] { ';' };
            char[] arr2 = new char[] { ',' };
            string itemSKID=xl[6].InnerText;

            // Column 6 holds "id,count" pairs joined by ';'. For example, "3,2;5,1" gives ids
            // [3,5] and counts [2,1]. Text of length 0 or 1 gives empty arrays. Each pair needs a
            // comma or tmp[1] throws.
            if (itemSKID.Length > 1)
            {
                string[] sp = itemSKID.Split(arr1);

                int size2 = sp.Length;
                mBasicItemData[i].skill_item_id = new int[size2];
                mBasicItemData[i].skill_item_count = new int[size2];

                for (int j = 0; j < sp.Length; j++)
                {
                    string[] tmp = sp[j].Split(arr2);
                    mBasicItemData[i].skill_item_id[j] = Utils.ParseString2Int(tmp[0]);
                    mBasicItemData[i].skill_item_count[j] = Utils.ParseString2Int(tmp[1]);
                }
            }
            else
            {
                mBasicItemData[i].skill_item_id = new int[0];
                mBasicItemData[i].skill_item_count = new int[0];
            }
        }
    }

    private void LoadLoginPrizeData()
    {
        string filePath = ResDefine.ResDownloadedPath + ResDefine.ResLoginPrize;
        XmlDocument xmlCon = new XmlDocument();
        if (File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            filePath = ResDefine.BinaryResPath + ResDefine.ResLoginPrize;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResLoginPrize);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }
        XmlNodeList nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        int size = nodeList.Count;
        mLoginPrize = new SLoginPrize[size];
        for (int i = 0; i < size; i++)
        {
            XmlNodeList xl = nodeList[i].ChildNodes;
            // Column 0 is not read. A prize's place in the array follows record order.
            mLoginPrize[i].prizeType = (LoginPrizeType)Utils.ParseString2Int(xl[1].InnerText);
            mLoginPrize[i].prizeValue = Utils.ParseString2Int(xl[2].InnerText);
        }
        Debug.Log("LoadLoginPrizeData End");
    }

    private void loadBaseSKillData()
    {
        string filePath = ResDefine.ResDownloadedPath + ResDefine.ResBasicSKillXml;
        XmlDocument xmlCon = new XmlDocument();
        if (File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            filePath = ResDefine.BinaryResPath + ResDefine.ResBasicSKillXml;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResBasicSKillXml);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }
        XmlNodeList nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        int size = nodeList.Count;
        mBasicSKillData = new SKill[size];
        for (int i = 0; i < size; i++)
        {
            XmlNodeList xl = nodeList[i].ChildNodes;

            mBasicSKillData[i].id = Utils.ParseString2Int(xl[0].InnerText);
            mBasicSKillData[i].name = xl[1].InnerText;
            mBasicSKillData[i].desc = xl[2].InnerText;
            mBasicSKillData[i].type = Utils.ParseString2Int(xl[3].InnerText);
            mBasicSKillData[i].level = Utils.ParseString2Int(xl[4].InnerText);
            mBasicSKillData[i].upgrade_consume_fever = Utils.ParseString2Int(xl[5].InnerText);
            
            // Column 6 is not read.
            mBasicSKillData[i].addTime = Utils.ParseString2Int(xl[7].InnerText);
        }

        Debug.Log("loadBaseSKillData End");
    }

    private void loadNoticeData()
    {
        string filePath = ResDefine.ResDownloadedPath + ResDefine.ResNoticeXml;
        XmlDocument xmlCon = new XmlDocument();
        if (File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            filePath = ResDefine.BinaryResPath + ResDefine.ResNoticeXml;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResNoticeXml);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }
        XmlNodeList nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        int size = nodeList.Count;
        mMessageData = new MessageData[size];
        for (int i = 0; i < size; i++)
        {
            XmlNodeList xl = nodeList[i].ChildNodes;
            mMessageData[i].id = Utils.ParseString2Int(xl[0].InnerText);
            mMessageData[i].title = xl[1].InnerText;
            mMessageData[i].text = xl[2].InnerText;
            // Every notice is stamped with the time of loading, so all notices carry nearly the
            // same time. isNew keeps its default, false.
            mMessageData[i].time = DateTime.Now;
            mMessageData[i].isNotice = true;
            mMessageData[i].isActive=true;
            mMessageData[i].hasPrize = false;
            mMessageData[i].prizeID = new int[0];
            mMessageData[i].prizeNum = new int[0];
        }
        Debug.Log("loadNoticeData End");
    }

    private void loadShopData()
    {
        string filePath = ResDefine.ResDownloadedPath + ResDefine.ResShopXml;
        XmlDocument xmlCon = new XmlDocument();
        if (File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            filePath = ResDefine.BinaryResPath + ResDefine.ResShopXml;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResShopXml);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }
        XmlNodeList nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        int size = nodeList.Count;
        mShopItem = new ShopItem[size];
        for (int i = 0; i < size; i++)
        {
            XmlNodeList xl = nodeList[i].ChildNodes;
            mShopItem[i].id = Utils.ParseString2Int(xl[0].InnerText);
            mShopItem[i].itemid = Utils.ParseString2Int(xl[1].InnerText);
            mShopItem[i].moneyType = (ShopMoneyType)Utils.ParseString2Int(xl[2].InnerText);
            mShopItem[i].money = Utils.ParseString2Int(xl[3].InnerText);

            mShopItem[i].PrizeID = Utils.ParseString2Int(xl[4].InnerText);
            mShopItem[i].PrizeAmount = Utils.ParseString2Int(xl[5].InnerText);

        }
        Debug.Log("loadShopData End");
    }

    private void loadMiniGameData()
    {
        string filePath = ResDefine.ResDownloadedPath + ResDefine.ResMGItemXml;
        XmlDocument xmlCon = new XmlDocument();
        if (File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            filePath = ResDefine.BinaryResPath + ResDefine.ResMGItemXml;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResMGItemXml);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }
        XmlNodeList nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        int size = nodeList.Count;
        mMGItemData = new SGameItem[size];
        for (int i = 0; i < size; i++)
        {
            XmlNodeList xl = nodeList[i].ChildNodes;

            mMGItemData[i].id = Utils.ParseString2Int(xl[0].InnerText);
            mMGItemData[i].score = Utils.ParseString2Int(xl[1].InnerText);
            mMGItemData[i].prefabName = xl[2].InnerText;
            mMGItemData[i].life = Utils.ParseString2Int(xl[3].InnerText);
        }

        // The same variables are reused for the scene table, a second file with the same fallback
        // rule.
        filePath = ResDefine.ResDownloadedPath + ResDefine.ResMGSceneXml;
        xmlCon = new XmlDocument();
        if (File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            filePath = ResDefine.BinaryResPath + ResDefine.ResMGSceneXml;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResMGSceneXml);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }

        nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        size = nodeList.Count;
        mMGSceneData = new SGameScene[size];
        for (int i = 0; i < size; i++)
        {
            XmlNodeList xl = nodeList[i].ChildNodes;

            mMGSceneData[i].startPos = Utils.ParseString2Float(xl[0].InnerText);
            mMGSceneData[i].endPos = Utils.ParseString2Float(xl[1].InnerText);
            mMGSceneData[i].itemid = Utils.SplitString2Int(xl[2].InnerText, ',');
            mMGSceneData[i].itemrate = Utils.SplitString2Float(xl[3].InnerText, ',');
            // Turns the per-item rates into running totals. For example, "0.2,0.3,0.5" becomes
            // [0.2,0.5,1.0], so the last entry holds the sum.
            for (int j = 1; j < mMGSceneData[i].itemrate.Length; j++)
            {
                mMGSceneData[i].itemrate[j] += mMGSceneData[i].itemrate[j - 1];
            }
            mMGSceneData[i].numMin = Utils.ParseString2Int(xl[4].InnerText);
            mMGSceneData[i].numMax = Utils.ParseString2Int(xl[5].InnerText);
            mMGSceneData[i].rate = Utils.ParseString2Float(xl[6].InnerText);
            int[] movetype = Utils.SplitString2Int(xl[7].InnerText, ',');
            mMGSceneData[i].moveType = new MGItemMoveType[movetype.Length];
            for (int j = 0; j < movetype.Length; j++)
            {
                mMGSceneData[i].moveType[j] = (MGItemMoveType)movetype[j];
            }

            mMGSceneData[i].moveTypeRate = Utils.SplitString2Float(xl[8].InnerText, ',');
            // The bound comes from the move-type count in column 7. The rate list in column 8 must
            // have at least that many entries, or indexing throws. The totals build up the same
            // way as itemrate.
            for (int j = 1; j < movetype.Length; j++)
            {
                mMGSceneData[i].moveTypeRate[j] += mMGSceneData[i].moveTypeRate[j - 1];
            }

            mMGSceneData[i].rankType = (MGItemRankType)Utils.ParseString2Int(xl[9].InnerText);
            mMGSceneData[i].rankPos = (MGItemRankPos)Utils.ParseString2Int(xl[10].InnerText);
            mMGSceneData[i].speedMin = Utils.ParseString2Float(xl[11].InnerText);
            mMGSceneData[i].speedMax = Utils.ParseString2Float(xl[12].InnerText);
        }

        //背景色
        filePath = ResDefine.ResDownloadedPath + ResDefine.ResMGSceneColorXml;
        xmlCon = new XmlDocument();
        if (File.Exists(filePath))
        {
            xmlCon.Load(filePath);
        }
        else
        {
            filePath = ResDefine.BinaryResPath + ResDefine.ResMGSceneColorXml;
            byte[] bd = Utils.GetFileFromApkAsset(ResDefine.ResMGSceneColorXml);

            MemoryStream ms = new MemoryStream(bd);
            xmlCon.Load(ms);
            ms.Dispose();
            bd = null;
        }

        nodeList = xmlCon.SelectSingleNode("RECORDS").ChildNodes;
        size = nodeList.Count;
        mMGBGColor = new SGrandientColorData[size];
        for (int i = 0; i < size; i++)
        {
            XmlNodeList xl = nodeList[i].ChildNodes;
            // The colour table's startPos is parsed as an int, while the scene table's positions
            // are parsed as floats.
            mMGBGColor[i].startPos = Utils.ParseString2Int(xl[0].InnerText);

            // Colour is read as a six-digit hex "RRGGBB" with no '#', FF mapping to 1.0. A shorter
            // string throws ArgumentOutOfRangeException.
            float r=Utils.ParseString2Hex(xl[1].InnerText.Substring(0,2))/255f;
            float g = Utils.ParseString2Hex(xl[1].InnerText.Substring(2, 2)) /255f;
            float b = Utils.ParseString2Hex(xl[1].InnerText.Substring(4, 2)) / 255f;

            mMGBGColor[i].color = new Color(r, g, b);

        }

        Debug.Log("loadMiniGameData End");
    }

    #endregion

    #region 存取数据
    public void SavePlayerData()
    {
        // Only the id, the owned-item list and the two audio switches are persisted. Fever,
        // points, money and the other fields are reset to fixed values by LoadPlayerData.
        int size=myData.itemsState.Length;
        System.Text.StringBuilder sbder=new System.Text.StringBuilder();
        for (int i = 0; i < size; i++)
        {
            if (myData.itemsState[i].exist)
            {
                sbder.Append(myData.itemsState[i].id);
                sbder.Append(",");
                sbder.Append(myData.itemsState[i].isNew ? "1" : "0");
                // The separator depends on array position, not on whether a later item exists.
                // With three items where only the first exists as new, the result is "1,1;". The
                // trailing empty piece is handled in LoadPlayerData.
                if (i < size - 1)
                {
                    sbder.Append(';');
                }
            }
        }

        string existitems = sbder.ToString();
        sbder = null;

        PlayerPrefs.SetInt(LocalRecordDefine.ID, myData.id);
        PlayerPrefs.SetString(LocalRecordDefine.Items, existitems);
        PlayerPrefs.SetInt(LocalRecordDefine.MusicOn, this.mHasMusic ? 1 : 0);
        PlayerPrefs.SetInt(LocalRecordDefine.SoundOn, this.mHasSound ? 1 : 0);

        PlayerPrefs.Save();
    }

    public void LoadPlayerData()
    {
        // Overwrites myData with fixed starting values plus the saved id and items. Calling it
        // again discards any changes made in memory since the last load.
        myData.isMine = true;
        myData.LoginCount = 0;
        myData.LoginPrizeIndex = 0;

        myData.id = PlayerPrefs.GetInt(LocalRecordDefine.ID, 0);
        myData.name = string.Empty;

        myData.fever = 20000000;
        myData.feverRemain = 20000000;

        myData.points = 2000;
        myData.money = 2000;
        myData.maxGameScore = 0;

        // One state is created per item-table entry, so the item table must already be loaded.
        myData.itemsState = new SAItem[mBasicItemData.Length];
        char[] arr = new char[] { ';' };

        string item = PlayerPrefs.GetString(LocalRecordDefine.Items, string.Empty);
        // Splitting an empty string yields one empty piece, so size is at least 1 even with
        // nothing saved.
        string[] itemsExist = item.Split(arr);
        int size = itemsExist.Length;
        int[,] itemsIDExistNew = new int[size,2];

        if (size > 0)
        {
            for (int i = 0; i < size; i++)
            {
                // An empty piece, such as from a trailing ';' or no saved data, is stored as id -1
                // with flag 0.
                if (string.IsNullOrEmpty(itemsExist[i]))
                {
                    itemsIDExistNew[i,0] = -1;
                    itemsIDExistNew[i,1] = 0;
                }
                else 
                {

                    // Each non-empty piece must hold two numbers, "id,flag", or numsplit[1]
                    // throws.
                    int[] numsplit = Utils.SplitString2Int(itemsExist[i], ',');
                    itemsIDExistNew[i,0] = numsplit[0];
                    itemsIDExistNew[i,1] = numsplit[1];
                }
            }
        }

        for (int i = 0; i < mBasicItemData.Length; i++)
        {
            myData.itemsState[i].id = mBasicItemData[i].id;
            myData.itemsState[i].isNew=false;

            myData.itemsState[i].exist = false;

            if (itemsIDExistNew != null)
            {
                for (int j = 0; j < size; j++)
                {
                    // The first saved pair with the item's id wins. Saved ids that match no table
                    // entry are dropped.
                    if (myData.itemsState[i].id == itemsIDExistNew[j,0])
                    {
                        myData.itemsState[i].exist = true;
                        myData.itemsState[i].isNew = itemsIDExistNew[j,1] == 1;
                        // Only sets the flag. Nothing in this class clears it.
                        if (myData.itemsState[i].isNew)
                            GameRunTimeEnv.Instance.RoomHasNewItem = true;
                        break;
                    }
                }
            }

            // Skill slots copy the item template's skill ids and start at level 0 and value 0.
            // Skill counts from the template are not copied.
            int size2= this.mBasicItemData[i].skill_item_id.Length;
            myData.itemsState[i].skillId = new int[size2];
            myData.itemsState[i].skilllv = new byte[size2];
            myData.itemsState[i].skillValue = new  double[size2];

            for (int j = 0; j < size2; j++)
            {
                myData.itemsState[i].skillId[j] = mBasicItemData[i].skill_item_id[j];
                myData.itemsState[i].skilllv[j] = 0;
                myData.itemsState[i].skillValue[j] = 0;
            }
        }

        // Runs after every item state, including its skill arrays, is filled in.
        MiniGameData.InitSkill();
        // With no saved key, the default 1 means music and sound start on.
        this.mHasMusic = PlayerPrefs.GetInt(LocalRecordDefine.MusicOn, 1) == 1;
        this.mHasSound = PlayerPrefs.GetInt(LocalRecordDefine.SoundOn, 1) == 1;
    }
    #endregion

    public int ItemCount
    {
        get 
        {
            // Returns -1 rather than 0 before init, so callers can tell "not loaded" from an empty
            // table.
            if (isInit)
                return mBasicItemData.Length;
            else
                return -1;
        }
    }

    /// <summary>
    /// Searches by the item's id field. An unknown id returns a default SItem with id 0 and null
    /// arrays, not an error. Before init it only logs, then the loop throws on the null array.
    /// </summary>
    public SItem GetItemData(int itemID)
    {
        if (!isInit)
        {
            Debug.LogError("DataManager is not init");
        }

        // The table holds structs, so the caller gets a copy of the entry. Its skill arrays still
        // point at the table's own arrays.
        for (int i = 0; i < mBasicItemData.Length; i++)
        {
            if (mBasicItemData[i].id == itemID)
            {
                return mBasicItemData[i];
            }
        }
        return new SItem();
    }

    /// <summary>
    /// Follows the same rules as GetItemData: logs before init, and returns a default SGameItem
    /// with id 0 when no id matches.
    /// </summary>
    public SGameItem GetMGItemData(int itemID)
    {
        if (!isInit)
        {
            Debug.LogError("DataManager is not init");
        }

        for (int i = 0; i < mMGItemData.Length; i++)
        {
            if (mMGItemData[i].id == itemID)
            {
                return mMGItemData[i];
            }
        }
        return new SGameItem();
    }

    public SGameScene[] MGSceneData
    {
        get {
            if (!isInit)
            {
                Debug.LogError("DataManager is not init");
            }

            // Returns the stored array itself, so a caller's changes to its elements change the
            // shared table. The same holds for the three array properties below.
            return mMGSceneData;
        }
    }

    public SGrandientColorData[] MGBGColorData
    {
        get
        {
            if (!isInit)
            {
                Debug.LogError("DataManager is not init");
            }

            return mMGBGColor;
        }
    }

    public SLoginPrize[] LoginPrizeData
    {
        get
        {
            if (!isInit)
            {
                Debug.LogError("DataManager is not init");
            }

            return this.mLoginPrize;
        }
    }

    public MessageData[] NoticeMessage
    {
        get {
            if (!isInit)
            {
                Debug.LogError("DataManager is not init");
            }

            return this.mMessageData;
        }
    }

    public byte GetSkillID(int type, int lv)
    {

        // Returns the first skill matching both type and level. The byte cast keeps only the low 8
        // bits, so ids above 255 wrap. A miss returns 0, which cannot be told apart from a skill
        // whose id is 0.
        for (int i = 0; i < mBasicSKillData.Length; i++)
        {
            if (mBasicSKillData[i].type == type && mBasicSKillData[i].level == lv)
            {
                return (byte)mBasicSKillData[i].id;
            }
        }

        Debug.Log("GetSkillID Error : Con't find skill type=" + type + " lv=" + lv);
        return 0;

    }

    /// <summary>
    /// A miss is logged and returns a default SKill with id 0.
    /// </summary>
    public SKill GetSkillData(int id)
    {
        for (int i = 0; i < mBasicSKillData.Length; i++)
        {
            if (mBasicSKillData[i].id == id)
            {
                return mBasicSKillData[i];
            }
        }
        Debug.Log("GetSkillData Error : Con't find skill id=" + id);
        return new SKill();
    }

    /// <summary>
    /// A miss is logged and returns a default ShopItem with id 0.
    /// </summary>
    public ShopItem GetShopItem(int id)
    {
        for (int i = 0; i < mShopItem.Length; i++)
        {
            if (mShopItem[i].id == id)
            {
                return mShopItem[i];
            }
        }
        Debug.Log("GetShopItem Error : Con't find ShopItem id=" + id);
        return new ShopItem();
    }

    public void Add2WorldRankGameScoreList(RankGameScore data)
    {
        // Duplicates are judged by the list's Contains. RankGameScore.Equals compares only the id.
        if (!this.WorldRankGameScoreList.Contains(data))
        {
            this.WorldRankGameScoreList.Add(data);
        }
    }

    /// <summary>
    /// Unlike the friend lists, the world lists are returned in insertion order, not sorted.
    /// </summary>
    public BetterList<RankGameScore> GetWorldRankGameScoreList()
    {
        return this.WorldRankGameScoreList;
    }

    public void ClearWorldRankGameScoreList()
    {
        this.WorldRankGameScoreList.Clear();
    }

    //金币
    public void Add2WorldRankFeverList(RankFever data)
    {
        if (!this.WorldRankFeverList.Contains(data))
        {
            this.WorldRankFeverList.Add(data);
        }
    }

    public BetterList<RankFever> GetWorldRankFeverList()
    {
        return this.WorldRankFeverList;
    }

    public void ClearWorldRankFeverList()
    {
        this.WorldRankFeverList.Clear();
    }

    public void Add2FriendRankGameScoreList(RankGameScore data)
    {
        if (!this.FriendRankGameScoreList.Contains(data))
        {
            this.FriendRankGameScoreList.Add(data);
        }
    }

    public BetterList<RankGameScore> GetFriendRankGameScoreList()
    {
        
        // Sorts in place on every call by ascending rank and returns the live list, not a copy.
        this.FriendRankGameScoreList.Sort(RankGameScore.Compare);
        return this.FriendRankGameScoreList;
    }

    public void RemoveFromFriendRankGameScoreList(RankGameScore data)
    {
        if (this.FriendRankGameScoreList.Contains(data))
        {
            this.FriendRankGameScoreList.Remove(data);
        }
    }

    public void ClearFriendRankGameScoreList()
    {
        this.FriendRankGameScoreList.Clear();
    }

    //金币排行
    public void Add2FriendRankFeverList(RankFever data)
    {
        if (!this.FriendRankFeverList.Contains(data))
        {
            this.FriendRankFeverList.Add(data);
        }
    }

    public BetterList<RankFever> GetFriendRankFeverList()
    {
        // Sorts in place on every call by ascending rank, as the score list does.
        this.FriendRankFeverList.Sort(RankFever.Compare);
        return this.FriendRankFeverList;
    }

    public void RemoveFromFriendRankFeverList(RankFever data)
    {
        if (this.FriendRankFeverList.Contains(data))
        {
            this.FriendRankFeverList.Remove(data);
        }
    }

    public void ClearFriendRankFeverList()
    {
        this.FriendRankFeverList.Clear();
    }

    public void Add2VerifyFriendList(PlayerGameData pgd)
    {
        if (!this.VerifyFriendList.Contains(pgd))
        {
            this.VerifyFriendList.Add(pgd);
        }
    }

    public BetterList<PlayerGameData> GetVerifyFriendList()
    {
        return this.VerifyFriendList;
    }

    public void RemoveFromVerifyFriendList(PlayerGameData pgd)
    {
        if (this.VerifyFriendList.Contains(pgd))
        {
            this.VerifyFriendList.Remove(pgd);
        }
    }

    public void ClearVerifyFriendList()
    {
        this.VerifyFriendList.Clear();
    }

    public void Add2FriendMessageList(FriendMessage data)
    {
        // Unlike the rank lists, adds with no duplicate check.
        this.FriendMessageList.Add(data);
    }

    public ArrayList GetFriendMessageList()
    {
        // ArrayList.Sort uses FriendMessage.CompareTo, giving ascending id. Every element must be
        // a FriendMessage.
        this.FriendMessageList.Sort();
        return this.FriendMessageList;
    }

    public void RemoveFromFriendMessageList(FriendMessage data)
    {
        // The struct's default equality requires every field to match. Only the first such
        // occurrence is removed.
        this.FriendMessageList.Remove(data);
    }

    public void ClearFriendMessageList()
    {
        this.FriendMessageList.Clear();
    }

    //申请到的房间信息
    public void SetRoomInfoNow(PlayerGameData data, bool needAddFriend)
    {
        this.RoomInfo = data;
        this.RoomInfoNeedAddFriend = needAddFriend;
    }

    public PlayerGameData GetRoomInfoNow()
    {
        return this.RoomInfo;
    }

    public bool GetRoomInfoNeedAddFriend()
    {
        return this.RoomInfoNeedAddFriend;
    }

    #region 客户端数据
    /// <summary>
    /// 是否播放音乐
    /// </summary>
    public bool HasMusic
    {
        get
        {
            return mHasMusic;
        }
        set
        {
            // The value is stored before the music call. It reaches PlayerPrefs only when
            // SavePlayerData runs.
            mHasMusic = value;
            Debug.Log("SetMusic =" + mHasMusic);
            if (value)
            {
                PlayBGM.Play((int)MUSIC.LOBBY);
            }
            else
            {
                //close music
                PlayBGM.Stop();
                Debug.Log("Stop music");
            }
        }
    }
    /// <summary>
    /// 是否播放音效
    /// </summary>
    public bool HasSound
    {
        get
        {
            return mHasSound;
        }
        set
        {
            // Only stores the switch. Unlike HasMusic, no playback call follows.
            mHasSound = value;
        }
    }
    #endregion
}
