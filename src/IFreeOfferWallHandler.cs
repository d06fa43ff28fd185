/*
 * Handles a charge reply by logging its state byte and ending the network wait, with state 1 as
 * success and no payload.
 */
using UnityEngine;
using UNetPkg;
public class IFreeOfferWallHandler
{
    public static void ChargeHandler(byte[] vt)
    {
        ByteStreamReader sbr = new ByteStreamReader(vt);
        byte bstate = sbr.ReadByte();
        sbr.Dispose();
        Debug.Log("#################### ChargeHandler-------------------:state:" + bstate);
        NetWaitingUI.Instance.EndWait(bstate == 1,null);
    }
}
