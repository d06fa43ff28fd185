using UnityEngine;

/// <summary>
/// 当需求可获得一张奖券时，点击奖券按钮，会显示一个感叹号催促玩家赶快去玩奖券抽奖游戏
/// </summary>
public class DisplayLotteryExclamation : MonoBehaviour {
	//感叹号所在的GO
	private GameObject mExclamation;
	// Use this for initialization
	void Start () {
		if ( mExclamation == null )
		{
			// The mark must be the first child of this object.
			mExclamation = transform.GetChild (0).gameObject;
		}
	}//Start
	
	// Update is called once per frame
	void Update () {
		//判断显示
		PlayerGameData data = DataManager.Instance.GetMyGameData();
		// The 50 money and 200 points thresholds are the same ones DisplayRoomExclamation uses;
		// change both together.
		if ( data.money >= 50 || data.points >= 200 )
		{
			mExclamation.SetActive ( true );
		}
		else
		{
			mExclamation.SetActive ( false );
		}
	}//Update
}//class end
