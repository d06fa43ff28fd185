/*
 * Reads the one-byte purchase result and ends the network wait, treating 1 as success and passing
 * the raw code along.
 */
using System;
using UnityEngine;
using LitJson;
using Ionic.Zlib;

using UNetPkg;
using StateGame;

public class IShopHandler
{
    public static void BuyHandler(Byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        Byte result = bsr.ReadByte();
        bsr.Dispose();

        NetWaitingUI.Instance.EndWait(result == 1, result);
    }
}
