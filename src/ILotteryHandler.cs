/*
 * Reads a lottery result: on state 1 it decodes the won item with its skills, hands it to
 * LotteryFunc and logs an analytics event, then ends the network wait with the state as payload.
 */
using UnityEngine;
using UNetPkg;

public class ILotteryHandler  {

    public static void LotteryHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        
        if (state == 1)
        {
            SAItem item=new SAItem();
            item.id = bsr.ReadInt();
            // The skill count is a short, followed per skill by an int ID, a byte level and a
            // double value.
            int skillNum = bsr.ReadShort();
            item.skillId = new int[skillNum];
            item.skilllv = new byte[skillNum];
            item.skillValue = new double[skillNum];
            string msg = string.Empty;
            for (int i = 0; i < skillNum; i++)
            {
                item.skillId[i] = bsr.ReadInt();
                item.skilllv[i] = bsr.ReadByte();
                item.skillValue[i] = bsr.ReadDouble();
                msg += "ID" + i + "=" + item.skillId[i] + " lv=" + item.skilllv[i] + " value=" + item.skillValue[i];
            }
            Debug.Log("LotteryHandler : ItemID = " + item.id + " " + msg);
            bsr.Dispose();
            // The item goes to LotteryFunc rather than through EndWait, whose payload stays the
            // state byte.
            LotteryFunc.SetLotteryItem(item);
            TalkingDataManager.OnEvent("抽到物品" + item.id);
        }
        NetWaitingUI.Instance.EndWait(state == 1,state);
    }
}
