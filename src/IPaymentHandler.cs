/*
 * Handles payment order replies. RequestPaymentOrderIDHandler stores the new order ID in a shared
 * static field, starts the DKSDKManager purchase on Android for the product in IPayment.productID,
 * ends the wait and reports the charge request to TalkingDataManager. VerifyPaymentOrderIDHandler,
 * on Android, passes the verification result to the SDK, ends the wait and closes the purchase
 * through PurchaseManager. Product IDs map to BuyItem indexes: DecidePayment 0, ConsumablePayment
 * 1, SubscribePayment 2, and SubscribePayment2 to SubscribePayment7 indexes 3 to 8.
 */
using UnityEngine;
using UNetPkg;

public class IPaymentHandler  {
    /// <summary>
    /// Holds the order ID from the most recent request reply; it is 0 until one arrives.
    /// </summary>
    public static int orderID = 0;

    public static void RequestPaymentOrderIDHandler(byte[] vt)
    {
        Debug.Log("-----------------RequestPaymentOrderIDHandler-----------------");
        ByteStreamReader bsr = new ByteStreamReader(vt);
        orderID = bsr.ReadInt();
        Debug.Log("-----------------RequestPaymentOrderIDHandler : orderID = " + orderID);
        bsr.Dispose();
        // Stays empty off Android, so the analytics call then gets an empty channel.
        string ratio = string.Empty;
        if(Application.platform == RuntimePlatform.Android) {
            ratio = TalkingDataManager.CHANNEL_BAIDU_DUOKU;
            // Only SubscribePayment2 to SubscribePayment7 start an SDK purchase here;
            // DecidePayment, ConsumablePayment and SubscribePayment skip this step.
            if(IPayment.productID == (int)(ProductID.SubscribePayment2)) {
                // Product IDs map to BuyItem tables from index 3 up.
                DKSDKManager.Instance.buyProduct(BuyItem.ItemPrize[3], BuyItem.ItemRatio[3], BuyItem.ItemName[3], orderID.ToString(), BuyItem.ItemDesc[3]);
            }
            else if(IPayment.productID == (int)(ProductID.SubscribePayment3)) {
                // For example, SubscribePayment3 uses index 4 for price, ratio, name and
                // description, with the order ID passed as text.
                DKSDKManager.Instance.buyProduct(BuyItem.ItemPrize[4], BuyItem.ItemRatio[4], BuyItem.ItemName[4], orderID.ToString(), BuyItem.ItemDesc[4]);
            }
            else if(IPayment.productID == (int)(ProductID.SubscribePayment4)) {
                DKSDKManager.Instance.buyProduct(BuyItem.ItemPrize[5], BuyItem.ItemRatio[5], BuyItem.ItemName[5], orderID.ToString(), BuyItem.ItemDesc[5]);
            }
            else if(IPayment.productID == (int)(ProductID.SubscribePayment5)) {
                DKSDKManager.Instance.buyProduct(BuyItem.ItemPrize[6], BuyItem.ItemRatio[6], BuyItem.ItemName[6], orderID.ToString(), BuyItem.ItemDesc[6]);
            }
            else if(IPayment.productID == (int)(ProductID.SubscribePayment6)) {
                DKSDKManager.Instance.buyProduct(BuyItem.ItemPrize[7], BuyItem.ItemRatio[7], BuyItem.ItemName[7], orderID.ToString(), BuyItem.ItemDesc[7]);
            }
            else if(IPayment.productID == (int)(ProductID.SubscribePayment7)) {
                DKSDKManager.Instance.buyProduct(BuyItem.ItemPrize[8], BuyItem.ItemRatio[8], BuyItem.ItemName[8], orderID.ToString(), BuyItem.ItemDesc[8]);
            }
        }
        // The wait ends with success whatever the product or platform.
        NetWaitingUI.Instance.EndWait(true, null);
        // The charge report uses the same index mapping, currency "CNY" and a count of 1; a
        // product ID outside the mapping is not reported.
        if (IPayment.productID == (int)(ProductID.DecidePayment)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[0], (double)BuyItem.ItemPrize[0],"CNY",1,ratio);
        }
        else if (IPayment.productID == (int)(ProductID.ConsumablePayment)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[1], (double)BuyItem.ItemPrize[1],"CNY",1, ratio);
        }
        else if (IPayment.productID == (int)(ProductID.SubscribePayment)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[2], (double)BuyItem.ItemPrize[2],"CNY",1, ratio);
        }
        else if (IPayment.productID == (int)(ProductID.SubscribePayment2)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[3], (double)BuyItem.ItemPrize[3],"CNY",1, ratio);
        }
        else if (IPayment.productID == (int)(ProductID.SubscribePayment3)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[4], (double)BuyItem.ItemPrize[4],"CNY",1, ratio);
        }
        else if (IPayment.productID == (int)(ProductID.SubscribePayment4)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[5], (double)BuyItem.ItemPrize[5], "CNY", 1, ratio);
        }
        else if (IPayment.productID == (int)(ProductID.SubscribePayment5)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[6], (double)BuyItem.ItemPrize[6], "CNY", 1, ratio);
        }
        else if (IPayment.productID == (int)(ProductID.SubscribePayment6)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[7], (double)BuyItem.ItemPrize[7], "CNY", 1, ratio);
        }
        else if (IPayment.productID == (int)(ProductID.SubscribePayment7)) {
            TalkingDataManager.OnChargeRequest(orderID.ToString(), BuyItem.ItemName[8], (double)BuyItem.ItemPrize[8], "CNY", 1, ratio);
        }
    }

    public static void VerifyPaymentOrderIDHandler(byte[] vt)
    {
        Debug.Log("-----------------Result VerifyPaymentOrderIDHandler-----------------");
        ByteStreamReader bsr = new ByteStreamReader(vt);
        // The result byte is the only field in this reply.
        byte result = bsr.ReadByte();
        Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&VerifyPaymentOrderIDHandler : result = " + result);
        bsr.Dispose();
        if(Application.platform == RuntimePlatform.Android) {
            // On Android the SDK receives the stored PurchaseManager.verifyOrderInfo together with
            // the result.
            DKSDKManager.Instance.sendVerifyOrderResult(PurchaseManager.verifyOrderInfo, result);
            // Success means the result equals ResultStat.Success; the raw result is the payload
            // and is also passed to EndIAP.
            NetWaitingUI.Instance.EndWait(result == (int)(ResultStat.Success), result);
            PurchaseManager.Instance.EndIAP(result);
        }
    }
}
