/*
 * Opens an offer wall for the chosen channel and turns wall points into money. ShowFreeOfferWall
 * registers _ChargeCallback as the spend-points result callback. Charge checks the wall is ready,
 * then starts a NetWaitingUI wait. _Charge spends 100 wall points, and _ChargeCallback turns the
 * wall's result into a server Charge request or ends the wait as failed. On success, _ChargeResult
 * adds 10 money locally.
 */
using UnityEngine;
using UNetPkg;

public class OfferWallItem : MonoBehaviour {
    public FreeOfferWallChannel channel;

    public void ShowFreeOfferWall()
    {
        switch (channel)
        {
            case FreeOfferWallChannel.MobiSage:
                // The callback is registered before the wall opens, so a later spend result
                // reaches this component.
                OfferWallManager.Instance.setCallBackSpendPointsResult(_ChargeCallback);
                OfferWallManager.Instance.showOfferWall(OfferWallManager.OFFER_WALL_TYPE_MOBISAGE);
                break;
            case FreeOfferWallChannel.Wanpu:
                OfferWallManager.Instance.setCallBackSpendPointsResult(_ChargeCallback);
                OfferWallManager.Instance.showOfferWall(OfferWallManager.OFFER_WALL_TYPE_WAPS);
                break;
        }
    }

	// Use this for initialization
    void Start()
    {
        Debug.Log("-------OfferWallItem----------");
    }

    public void Charge()
    {

        Debug.Log("--------------------Change----------------");

        // Charge refuses with an alert and starts no wait while the manager's spend delegate is
        // unset, or for the first channel while its SDK has not initialised the wall.
        if (OfferWallManager.spendPointsDelegate == null)
        {

            OfferWallManager.Instance.showAlertMessage("积分墙未完成初始化，请点击获取积分按钮！");
            return;
        }

        if (channel == FreeOfferWallChannel.MobiSage && !mobiSageSDK.isInitOfferWall())
        {
            OfferWallManager.Instance.showAlertMessage("积分墙未完成初始化，请点击获取积分按钮！");
            return;
        }

        // The wait stays open until EndWait is called, either by the failure branches below or by
        // the server charge handler.
        NetWaitingUI.Instance.StartWait(_Charge, _ChargeResult);
    }

    public void _Charge()
    {
        switch (channel)
        {
            case FreeOfferWallChannel.MobiSage:
                OfferWallManager.Instance.spendPoints(OfferWallManager.OFFER_WALL_TYPE_MOBISAGE, 100);
                break;
            case FreeOfferWallChannel.Wanpu:
                OfferWallManager.Instance.spendPoints(OfferWallManager.OFFER_WALL_TYPE_WAPS, 100);
                break;
        }
    }

    public void _ChargeCallback(int _type, int _result)
    {
        Debug.Log("------------_ChargeCallback:type" + _type + ",_result:" + _result);
        // Success sends the matching channel id as a byte to the server. Failure and network error
        // end the wait as failed. Any other result code leaves the wait open.
        switch (_result)
        {
            case OfferWallManager.RESULT_SUCCESS:
                if (_type == OfferWallManager.OFFER_WALL_TYPE_MOBISAGE)
                {
                    IFreeOfferWall.Charge((byte)FreeOfferWallChannel.MobiSage, IFreeOfferWallHandler.ChargeHandler);
                }
                else if (_type == OfferWallManager.OFFER_WALL_TYPE_WAPS)
                {
                    IFreeOfferWall.Charge((byte)FreeOfferWallChannel.Wanpu, IFreeOfferWallHandler.ChargeHandler);
                }
                break;
            case OfferWallManager.RESULT_FAILED:
                NetWaitingUI.Instance.EndWait(false, null);
                break;
            case OfferWallManager.RESULT_NETWORK_ERROR:
                NetWaitingUI.Instance.EndWait(false, null);
                break;
        }
    }

    public void _ChargeResult(bool b, object param)
    {
        if (b)
        {
            // The 10 money is added locally only after the server charge reports success.
            PlayerGameData userdata = DataManager.Instance.GetMyGameData();
            userdata.money += 10;
            DataManager.Instance.SetMyGameData(userdata);
        }
    }
}
