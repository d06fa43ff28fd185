using UnityEngine;

/// <summary>
/// 当需求可获得最新的三张奖券，或者获得新道具时
/// 显示一个感叹号催促玩家赶快去玩奖券抽奖游戏和换新的道具
/// </summary>
public class DisplayRoomExclamation : MonoBehaviour {
	//感叹号所在的GO
	private GameObject mExclamation;
	// Use this for initialization
	void Start () {
		if ( mExclamation == null )
		{
			mExclamation = transform.GetChild (0).gameObject;
		}
	}//Start
	
	// Update is called once per frame
	void Update () {
		PlayerGameData playerData = DataManager.Instance.GetMyGameData();
		// Uses the same thresholds as DisplayLotteryExclamation: 200 points or 50 money.
		bool bLottery = playerData.points >=  200 || playerData.money >= 50 ;
		// The mark stays on while either a new item or enough lottery resources remain, and goes
		// off only when both are gone.
		if ( mExclamation.activeSelf == false )
		{
			if ( GameRunTimeEnv.Instance.RoomHasNewItem ||
			     bLottery )
			{
				mExclamation.SetActive ( true );
			}
		}
		else
		{
			if ( !GameRunTimeEnv.Instance.RoomHasNewItem &&
			     !bLottery )
			{
				mExclamation.SetActive ( false );
			}
		}
	}//Update
}//class end
