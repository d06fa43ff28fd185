using UnityEngine;
using System.Runtime.InteropServices;

public class OfferWallManager : MonoBehaviour
{	
	// 积分广告墙类型： 
	// TYPE_WAPS = 0 //万普
	// TYPE_MOBISAGE 1 //木蚁
	public const int OFFER_WALL_TYPE_WAPS = 0;
	public const int OFFER_WALL_TYPE_MOBISAGE = 1;
	

	public const int RESULT_SUCCESS = 1;   // 1，表示成功
	public const int RESULT_FAILED = 0;   // 0，表示失败
	public const int RESULT_NETWORK_ERROR = -1; // -1，网络错误
	
	// 积分回调
	public delegate void SpendPointsResultDelegate(int _type, int _result);
	
	private mobiSageSDK mobiSage = null;
	private WapsUnitySDK waps = null;
	
	static OfferWallManager _Instance = null;
	
	// iOS function save gameobject name
	[DllImport("__Internal")]
	private static extern void _setGameObjectName(string _gameObjectName);
    	
	public OfferWallManager()
	{
		
	}
	
	public static SpendPointsResultDelegate spendPointsDelegate = null;
	
	// Set CallBack
	public void setCallBackSpendPointsResult(SpendPointsResultDelegate _result)
	{
		spendPointsDelegate = _result; 
	}

	public static OfferWallManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new OfferWallManager();
			}
			
			return _Instance;
		}
	}
	
	void Awake()
    {
		_Instance = this;
	}
	
	// Use this for initialization
	void Start()
	{
        mobiSage = new mobiSageSDK();
        waps = new WapsUnitySDK();
        waps.init("YOUR_WAPS_APP_ID","appstore");
		mobiSage.init("YOUR_MOBISAGE_PUBLISHER_ID","com.example.app");
		string objectName = gameObject.name;
		Debug.Log("objectName::::" + objectName);
		
		Debug.Log("---------------OfferWallManager Start-------------");
		// The native side keeps this name to address its callbacks, so renaming the object stops
		// them.
		_setGameObjectName(objectName);	
    }
	
    // 显示积分广告墙
    public void showOfferWall(int _type)
    {
        // Other values do nothing.
        switch(_type)
        {
        	case OFFER_WALL_TYPE_WAPS:
        		WapsUnitySDK.offerShowAction();
        	break;
        	case OFFER_WALL_TYPE_MOBISAGE:
        		mobiSageSDK.offerShowAction();
        	break;
        }
    }
    
    // 显示弹出广告
    public void showOfferAD(int _type)
    {
		WapsUnitySDK.popShowAction();
    }
	
	
	
	// 消耗积分	
	public void spendPoints(int _type, int _points)
	{
		switch(_type)
		{
        	case OFFER_WALL_TYPE_WAPS:
				WapsUnitySDK.spendPointsAction(_points);
			break;
			case OFFER_WALL_TYPE_MOBISAGE:
				mobiSageSDK.spendPointsAction(_points);
			break;
		}
	}
	
	// 获取积分墙开关，有积分墙返回true, 否则返回false
	public bool getOfferWallSwitch(int _type)
	{
		switch(_type)
		{
        	case OFFER_WALL_TYPE_WAPS:
				return WapsUnitySDK.getOfferWallSwitch();
			
			// MobiSage always reports no wall.
			case OFFER_WALL_TYPE_MOBISAGE:
				return  false;
				
			default:
				return false;
		}
	}
	
	/// <summary>
	/// This uses the waps and mobiSage objects created in Start, so it must not arrive before Start
	/// has run.
	/// </summary>
	public void callBackGetPoints(string result)
	{
		Debug.Log("callBackGetPoints::::" + result);
		
		// Expects "Type#score", e.g. "Waps#120" gives type "Waps" and score "120". A string
		// without '#' throws on strs[1].
		string[] strs = result.Split('#');
		string type = strs[0];
		string score = strs[1];
		
		Debug.Log("type:" + type + ",score:" + score);
		if(type.CompareTo("Waps") == 0)
		{
			Debug.Log("______________WPAS");
			waps.callBackGetPointsWaps(score);
			return;
		}
		// Names compare case-sensitively, and any other type is logged and then dropped.
		if(type.CompareTo("MobiSage") == 0)
		{
			Debug.Log("______________MobiSage");
			mobiSage.callBackGetPointsMobiSage(score);
			return;
		}
	}
	
	public void showAlertMessage(string message)
	{
		mobiSageSDK.showAlertMessageMobiSage(message);
	}
}
