using UnityEngine;
using UNetPkg;
using LitJson;

/// <summary>
/// The real-money purchase: the server makes an order, the platform SDK takes the payment, the
/// server verifies it, and the outcome goes to the buyer's callback.
/// </summary>
public class PurchaseManager
{
    private static PurchaseManager mInstance = new PurchaseManager();

    public static PurchaseManager Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// The SDK's answer for the order being verified; the SDK gets it back with the server's result.
    /// </summary>
    public static string verifyOrderInfo = string.Empty;

    private NetWaitingUI.NetWaitingResultDelegate mResultCallBack;

    /// <summary>
    /// A real-money shop row's id is its ProductID.
    /// </summary>
    public void StartIAP(int shopItemId, NetWaitingUI.NetWaitingResultDelegate resultcb)
    {
        mResultCallBack = resultcb;
        IPayment.setPaymentInfo(GameDefine.CHANNEL_ID, shopItemId);
        NetWaitingUI.Instance.StartWait(IPayment.SendRequestPaymentOrderID, IPayment.RequestPaymentOrderIDResult);
    }

    /// <summary>
    /// The SDK's payment answer: a paid order goes to the server for verifying, anything else ends
    /// the purchase unpaid.
    /// </summary>
    public void VerifyPaymentOrderID(string json)
    {
        JsonData data = JsonMapper.ToObject(json);
        if ((int)data[DKSDKManager.FUNCTION_STATE_CODE] != DKSDKManager.PAYMENT_STATE_SUCCESS)
        {
            Debug.Log("PurchaseManager : payment not made " + json);
            EndIAP((byte)ResultStat.Error);
            return;
        }
        verifyOrderInfo = json;
        IPayment.setReceiptData(int.Parse((string)data[DKSDKManager.ORDER_ID]), (string)data[DKSDKManager.RECEIPT]);
        NetWaitingUI.Instance.StartWait(IPayment.SendVerifyPaymentOrderID, IPayment.VerifyPaymentOrderIDResult);
    }

    public void EndIAP(byte result)
    {
        NetWaitingUI.NetWaitingResultDelegate cb = mResultCallBack;
        mResultCallBack = null;
        if (cb != null)
        {
            cb(result == (byte)ResultStat.Success, result);
        }
    }
}
