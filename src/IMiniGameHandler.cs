/*
 * Ends the network wait on a mini-game start reply, with state 1 as success.
 */
using UnityEngine;
using UNetPkg;

public class IMiniGameHandler
{
    public static void StartMiniGameHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        NetWaitingUI.Instance.EndWait(state == 1,state);
    }
}
