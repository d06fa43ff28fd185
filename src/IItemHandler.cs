using UnityEngine;
using UNetPkg;

public class IItemHandler  {

    public static void GetItemListListener(int code,byte[] vt)
    {
        if (code != (int)IItemMessage.GetItemList_CO)
        {
            return;
        }
        ByteStreamReader sbr = new ByteStreamReader(vt);
            //货物是否未最新
            byte restate = sbr.ReadByte();
            // Success means the server list differs from the local one; Error means the two are
            // the same and nothing changes.
            if (restate == (byte)(ResultStat.Success))
            {
            //清除金币或小游戏 掉下来的货物
            PlayerGameData state = DataManager.Instance.GetMyGameData();
            short itemCount = sbr.ReadShort();
            SAItem[] secItem = new SAItem[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
               
                secItem[i].id = sbr.ReadInt();
                secItem[i].num = sbr.ReadShort();
                short skillNum = sbr.ReadShort();
                secItem[i].skillId = new int[skillNum];
                secItem[i].skilllv = new byte[skillNum];
                secItem[i].skillValue = new double[skillNum];
                for (int skillCount = 0; skillCount < skillNum; skillCount++)
                {
                    secItem[i].skillId[skillCount] = sbr.ReadInt();
                    secItem[i].skilllv[skillCount] = sbr.ReadByte();
                    secItem[i].skillValue[skillCount] = sbr.ReadDouble();
                }
                secItem[i].isNew = false;
                secItem[i].exist = true;
            }
            // Only items already in the local list are updated; each one's exist flag is set from
            // whether the server list holds it, and server IDs unknown locally are dropped.
            for (int st = 0; st < state.itemsState.Length; st++)
            {
                state.itemsState[st].exist = false;
                for (int sec = 0; sec < itemCount; sec++)
                {
                    if (secItem[sec].id == state.itemsState[st].id)
                    {
                        state.itemsState[st].exist = true;
                        state.itemsState[st].num = secItem[sec].num;
                        state.itemsState[st].skillId = secItem[sec].skillId;
                        state.itemsState[st].skilllv = secItem[sec].skilllv;
                        state.itemsState[st].skillValue = secItem[sec].skillValue;
                    }
                }
            }
           
                DataManager.Instance.SetMyGameData(state);
        GameRunTimeEnv.Instance.RoomHasNewItem = false;
        }
        else if (restate == (byte)(ResultStat.Error))
        {
            Debug.Log("Item List is same with server.");
        }
        
    }

}
