/*
 * Wraps a second native offer-wall plugin with the same two-step spend as WapsUnitySDK.
 * spendPointsAction stores the amount and enters spend mode, and callBackGetPointsMobiSage
 * compares the reported balance with it, deducts on success and reports to OfferWallManager under
 * OFFER_WALL_TYPE_MOBISAGE. Most native calls are skipped in the macOS editor, but
 * showAlertMessageMobiSage and isInitOfferWall are public imports with no such check.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;

public class mobiSageSDK
{
    private static int mobiSagePoints;
    private static int spendPointsValue;

    [DllImport("__Internal")]
    private static extern void _connectInitMobiSage(string publishID, string URLScheme);

    [DllImport("__Internal")]
    private static extern void _offerShowMObiSage();

    [DllImport("__Internal")]
    private static extern void _getPointsMobiSage();

    [DllImport("__Internal")]
    private static extern void _spendPointsMobiSage(int _pointsValue);

    [DllImport("__Internal")]
    private static extern void _costPointsMobiSage(int _pointsValue);

    [DllImport("__Internal")]
    public static extern void showAlertMessageMobiSage(string error);

    [DllImport("__Internal")]
    public static extern bool isInitOfferWall();

    static int POINTS_ACTION_SPEND = 0;
    static int POINTS_ACTION_UPDATE = 1;
    static int pointsAction = POINTS_ACTION_UPDATE;

    void Awake()
    {
        
    }

    void Start()
    {

    }

    public void init(string publishID,string URLScheme)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _connectInitMobiSage(publishID, URLScheme);
        }
    }

    public static void offerShowAction()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _offerShowMObiSage();
        }
    }

    public static void getPointsAction()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _getPointsMobiSage();
        }
    }

    public static void spendPointsAction(int _pointsValue)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            // Set before the native request so that the balance reply is handled as a spend.
            pointsAction = POINTS_ACTION_SPEND;
            spendPointsValue = _pointsValue;

            _spendPointsMobiSage(_pointsValue);
        }
    }

    public void callBackGetPointsMobiSage(string pointsValue)
    {
        Debug.Log("mobiSage points:" + pointsValue);

        // int.Parse throws on text that is not an integer; the parsed balance stays in
        // mobiSagePoints.
        mobiSagePoints = int.Parse(pointsValue);

        if(pointsAction == POINTS_ACTION_SPEND)
        {
            // The balance check runs first, so -1 and -2 reach their branches only when
            // spendPointsValue is larger; for a request of 50, a reply of -1 reports a network
            // error.
            if(mobiSagePoints >= spendPointsValue)
            {
                Debug.Log("callBackGetPoints:POINTS_GET Success!!!");

                _costPointsMobiSage(spendPointsValue);
                showAlertMessageMobiSage("积分兑换成功！");
                pointsAction = POINTS_ACTION_UPDATE;
                OfferWallManager.spendPointsDelegate(OfferWallManager.OFFER_WALL_TYPE_MOBISAGE, OfferWallManager.RESULT_SUCCESS);
            }
            else if(mobiSagePoints == -1)
            {
                showAlertMessageMobiSage("积分获取失败！请检查网络连接是否正常！");
                pointsAction = POINTS_ACTION_UPDATE;
                OfferWallManager.spendPointsDelegate(OfferWallManager.OFFER_WALL_TYPE_MOBISAGE, OfferWallManager.RESULT_NETWORK_ERROR);
            }
            else if (mobiSagePoints == -2)
            {
                pointsAction = POINTS_ACTION_UPDATE;
                OfferWallManager.spendPointsDelegate(OfferWallManager.OFFER_WALL_TYPE_MOBISAGE, OfferWallManager.RESULT_FAILED);
            }
            else
            {
                // Example: a balance of 30 for a request of 50 ends here with nothing deducted.
                Debug.Log("callBackGetPoints:POINTS_SPEND Failed!!!");
                showAlertMessageMobiSage("积分不足，无法兑换！");
                pointsAction = POINTS_ACTION_UPDATE;
                OfferWallManager.spendPointsDelegate(OfferWallManager.OFFER_WALL_TYPE_MOBISAGE, OfferWallManager.RESULT_FAILED);
            }
        }      
        // Runs after every reply, spend or not, since it sits outside the spend branch; in update
        // mode this log is the only effect besides storing the balance.
        Debug.Log("callBackGetPoints:POINTS_UPDATE");
    }
}
