/*
 * Spawns litter from the "ClearItem" prefab at random local positions within half the BoxCollider
 * size on each side. It also tracks a litter count for the player's own room. Awake stores the
 * instance so the static methods can reach it; InitCleanItem and ClearRoom use it without a null
 * check. UpdateMyRoomLitter turns elapsed time into litter up to a cap of five. CleanMyRoom and
 * RevertMyRoomLitter move the count down and back up.
 */
using UnityEngine;
using System;

public class UpdateCleanRoomItem : MonoBehaviour
{
    private GameObject CleanItemModule;
    float width;
    float height;

    private static UpdateCleanRoomItem mInstance;
    Transform mTrans;

	private static int sMyRoomLitter = 0;
	private static int sMyRoomLitterMax = 5;
	private static DateTime myRoomCreateLitterTime = GameDefine.DT_ZERO;
	private static DateTime myRoomCreateLitterTimeMax = DateTime.MinValue.AddMinutes(1);
	private static TimeSpan myRoomCreateLitterTimeIntv = new TimeSpan(0, 1, 0); 

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        if (CleanItemModule == null)
        {
            CleanItemModule = ScenePrefabList.Instance.GetSceneGOPrefab("ClearItem");
        }
        mTrans = transform;

        BoxCollider bc = mTrans.GetComponent<BoxCollider>();
        width = bc.size.x / 2;
        height = bc.size.y / 2;
    }

    public static void InitCleanItem(int num)
    {
        mInstance.InitItem(num);
    }

    void InitItem(int num)
    {
        PlayerGameData roomInfo = DataManager.Instance.GetRoomInfoNow();
        //清理上一次
        for (int i = 0; i < mTrans.childCount; ++i)
        {
            Destroy(mTrans.GetChild(i).gameObject);
        }

        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(CleanItemModule) as GameObject;
            go.transform.parent = mTrans;

            Vector3 localPos = Vector3.zero;
            localPos.x = UnityEngine.Random.Range(-width, width);
            localPos.y = UnityEngine.Random.Range(-height, height);
            go.transform.localPosition = localPos;

            CleanRoomLitter crl = go.GetComponent<CleanRoomLitter>();
            crl.Init(roomInfo.id);
        }
    }

    void AddItem()
    {
		PlayerGameData roomInfo = DataManager.Instance.GetRoomInfoNow();

		// Only the player's own room receives new litter objects, though the count still rises
		// elsewhere.
		if(roomInfo.id != UNetPkg.NetThread.Instance.UID)
			return;

        GameObject go = Instantiate(CleanItemModule) as GameObject;
        go.transform.parent = mTrans;

        Vector3 localPos = Vector3.zero;
        localPos.x = UnityEngine.Random.Range(-width, width);
        localPos.y = UnityEngine.Random.Range(-height, height);
        go.transform.localPosition = localPos;

        CleanRoomLitter crl = go.GetComponent<CleanRoomLitter>();
        crl.Init(UNetPkg.NetThread.Instance.UID);
    }

    public static void ClearRoom()
    {

        for (int i = 0; i < mInstance.mTrans.childCount; ++i)
        {
            Destroy(mInstance.mTrans.GetChild(i).gameObject);
        }
    }

	public static int MyRoomLitter
	{
		get {return sMyRoomLitter;}
	}

	public static void UpdateMyRoomLitter(double elapsetime)
	{
		if (sMyRoomLitter >= sMyRoomLitterMax)
		{
			return;
		}

		// Elapsed seconds build up in a DateTime that acts as a timer. Each loop pass adds one
		// litter and takes one minute off. If the timer ends 2.5 minutes past the max, three are
		// added before it drops below the max. Any time left over is discarded by the reset. A
		// litter object spawns only after the Journal tutorial step and in the ROOM state.
		myRoomCreateLitterTime = myRoomCreateLitterTime.AddSeconds(elapsetime);
		if (myRoomCreateLitterTime >= myRoomCreateLitterTimeMax)
		{
			while (true)
			{
				if (myRoomCreateLitterTime.Subtract(myRoomCreateLitterTimeMax).TotalMilliseconds >= 0.0)
				{
					sMyRoomLitter ++;
					if (GameRunTimeEnv.tutorialStep >= TutorialStep.Journal && mInstance != null 
						&& GameRunTimeEnv.Instance.GameStateNow == GAME_STATE.ROOM)
					{
						mInstance.AddItem();
					}
					myRoomCreateLitterTime = myRoomCreateLitterTime.Subtract(myRoomCreateLitterTimeIntv);
					if (myRoomCreateLitterTime < myRoomCreateLitterTimeMax || sMyRoomLitter >= sMyRoomLitterMax)
					{
						break;
					}
				}
				else
				{
					break;
				}	
			}
			myRoomCreateLitterTime = GameDefine.DT_ZERO;
		}
	}

	public static bool CleanMyRoom()
	{
		// With a count of 0, this returns false and leaves the count at 0.
		sMyRoomLitter --;
		if (sMyRoomLitter < 0)
		{
			sMyRoomLitter = 0;
			return false;
		}
		return true;
	}

	public static void RevertMyRoomLitter()
	{
		sMyRoomLitter ++;
	}
}
