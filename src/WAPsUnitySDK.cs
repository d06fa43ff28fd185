/*
 * Wraps a native offer-wall plugin linked through __Internal imports, and skips each native call
 * when running in the macOS editor. Spending takes two steps: spendPointsAction records the
 * amount, switches to spend mode and asks the plugin. Then callBackGetPointsWaps receives the
 * balance as a string, deducts the amount if the balance covers it and reports the outcome to
 * OfferWallManager.spendPointsDelegate. The mode and amount are static, so a second spend before
 * the reply overwrites the first.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;

public class WapsUnitySDK
{
    private static int WapsPoints;
    private static int spendPointsValue;

    [DllImport("__Internal")]
    private static extern void _connectInitWaps(string appID, string channel);
    [DllImport("__Internal")]
    private static extern void _adShow();
    [DllImport("__Internal")]
    private static extern void _popShow();
    [DllImport("__Internal")]
    private static extern void _offerShow();
    [DllImport("__Internal")]
    private static extern void _getPoints();
    [DllImport("__Internal")]
    private static extern void _awardPoints();
    [DllImport("__Internal")]
    private static extern void _spendPoints(int _pointsValue);
    [DllImport("__Internal")]
    private static extern void _costPoints(int _pointsValue);
    [DllImport("__Internal")]
    private static extern void showAlertMessageWaps(string error);

    /// <summary>
    /// Values for pointsAction; only the success and shortfall branches of the callback return it
    /// to UPDATE.
    /// </summary>
    static int POINTS_ACTION_SPEND = 0;
    static int POINTS_ACTION_UPDATE = 1;
    static int pointsAction = POINTS_ACTION_UPDATE;

    void Awake()
    {

    }

    void Start()
    {
    }

    public void init(string appID, string channel)
    {       
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _connectInitWaps(appID, channel);
        }
    }

    public static void adShowAction()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _adShow();
        }
    }

    public static void popShowAction()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _popShow();
        }
    }

    public static void offerShowAction()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _offerShow();
        }
    }

    public static void getPointsAction()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _getPoints();
        }
    }

    public static void awardPointsAction()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _awardPoints();
        }
    }

    public static void spendPointsAction(int _pointsValue)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            // Mode and amount are stored before the native request so that the balance reply is
            // handled as a spend.
            pointsAction = POINTS_ACTION_SPEND;
            spendPointsValue = _pointsValue;

            _spendPoints(_pointsValue);
        }
    }

    public void callBackGetPointsWaps(string pointsValue)
    {
        Debug.Log("Waps points:" + pointsValue);

        // int.Parse throws a FormatException on text that is not an integer.
        WapsPoints = int.Parse(pointsValue);

        // A reply of -1 reports RESULT_NETWORK_ERROR and returns before the spend check, leaving
        // pointsAction as it was.
        if (WapsPoints == -1)
        {
            Debug.Log("callBackGetPoints:POINTS_SPEND NetWork Error!!!");
            OfferWallManager.spendPointsDelegate(OfferWallManager.OFFER_WALL_TYPE_WAPS, OfferWallManager.RESULT_NETWORK_ERROR);
            showAlertMessageWaps("积分获取失败，请检测网络连接是否正常！");
            return;
        }


        if (pointsAction == POINTS_ACTION_SPEND)
        {
            // Example: a balance of 120 for a request of 100 deducts 100 through _costPoints and
            // reports success; a balance of 80 reports RESULT_FAILED and deducts nothing.
            if (WapsPoints >= spendPointsValue)
            {
                Debug.Log("callBackGetPoints:POINTS_SPEND Success!!!");
                _costPoints(spendPointsValue);
                pointsAction = POINTS_ACTION_UPDATE;

                OfferWallManager.spendPointsDelegate(OfferWallManager.OFFER_WALL_TYPE_WAPS, OfferWallManager.RESULT_SUCCESS);
                showAlertMessageWaps("宝石兑换成功！");
            }
            else
            {
                Debug.Log("callBackGetPoints:POINTS_SPEND Failed!!!");
                showAlertMessageWaps("积分不足，无法兑换！");
                pointsAction = POINTS_ACTION_UPDATE;
                OfferWallManager.spendPointsDelegate(OfferWallManager.OFFER_WALL_TYPE_WAPS, OfferWallManager.RESULT_FAILED);
            }
        }
        else
        {
            // In update mode the balance is only stored in WapsPoints and logged.
            Debug.Log("callBackGetPoints:POINTS_UPDATE");           
        }
    }

    public static bool getOfferWallSwitch()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            // Outside the editor the plugin's answer is returned; in the editor the result is
            // always false.
            return _getOfferWallSwitch();
        }
        return false;
    }
    [DllImport("__Internal")]
    private static extern bool _getOfferWallSwitch();  
}
