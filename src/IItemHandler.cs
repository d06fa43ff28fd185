/*
 * Merges the server's item list into the player's local items when the server reports a change. On
 * Success the reply lists items with counts and skills; each local item is then marked existing
 * only if an item with the same ID is in that list, taking its count and skill arrays. On Error
 * only a log line is written.
 */
using UnityEngine;
using UNetPkg;

public class IItemHandler  {

    public static void GetItemListListener(int code,byte[] vt)
    {
        // Returns unless the code is GetItemList_CO.
        if (code != (int)IItemMessage.GetItemList_CO)
        {
            return;
        }
        ByteStreamReader sbr = new ByteStreamReader(vt);
            //货物是否未最新
            byte restate = sbr.ReadByte();
            if (restate == (byte)(ResultStat.Success))
            {
            //清除金币或小游戏 掉下来的货物
            PlayerGameData data = DataManager.Instance.GetMyGameData();
            short itemCount = sbr.ReadShort();
            SAItem[] serverItems = new SAItem[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
               
                // Each item is an int ID, a short count and a short skill count, then, per skill,
                // an int ID, a byte level and a double value.
                serverItems[i].id = sbr.ReadInt();
                serverItems[i].num = sbr.ReadShort();
                short skillNum = sbr.ReadShort();
                serverItems[i].skillId = new int[skillNum];
                serverItems[i].skilllv = new byte[skillNum];
                serverItems[i].skillValue = new double[skillNum];
                for (int skillCount = 0; skillCount < skillNum; skillCount++)
                {
                    serverItems[i].skillId[skillCount] = sbr.ReadInt();
                    serverItems[i].skilllv[skillCount] = sbr.ReadByte();
                    serverItems[i].skillValue[skillCount] = sbr.ReadDouble();
                }
                serverItems[i].isNew = false;
                serverItems[i].exist = true;
            }
            // Local items missing from the server list end with exist false, and server IDs absent
            // locally are ignored; local IDs 1, 2, 3 with server IDs 2, 5 leave only item 2
            // existing.
            for (int i = 0; i < data.itemsState.Length; i++)
            {
                data.itemsState[i].exist = false;
                for (int j = 0; j < itemCount; j++)
                {
                    if (serverItems[j].id == data.itemsState[i].id)
                    {
                        data.itemsState[i].exist = true;
                        data.itemsState[i].num = serverItems[j].num;
                        // The skill arrays are assigned by reference from the parsed server items.
                        data.itemsState[i].skillId = serverItems[j].skillId;
                        data.itemsState[i].skilllv = serverItems[j].skilllv;
                        data.itemsState[i].skillValue = serverItems[j].skillValue;
                    }
                }
            }
           
                DataManager.Instance.SetMyGameData(data);
        // Clears the new-item flag after the merge.
        GameRunTimeEnv.Instance.RoomHasNewItem = false;
        }
        else if (restate == (byte)(ResultStat.Error))
        {
            Debug.Log("Item List is same with server.");
        }
        
    }

}
