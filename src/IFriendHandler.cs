/*
 * Parses friend-related server replies and pushes their data into DataManager, UI flags and the
 * waiting dialog. Request replies (add, verify, find, remove) read a result byte and call EndWait,
 * but the success code differs: 0 for add, verify and remove, 1 for find. The two listeners
 * receive every message code, return early unless it is theirs, then rebuild a DataManager list
 * from a short count of records and raise flags read by UpdateFriendScrollList and the layer
 * button.
 */
using UnityEngine;
using System;
using UNetPkg;

public class IFriendHandler
{
    public static void AddFriendHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte result = bsr.ReadByte();
        // Codes 0 to 7 are only logged; a code outside the switch is not logged but still reaches
        // EndWait.
        switch (result)
        {
            //成功
            case 0:
                Debug.Log("AddFriend success.");
                break;
            // friend exist,
            case 1:
                Debug.Log("AddFriend fail : friend exist.");
                break;
            //wait friend accept,
            case 2:
                Debug.Log("AddFriend fail : wait friend accept");
                break;
            //can't find player,
            case 3:
                Debug.Log("AddFriend fail : can't find player.");
                break;
            // server error，（数据库错误）
            case 4:
                Debug.Log("AddFriend fail : server error.");
                break;
            // can't add self（不能添加自己）
            case 5:
                Debug.Log("AddFriend fail : can't add self");
                break;
            // other list max（对方列表已满）
            case 6:
                Debug.Log("AddFriend fail : other list max");
                break;
            // my list max（自己列表已满）
            case 7:
                Debug.Log("AddFriend fail : my list max");
                break;

        }
        // Only code 0 counts as success, and the raw code becomes the payload.
        NetWaitingUI.Instance.EndWait(result == 0, result);
        bsr.Dispose();
    }


    public static void VerifyFriendHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte result = bsr.ReadByte();
        // Codes 0 to 2 are only logged; any other code still reaches EndWait as a failure.
        switch (result)
        {
            //成功
            case 0:
                Debug.Log("VerifyFriend success.");
                break;
            // my list max（自己列表已满）
            case 1:
                Debug.Log("VerifyFriend fail : my list max");
                break;
            // other list max（对方列表已满）
            case 2:
                Debug.Log("VerifyFriend fail : other list max");
                break;

        }
        bsr.Dispose();
        NetWaitingUI.Instance.EndWait(result == 0, result);
    }



    public static void FindFriendHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte result = bsr.ReadByte();
        // Here 1 means found; the player fields are read only in that case, so nothing more is
        // read on failure.
        if (result == 1)
        {
            Debug.Log("FindFriend success.");
            PlayerGameData tmpData = new PlayerGameData();
            tmpData.isMine = false;
            tmpData.id = bsr.ReadInt();
            tmpData.name = bsr.ReadUTF8WithLength();
            tmpData.points = bsr.ReadInt();
            tmpData.maxGameScore = bsr.ReadInt();
            tmpData.fever = bsr.ReadInt();
            tmpData.money = bsr.ReadInt();
            // LastLoginDate is stored as milliseconds from GameDefine.DT_1970.
            tmpData.LastLoginDate = GameDefine.DT_1970.AddMilliseconds(bsr.ReadLong());
            bool isfriend = bsr.ReadBool();
            Debug.Log("name=" + tmpData.name + " id=" + tmpData.id + " point=" + tmpData.points + " score=" + tmpData.maxGameScore + " fever=" + tmpData.fever + " LastLogine=" + tmpData.LastLoginDate.ToShortDateString() + " " + tmpData.LastLoginDate.ToShortTimeString() + " isFriend="+isfriend);
            // The detail panel receives !isfriend as its third argument.
            FriendSearchDetail.SetDisplay(true, tmpData, !isfriend);
        }
        else
        {
            Debug.Log("FindFriend fail.");
        }
        
        NetWaitingUI.Instance.EndWait(result == 1, result);
        bsr.Dispose();
    }


    ///回调回调 验证申请 的验证申请列表
    public static void VerifyFriendListListener(int code, byte[] vt)
    {
        if (code != (int)ISocialMessage.VerifyFriendList_CO)
        {
            return;
        }
        DataManager dm = DataManager.Instance;
        // The list is cleared first so it holds only the records of this push.
        dm.ClearVerifyFriendList();
        ByteStreamReader bsr = new ByteStreamReader(vt);
        short friendCount = bsr.ReadShort();
        for (int i = 0; i < friendCount; i++)
        {
            // Each record has the same layout as a FindFriend result up to LastLoginDate, without
            // the isfriend byte.
            PlayerGameData tmpData = new PlayerGameData();
            tmpData.isMine = false;
            tmpData.id = bsr.ReadInt();
            tmpData.name = bsr.ReadUTF8WithLength();
            tmpData.points = bsr.ReadInt();
            tmpData.maxGameScore = bsr.ReadInt();
            tmpData.fever = bsr.ReadInt();
            tmpData.money = bsr.ReadInt();
            tmpData.LastLoginDate = GameDefine.DT_1970.AddMilliseconds(bsr.ReadLong());
            //隐藏数据 不读取
            tmpData.LoginCount = 0;
            tmpData.LoginPrizeIndex = 0;
            tmpData.itemsState = null;
            dm.Add2VerifyFriendList(tmpData);
            Debug.Log(tmpData.ToString());
        }
        bsr.Dispose();
        //设置layer按钮感叹号
        if (friendCount > 0)
        {
            // This listener only sets the flag, so an empty list leaves its previous value.
            GameRunTimeEnv.Instance.FriendHasApplication = true;
        }

        // Refresh slot 2 is set even when no records arrived.
        UpdateFriendScrollList.Refresh[2] = true;

    }



    //删除好友回调
    public static void RemoveFriendHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        Debug.Log("Remove Friend ="+ (state == 0));
        // Removal uses 0 as success and passes no payload.
        NetWaitingUI.Instance.EndWait(state == 0, null);
    }

    //进入界面时如果有消息回调
    public static void FriendsInfoListener(int code, byte[] vt)
    {
        if (code != (int)ISocialMessage.FriendsInfo_CO)
        {
            return;
        }
        //清除消息记录
        DataManager.Instance.ClearFriendMessageList();
        // The message list was cleared just above, so it reflects only this push.
        ByteStreamReader bsr = new ByteStreamReader(vt);
        short messageCount = bsr.ReadShort();
        for (int i = 0; i < messageCount; i++)
        {
            FriendMessage tmpMessage = new FriendMessage();
            // Message IDs are the record's position in this push, not a server ID.
            tmpMessage.id = i;
            tmpMessage.userid = bsr.ReadInt();
            tmpMessage.name = bsr.ReadUTF8WithLength();
            //读取消息
            string tmpText = string.Empty;
            MessageType messageType = (MessageType)bsr.ReadByte();
            // Each type carries its own extra fields and the timestamp is read right after them,
            // so these reads must match the server layout for each type.
            switch (messageType)
            {
                //获得稀有物品
                case MessageType.GivenItem:
                    // The item name comes from the local item table and is localised through
                    // ExternalTextManager.
                    int itemID = bsr.ReadInt();
                    SItem itemData = DataManager.Instance.GetItemData(itemID);
                    tmpText = " 获得稀有物品:" + ExternalTextManager.Instance.EGetStringByStr((int)StaticDataType.ITEM, itemData.name);
                    break;
                //玩小游戏打分超过自己
                case MessageType.ApassHisGameRank :
                    byte point = bsr.ReadByte();
                    // Points 1 and 3 select the score text, 2 and 4 the fever text; any other
                    // value leaves the text empty.
                    switch (point)
                    {
                        case 1:
                        case 3:
                            tmpText = " 小游戏得分取得高分{0},超过了我";
                            break;
                        case 2:
                        case 4:
                            tmpText = " Fever取得新高{0},超过了我";
                            break;
                    }
                    int oldpoint = bsr.ReadInt();
                    // The new score is read only to keep the stream aligned; the text shows the
                    // old one, so point 2 with oldpoint 500 gives " Fever取得新高500,超过了我".
                    int newpoint = bsr.ReadInt();
                    tmpText = string.Format(tmpText, oldpoint);
                    break;
                //打扫了我的房间
                case  MessageType.ClinanedHisRoom:
                    tmpText = " 拜访了我家,并打扫了房间";
                    break;
                //添加 好友成功
                case MessageType.AddFriendSucess:
                    // The friend ID is read to advance the stream; only the name is shown.
                    int friendId = bsr.ReadInt();
                    string fName= bsr.ReadUTF8WithLength();
                    tmpText = " 与 "+ fName +" 成为好友.";
                    break;

            }
            long time = bsr.ReadLong();
            tmpMessage.time = GameDefine.DT_1970.AddMilliseconds(time);
            // The final text is the sender name, "在", the short date, a newline, then the type
            // text.
            tmpMessage.text = tmpMessage.name + "在" + tmpMessage.time.ToShortDateString() + "\n" + tmpText;
            DataManager.Instance.Add2FriendMessageList(tmpMessage);
            // Refresh slot 3 is set once per message, inside the loop.
            UpdateFriendScrollList.Refresh[3] = true;
        }
        //设Layer按钮的感叹号
        if (messageCount > 0)
        {
            // As with applications, an empty push leaves the flag unchanged.
            GameRunTimeEnv.Instance.FriendHasMessage = true;
        }
        bsr.Dispose();
    }

   

}
