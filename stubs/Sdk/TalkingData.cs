// Stand-in for the TalkingData analytics SDK (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency, TDGAMission,
// TDGAItem), with only the members TalkingDataManager calls: each call is logged with Debug.Log; nothing is
// sent anywhere. The account types are the SDK's enum AccountType, which the game carries in src/AccountType.cs and
// which is compiled here.
using System.Collections.Generic;
using UnityEngine;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingDataGA.OnStart appId=" + appId + " channelId=" + channelId);
    }

    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string s = "TalkingDataGA.OnEvent " + actionId;
        if (parameters != null)
        {
            foreach (KeyValuePair<string, object> p in parameters)
            {
                s += " " + p.Key + "=" + p.Value;
            }
        }
        Debug.Log(s);
    }
}

public class TDGAAccount
{
    private string mAccountId;

    private TDGAAccount(string accountId)
    {
        mAccountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TDGAAccount.SetAccount " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetLevel(int level)
    {
        Debug.Log("TDGAAccount(" + mAccountId + ").SetLevel " + level);
    }

    public void SetAccountType(AccountType type)
    {
        Debug.Log("TDGAAccount(" + mAccountId + ").SetAccountType " + type + " (" + (int)type + ")");
    }

    public void SetGameServer(string server)
    {
        Debug.Log("TDGAAccount(" + mAccountId + ").SetGameServer " + server);
    }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType,
        double virtualCurrencyAmount, string paymentType)
    {
        Debug.Log("TDGAVirtualCurrency.OnChargeRequest order=" + orderId + " iap=" + iapId + " amount=" + currencyAmount
            + " " + currencyType + " virtual=" + virtualCurrencyAmount + " payment=" + paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        Debug.Log("TDGAVirtualCurrency.OnChargeSuccess order=" + orderId);
    }

    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        Debug.Log("TDGAVirtualCurrency.OnReward " + virtualCurrencyAmount + " reason=" + reason);
    }
}

public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        Debug.Log("TDGAMission.OnBegin " + missionId);
    }

    public static void OnCompleted(string missionId)
    {
        Debug.Log("TDGAMission.OnCompleted " + missionId);
    }

    public static void OnFailed(string missionId, string cause)
    {
        Debug.Log("TDGAMission.OnFailed " + missionId + " cause=" + cause);
    }
}

public class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Debug.Log("TDGAItem.OnPurchase " + item + " x" + itemNumber + " price=" + priceInVirtualCurrency);
    }

    public static void OnUse(string item, int itemNumber)
    {
        Debug.Log("TDGAItem.OnUse " + item + " x" + itemNumber);
    }
}
