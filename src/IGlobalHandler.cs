/*
 * Handles global server replies: the settings flags, the pass-code and gift-code checks, and the
 * periodic server time that drives the client's timers.
 */
using UnityEngine;
using UNetPkg;
using System;
public class IGlobalHandler
{

    public static void GetServerGlobalSettingHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        // Two booleans in order: whether a pass code is needed, then whether gift codes exist.
        DataManager.NeedPassCode = bsr.ReadBool();
        DataManager.HasGiftCode = bsr.ReadBool();
        bsr.Dispose();
        NetWaitingUI.Instance.EndWait(true,null);
    }

    public static void VerifyPassCodeHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        // For both code checks 0 is success and the raw state is the payload.
        NetWaitingUI.Instance.EndWait(state == 0,state);
    }

    public static void VerifyGiftCodeHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        NetWaitingUI.Instance.EndWait(state == 0, state);
    }

    public static void GetServerTime(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        long serverMillis = bsr.ReadLong();
        bsr.Dispose();
        DateTime serverTime = GameDefine.DT_1970.AddMilliseconds(serverMillis);
        // Elapsed time is measured from GameRunTimeEnv.LastServerTimeOnlyForPause; for example,
        // 10:00:00 to 10:00:30 advances each timer below by 30 seconds.
        TimeSpan ts = serverTime.Subtract(GameRunTimeEnv.LastServerTimeOnlyForPause);
        //小游戏技能计时器
        if(MiniGameSkillManager.Instance!=null)
        MiniGameSkillManager.Instance.Update(ts.TotalSeconds);
        //房间打猪计时器
        UpdateCleanRoomItem.UpdateMyRoomLitter(ts.TotalSeconds);
        // The message list countdown is reduced by the same elapsed seconds.
        GameRunTimeEnv.RefreshMessageListTime -= (float)ts.TotalSeconds;
        UpdateFriendScrollList.UpdateRefreshListTime((float)ts.TotalSeconds);
        // Refreshes the local-to-server offset the same way LoginHandler first sets it.
        DataManager.ServerTime =  serverTime.Subtract(DateTime.Now);
    }

}
