using UnityEngine;
using UNetPkg;

public class ILotteryHandler  {

    /// <summary>
    /// Item and skill data follow only when state is 1.
    /// </summary>
    public static void LotteryHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        
        if (state == 1)
        {
            SAItem sectestitem=new SAItem();
            sectestitem.id = bsr.ReadInt();
            int n_sn = bsr.ReadShort();
            sectestitem.skillId = new int[n_sn];
            sectestitem.skilllv = new byte[n_sn]; ;
            sectestitem.skillValue = new double[n_sn];
            string msg = string.Empty;
            for (int i = 0; i < n_sn; i++)
            {
                sectestitem.skillId[i] = bsr.ReadInt();
                sectestitem.skilllv[i] = bsr.ReadByte();
                sectestitem.skillValue[i] = bsr.ReadDouble();
                msg += "ID" + i + "=" + sectestitem.skillId[i] + " lv=" + sectestitem.skilllv[i] + " value=" + sectestitem.skillValue[i];
            }
            Debug.Log("LotteryHandler : ItemID = " + sectestitem.id + " " + msg);
            bsr.Dispose();
            // The drawn item goes to the lottery screen before the draw is logged to TalkingData.
            LotteryFunc.SetLotteryItem(sectestitem);
            TalkingDataManager.OnEvent("抽到物品" + sectestitem.id);
        }
        NetWaitingUI.Instance.EndWait(state == 1,state);
    }
}
