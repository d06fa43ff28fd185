// Stand-in for the engine's native UnitySendMessage, as the offer-wall stand-in (lib__Internal.so, built from
// stubs/OfferWall/offerwall.c) calls it. This class is the host's: the Player and the tests call Register()
// once; the game's code never calls it. A message is delivered like Unity does:
// GameObject.Find(objectName).SendMessage(methodName, message), on the calling (main) thread.
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public static class UnitySendMessageBridge
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void SendMessageFunc([MarshalAs(UnmanagedType.LPUTF8Str)] string objectName,
        [MarshalAs(UnmanagedType.LPUTF8Str)] string methodName, [MarshalAs(UnmanagedType.LPUTF8Str)] string message);

    [DllImport("__Internal")]
    private static extern void _registerUnitySendMessage(SendMessageFunc callback);

    // Kept here so the delegate lives as long as the native side holds its pointer.
    private static SendMessageFunc mCallback = Deliver;

    public static void Register()
    {
        _registerUnitySendMessage(mCallback);
    }

    private static void Deliver(string objectName, string methodName, string message)
    {
        // Nothing may unwind into the native caller: a failure is logged, as Unity does.
        try
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null)
            {
                Debug.LogError("UnitySendMessage: no object named " + objectName);
                return;
            }
            go.SendMessage(methodName, message);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}
