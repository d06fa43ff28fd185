/*
 * Reads one-byte status replies to buff requests: upgrade replies end the network wait with state
 * 1 as success, while add-time replies are read and dropped.
 */
using UnityEngine;
using UNetPkg;

public class IBuffHandler
{
    //Buff 升级回调
    public static void BuffUpgradeHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        NetWaitingUI.Instance.EndWait(state == 1,state);
    }


    //添加Fever时间
    public static void AddBuffTimeHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        //数值要通过享受回调和服务期同步不处理
    }
}
