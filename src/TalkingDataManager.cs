/*
 * Wraps TalkingData game analytics calls in static methods, so game code reports accounts,
 * payments, items, missions and events from one place. Init must come first; it hands the app and
 * channel ids to TalkingDataGA.OnStart. SetAccount or setDefaultAccount fills the static account,
 * which OnUpdateLevel later changes. The static orderId links the two steps of a payment:
 * OnChargeRequest stores it and OnChargeSuccess reports that same id.
 */
using UnityEngine;

using System.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// Every member is static, and none of the MonoBehaviour callbacks are used.
/// </summary>
public class TalkingDataManager:MonoBehaviour {
    public static readonly string CHANNEL_APPSTORE = "AppStore";
    public static readonly string CHANNEL_BAIDU_DUOKU = "百度多酷";
    public static readonly string TALKINGDATA_APP_ID_IOS = "YOUR_TALKINGDATA_APP_ID_IOS";
    public static readonly string TALKINGDATA_APP_ID_BAIDU_DUOKU = "YOUR_TALKINGDATA_APP_ID_BAIDU_DUOKU";
    
    public static readonly  int DEFAULT_LEVEL = 1;
    public static readonly string DEFAULT_SERVER = string.Empty;

    public static string appId;
    public static string channelId;
    public static string orderId;

    public static TDGAAccount account;

    public static void Init(string _appID, string _channelId){
        appId = _appID;
        channelId = _channelId;
        TalkingDataGA.OnStart(appId,channelId);
        Debug.Log("TalkingDataManager Init!");
    }

    public static void SetAccount(string _account,AccountType _accountType, int _level, string _server){
        account = TDGAAccount.SetAccount(_account);
        account.SetLevel(_level);
        account.SetAccountType(_accountType);
        account.SetGameServer(_server);
    }
    
    /// <summary>
    /// Registers the device id as an ANONYMOUS account at DEFAULT_LEVEL on DEFAULT_SERVER.
    /// </summary>
    public static void setDefaultAccount(){
        account = TDGAAccount.SetAccount(GetDeviceId());
        account.SetLevel(DEFAULT_LEVEL);
        account.SetAccountType(AccountType.ANONYMOUS);
        account.SetGameServer(DEFAULT_SERVER);
    }

    public static string GetDeviceId() {
        return TalkingDataGA.GetDeviceId();
    }

    /// <summary>
    /// Returns 0, the value of AccountType.ANONYMOUS, as a plain int.
    /// </summary>
    public static int getDefaultAccountType(){
        return 0;
    }

    /// <summary>
    /// Works on the stored account, so SetAccount or setDefaultAccount must run first.
    /// </summary>
    public static void OnUpdateLevel(int _level) {
        account.SetLevel(_level);
    }

    public static void OnChargeRequest(string _orderId,string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType){
        TalkingDataManager.orderId = _orderId;
        // An empty id is replaced by a generated one, which is both stored and sent.
        if (_orderId.Equals(string.Empty)) {
            orderId = generateRandomOrderId();
        }
        Debug.Log("OnChargeRequest::orderID:" + _orderId + ",iapID:" + iapId + ",currentType:" + currencyType + ",payment:" + paymentType);
        TDGAVirtualCurrency.OnChargeRequest(orderId,iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public static void OnChargeRequest(string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) {
        TalkingDataManager.orderId = generateRandomOrderId();
        TDGAVirtualCurrency.OnChargeRequest(orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }
    /// <summary>
    /// Reports the orderId stored by the latest OnChargeRequest, so each success must follow its
    /// own request.
    /// </summary>
    public static void OnChargeSuccess(){
        Debug.Log("OnChargeSuccess:orderId:"+orderId);
        TDGAVirtualCurrency.OnChargeSuccess(orderId);
    }

    public static void OnReward(double virtualCurrencyAmount, string reason){
        TDGAVirtualCurrency.OnReward(virtualCurrencyAmount,reason);
    }

    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency){
        TDGAItem.OnPurchase(item,itemNumber,priceInVirtualCurrency);
        
    }
    public static void OnUse(string item, int itemNumber) {
        TDGAItem.OnUse(item, itemNumber);
    }

    public static void OnMissionBegan(string missionId){
        TDGAMission.OnBegin(missionId);
    }

    public static void OnMissionCompleted(string missionId){
        TDGAMission.OnCompleted(missionId);
    }

    public static void OnMissionFailed(string missionId, string cause){
        TDGAMission.OnFailed(missionId,cause);
    }

    public static void OnEvent(string actionId, System.Collections.Generic.Dictionary<string, object> dic){
        TalkingDataGA.OnEvent(actionId,dic);
    }
    /// <summary>
    /// Sends one parameter, the current local time from getSystemTime.
    /// </summary>
    public static void OnEvent(string actionId) {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("触发时间", getSystemTime());
        TalkingDataGA.OnEvent(actionId, dic);
    }
    /// <summary>
    /// Base64 of the timestamp: 23 characters at one byte each give 23 bytes, or 32 Base64
    /// characters. Ids made in the same millisecond are equal.
    /// </summary>
    private static string generateRandomOrderId()
    {
        byte[] inArray = Encoding.Default.GetBytes(getSystemTime());
        return Convert.ToBase64String(inArray);
    }

    /// <summary>
    /// Local time to milliseconds, hyphen-joined, 23 characters long.
    /// </summary>
    private static string getSystemTime() {
        return DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-fff");
    }
    
}
