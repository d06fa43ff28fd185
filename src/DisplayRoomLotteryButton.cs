/*
 * Shows the lottery button only when the room being viewed belongs to the local player, by
 * comparing the two ids from DataManager. Other code triggers this through the static
 * UpdateLotteryButton.
 */
using UnityEngine;

public class DisplayRoomLotteryButton : MonoBehaviour {
	//自身指针
	private static DisplayRoomLotteryButton mInstance;
	//奖券按钮
	public GameObject LotteryButton;
	
	void Awake()
	{
		mInstance = this;
	}//Awake
	
	// ------------------------------------
	// Desc:   判断该按钮是否要显示
	// ------------------------------------
	private void SetupLotteryButton()
	{
		PlayerGameData playerData = DataManager.Instance.GetMyGameData();
		PlayerGameData roomData = DataManager.Instance.GetRoomInfoNow();
		if ( playerData.id == roomData.id )
		{
			LotteryButton.SetActive ( true );
		}
		else
		{
			LotteryButton.SetActive ( false );
		}
	}//SetupLotteryButton
	
	
	public static void UpdateLotteryButton()
	{
		// This requires an instance to have run Awake; the call goes to the one that awoke last.
		mInstance.SetupLotteryButton();
	}//UpdateLotteryButton
	
	
}//class end
