/*
 * Decodes account, session, login, friend-room, restart and money replies from the game server and
 * applies them to client state. Each handler wraps the byte payload in a ByteStreamReader and
 * reads fields in the exact order the server writes them, so changing one read shifts every field
 * after it. Login is a chain: NewAccountHandler stores the user ID and requests a session,
 * GetSessionIDHandler stores the session key and sends Login with a hash of owned items, and
 * LoginHandler fills player data, the server clock offset, unlocked mini-games and skills. Most
 * handlers end by calling NetWaitingUI.Instance.EndWait with a success flag and a payload; a few
 * only read and drop a state byte.
 */
using UnityEngine;
using System;
using UNetPkg;

public class IAccountHandler  {
	 //警告：所有的返回协议都必须确保 返回回调不为空（回调中数据为null 并且没有任何容错措施）

    //使用新UID 返回sessionID
    public static void NewAccountHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        // The leading state byte is read only to move the stream to the user ID; its value is not
        // used.
        byte state = bsr.ReadByte();
        int id = bsr.ReadInt();
        Debug.Log("NewAccountHandler : UserID = " + id);
        bsr.Dispose();

        // Compares with the ID saved in PlayerPrefs (0 when none is saved); for a different
        // account the unlocked mini-game record is cleared so it is not carried over, and
        // LoginHandler later rewrites it from the server mask.
        int storedId = PlayerPrefs.GetInt(LocalRecordDefine.ID, 0);
        if (storedId != id)
        {
            PlayerPrefs.SetString(LocalRecordDefine.MGItem, string.Empty);
        }
        //保存ID
        PlayerGameData mgd = DataManager.Instance.GetMyGameData();
        mgd.id = id;
        DataManager.Instance.SetMyGameData(mgd);
        NetThread.Instance.UID = id;
        // The key is reset to 0 here and set to the real session ID only in GetSessionIDHandler,
        // which is passed as the callback of the request below.
        NetThread.Instance.Key = 0;
        //获取sessionID并且登录
        IAccount.GetSessionID(id, GetSessionIDHandler);
    }

    //获取SessionID(这里也是Login，第一次lgoin存储数据，第二次login用来获取玩家信息
    public static void GetSessionIDHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        int sid = bsr.ReadInt();
        Debug.Log("GetSessionIDHandler : SeesionID = " + sid);
        // The session ID must be stored as the network key before Login is sent further down.
        NetThread.Instance.Key = sid;
        bsr.Dispose();
        //重新登陆，发送拥有的酒落的信息
        string itemToLogin = string.Empty;
        // itemsState must be non-null here because its Length is read directly.
        SAItem[] items = DataManager.Instance.GetMyGameData().itemsState;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].exist)
            {
                // Builds a comma-separated list of the IDs of items whose exist flag is set; for
                // example, existing items 3 and 7 give "3,7," before trimming.
                itemToLogin += items[i].id.ToString() + ",";
            }
        }
        if (itemToLogin.Length > 0)
        {
            // Drops the trailing comma, so "3,7," becomes "3,7"; with no existing items the string
            // stays empty and the hash is taken of the empty string.
            itemToLogin = itemToLogin.Substring(0, itemToLogin.Length - 1);
        }
        // The server receives only the UTF-8 MD5 of the list, not the IDs themselves.
        IAccount.Login(Utils.GetUTF8MD5(itemToLogin), LoginHandler);
    }

    //载入货物回调
    public static void LoginHandler(byte[] vt)
    {
      
            // Wire order: name, money, points, best score, fever remain, fever, tutorial step,
            // login count, prize index, prize state, server time, remaining time, fever update
            // time, mini-game mask, then skill records.
            ByteStreamReader bsr = new ByteStreamReader(vt);
        PlayerGameData data = DataManager.Instance.GetMyGameData();
        data.name = bsr.ReadUTF8WithLength();
        data.money = bsr.ReadInt();
        data.points = bsr.ReadInt();
        data.maxGameScore = bsr.ReadInt();
        data.feverRemain = bsr.ReadInt();
        data.fever = bsr.ReadInt();
        //新玩家唯一的教程状态 老玩家没有 强行赋值1 给教程改代码时记得改对应的数值
        byte tutorialStep = bsr.ReadByte();
        //盲盒
        data.LoginCount = bsr.ReadInt();
        // For example, a server value of 3 becomes index 2.
        data.LoginPrizeIndex = bsr.ReadInt() - 1;//客户端从0开始算的
        //登录奖励
        byte lpState = bsr.ReadByte();
        // A prize state of 0 means the login prize is still available.
        GameRunTimeEnv.Instance.HasLoginPrize = lpState == 0;
        // Player data is saved here, before the rest of the payload is read; the later fields go
        // to other owners.
        DataManager.Instance.SetMyGameData(data);
        // The server sends milliseconds from GameDefine.DT_1970; subtracting the local
        // DateTime.Now keeps only the offset, so adding ServerTime to the local clock approximates
        // server time.
        DataManager.ServerTime = GameDefine.DT_1970.AddMilliseconds(bsr.ReadLong()).Subtract(DateTime.Now);
        // remainTime and feverlastupdatetime are read here but only used further down, in
        // InitSkills.
        int remainTime = bsr.ReadInt();
        long feverlastupdatetime = bsr.ReadLong();
        //小游戏
        int mgstate = bsr.ReadInt();
        string unlockedMiniGames = string.Empty;
        // Bit n of the mask marks mini-game n as unlocked, checked for bits 0 to 20; for example,
        // mgstate 5 (binary 101) yields "0,2," and then "0,2" after the trim below.
        for (int miniGameID = 0; miniGameID < 21; miniGameID++)
        {
            if ((((mgstate >> miniGameID) & 1) == 1))
            {
                unlockedMiniGames += miniGameID.ToString()+",";
            }
        }
        if (!string.IsNullOrEmpty(unlockedMiniGames))
        {
          unlockedMiniGames =  unlockedMiniGames.Substring(0, unlockedMiniGames.Length - 1);
        }
        // After each login this record mirrors the server mask, replacing anything
        // NewAccountHandler cleared.
        PlayerPrefs.SetString(LocalRecordDefine.MGItem, unlockedMiniGames);
        // Each skill record is a byte item ID, a byte level and a long value; the three arrays
        // stay parallel by index.
        int skillCount = bsr.ReadShort();
        byte itemid = 0;
        byte skilllv = 0;
        long skillValue = 0;
        byte[] itemids = new byte[skillCount];
        byte[] skilllvs = new byte[skillCount];
        long[] skillvalues = new long[skillCount];
        for (int i = 0; i < skillCount; i++)
        {
            itemid = bsr.ReadByte();
            skilllv = bsr.ReadByte();
            skillValue = bsr.ReadLong();
            itemids[i] = itemid;
            skilllvs[i] = skilllv;
            skillvalues[i] = skillValue;
        }
        // InitSkill runs before the manager receives the parsed arrays together with the remaining
        // time and fever update time.
        MiniGameData.InitSkill();
        MiniGameSkillManager.Instance.InitSkills(itemids, skilllvs, skillvalues, remainTime, feverlastupdatetime);
        // The tutorial step read earlier is applied only after the skills are set up.
        GameRunTimeEnv.tutorialStep = (TutorialStep)tutorialStep;
        bsr.Dispose();



        NetWaitingUI.Instance.EndWait(true,null);
    }



    //自动计时保存游戏记录
    public static void UploadHighScoreHandler(byte[] vt)
    {
            ByteStreamReader bsr = new ByteStreamReader(vt);
            byte state = bsr.ReadByte();
            bsr.Dispose();
            // State 1 means success; the raw state byte is handed to the waiting UI as its
            // payload.
            NetWaitingUI.Instance.EndWait(state == 1,state);
            Debug.Log("Upload High Score "+(state==1));
    }

    //修改角色名回调
    public static void ChangeNameHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        Debug.Log("Change name state =" + state);
        bsr.Dispose();
        NetWaitingUI.Instance.EndWait(state == 1, state);
    }


    //拜访好友房间
    public static void GotoFriendHouseHandler(byte[] vt)
    {
        // Payload: a relation byte, player fields, then a short item count with each item's ID,
        // count and skill list.
        ByteStreamReader bsr = new ByteStreamReader(vt);
        bool isfriend;
        PlayerGameData data = new  PlayerGameData();
        // A first byte of 0 marks the room owner as a friend; SetRoomInfoNow receives the inverse.
        isfriend = bsr.ReadByte() == 0;
        data.id = bsr.ReadInt();
        data.name = bsr.ReadUTF8WithLength();
        data.money = bsr.ReadInt();
        data.points = bsr.ReadInt();
        data.fever = bsr.ReadInt();
        // isMine is true when the room's ID equals the logged-in UID.
        data.isMine = (NetThread.Instance.UID == data.id);
        short countOfItem =bsr.ReadShort();
        data.itemsState = new SAItem[countOfItem];
        for (int itemCount = 0; itemCount < countOfItem; itemCount++)
        {
            data.itemsState[itemCount].id =  bsr.ReadInt();
            data.itemsState[itemCount].num = bsr.ReadShort();
            // Skill values here are doubles, unlike the long values in LoginHandler's skill
            // records.
            short skillnum = bsr.ReadShort();
            data.itemsState[itemCount].skillId = new int[skillnum];
            data.itemsState[itemCount].skilllv = new byte[skillnum];
            data.itemsState[itemCount].skillValue = new double[skillnum];
            for (int skillCount = 0; skillCount < skillnum; skillCount++)
            {
                data.itemsState[itemCount].skillId[skillCount] = bsr.ReadInt();
                data.itemsState[itemCount].skilllv[skillCount] = bsr.ReadByte();
                data.itemsState[itemCount].skillValue[skillCount] = bsr.ReadDouble();
            }
            data.itemsState[itemCount].isNew = false;
            // Every item sent for the room is marked existing and not new.
            data.itemsState[itemCount].exist = true;
        }
        
        bsr.Dispose();
        DataManager.Instance.SetRoomInfoNow(data,!isfriend);
        NetWaitingUI.Instance.EndWait(true,null);
    }

    //进入玩家房间清理自己的房间前获取的回调
    public static void GetFriendLitterNumListener(int code,byte[] vt)
    {
        // The listener receives every message code and ignores all but GetFriendLitterNum_CO.
        if (code != (int)ISubSocialMessage.GetFriendLitterNum_CO)
        {
            return;
        }
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte num = bsr.ReadByte();
        bsr.Dispose();
        Debug.Log("Friend's litter : " + num);
        // The litter count is a single byte, so the clean-up setup gets a value from 0 to 255.
        UpdateCleanRoomItem.InitCleanItem(num);
    }

    //拜访好友清理回调
    public static void CleanFriendHouseHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        int fValue = bsr.ReadInt();
        byte type = bsr.ReadByte();
        int value = 0;
        // The prize value is on the wire only when the prize type is above 0; type 0 leaves the
        // value at 0.
        if (type > 0)
        {
            value = bsr.ReadInt();
        }
        bsr.Dispose();

        // The friend value fValue is only logged; the waiting UI gets a Prize holding the type and
        // value.
        CleanRoomLitter.Prize tmpPrize = new CleanRoomLitter.Prize();
        tmpPrize.type = type;
        tmpPrize.num = value;
       
        Debug.Log("Clean Room Prize : FriendValue=" + fValue + " PrizeType=" + type + " PrizeValue=" + value);
        //目前只能清理一个好友的房间 不区分ID
       
        NetWaitingUI.Instance.EndWait(true, tmpPrize);
    }

    /// <summary>
    /// Reads and drops the state byte without ending any wait.
    /// </summary>
    public static void ExitFriendHouseHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        //不等待回调
    }
    //登陆奖励



    public static void GetLoginPrize(byte[] vt)
    {
        // Same pattern: the state is read and ignored, and no EndWait is called.
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        //不参与等待

    }


    //重起游戏标志
    public static void RestartGameListener(int code, byte[] vt)
    {
        // Ignores every code except RestartGame_CO.
        if (code != (int)ISubSocialMessage.RestartGame_CO)
        {
            return;
        }
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte restartType = bsr.ReadByte();
        string value = string.Empty;
        // Only UpdatePrograme carries a text value.
        if (restartType == (byte)ReStartGameType.UpdatePrograme)
        {
            value = bsr.ReadUTF8WithLength();
        }
        bsr.Dispose();
        Debug.Log("RestartGame Code = " + restartType);
        // For restart types other than UpdatePrograme the value passed is the empty string.
        ReStartGameUI.SetReStartGameUI(restartType, value);
    }

    //游戏更新
    public static void GetResVersionHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        int version = bsr.ReadInt();
        bsr.Dispose();
        // The resource version is kept on NetThread before the update step is started.
        NetThread.Instance.ResVersion = version;
        Debug.Log("GetResVersion Code = " + version);
        // None is passed to the restart screen before the resource update step starts.
        ReStartGameUI.SetReStartGameUI((byte)ReStartGameType.None, string.Empty);
        UpdateResourceManager.SetUpdateStep(UpdateProgressDefine.UpdateProgressMessage_PROGRESS_UPDATING);
        
    }
    //教程
    public static void UploadTutorialHandler(byte[] vt)
    {
        // The state byte is read and discarded; nothing is updated.
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
    }


    //获取玩家金币
    public static void GetPlayerMoneyHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        int money = bsr.ReadInt();
        bsr.Dispose();
        // Read-modify-write: only money changes, and the other stored fields are written back as
        // they were read.
        PlayerGameData data = DataManager.Instance.GetMyGameData();
        data.money = money;
        DataManager.Instance.SetMyGameData(data);
    }
}
