/*
 * Detail panel for a player found by search, offering to visit their house or send a friend
 * request. SetDisplay toggles the first child and, when showing, fills the labels from the given
 * data and stores it in mData for later handlers. Requests run through NetWaitingUI with a send
 * and a result function. AddFriendResult turns the returned byte code into a colored status
 * message and button states.
 */
using UnityEngine;

public class FriendSearchDetail : MonoBehaviour {
	//自身指针
	private static FriendSearchDetail mInstance;
	//对应的GameObject
	protected GameObject mGO;
	//玩家数据
	protected PlayerGameData mData;
	
	//显示username Label
	public UILabel NameLable;
	//显示fever Label
	public UILabel FeverLabel;
	//显示point Label
	public UILabel PointLabel;
	//显示money Label
	public UILabel MoneyLabel;
	//状态的Label
	public UILabel StateLabel;
	//第一次邀请好友的按钮
	public GameObject InviteButton;
	//重复邀请好友的按钮
	public GameObject InviteAgainButton;

	//Awake
	void Awake () {
		mGO = transform.GetChild(0).gameObject;
		mInstance = this;
	}//Awake


	//------------------------------------
	// Desc:   静态函数，显示玩家详细信息
	// ------------------------------------
	public static void SetDisplay( bool b , PlayerGameData data , bool isFriend )
	{
		mInstance.mGO.SetActive ( b );
		if ( b )
		{
			mInstance.InitDetail ( data , isFriend );
		}
	}//SetDisplay

	// ------------------------------------
	// Desc:   玩家详细信息
	// ------------------------------------
	protected void InitDetail( PlayerGameData data , bool isFriend )
	{
		Debug.Log ( "-------InitDetail-------" );
		mData = data;
		NameLable.text = data.name;
		FeverLabel.text = data.fever.ToString( "N0" );
		PointLabel.text = data.points.ToString( "N0" );
		MoneyLabel.text = data.money.ToString( "N0" );
		StateLabel.text = string.Empty;
		// The invite button's visibility follows isFriend as passed. It is hidden again below if
		// the data is the local player.
		InviteButton.SetActive( isFriend );
		InviteAgainButton.SetActive ( false );
		
		//如果自己搜寻自己呢？
		if ( data.id == UNetPkg.NetThread.Instance.UID )
		{
			// Searching for yourself shows this notice and hides both invite buttons.
			StateLabel.text = "这是你自己哟，亲!";
			StateLabel.color = Color.red;
			InviteButton.SetActive ( false );
			InviteAgainButton.SetActive ( false );
		}
	}//InitDetail

	// ------------------------------------
	// Desc:   前往好友家按钮函数
	// ------------------------------------
	public void GotoHouse()
	{
		if ( mData.id == UNetPkg.NetThread.Instance.UID )
		{
			FriendItemListResult( true , null );
		}
		else
		{
			NetWaitingUI.Instance.StartWait ( SendFriendItemList , FriendItemListResult );
		}
	}//GotoHouse

	// ------------------------------------
	// Desc:   添加好友
	// ------------------------------------
	public void AddFriend()
	{
		if ( mData.id == UNetPkg.NetThread.Instance.UID )
		{
			// For your own id, no request is sent and AddFriendResult is called directly with a
			// null param.
			AddFriendResult ( false , null );
		}
		else
		{
			NetWaitingUI.Instance.StartWait ( SendAddFriend , AddFriendResult );
		}
	}//AddFriend


	// ========以下网络函数========
	public void SendFriendItemList()
	{
		UNetPkg.IAccount.GotoFriendHouse ( mData.id , IAccountHandler.GotoFriendHouseHandler );
	}//SendFriendItemList

	public void FriendItemListResult( bool b , object param )
	{
		if ( b )
		{
			if ( mData.id == UNetPkg.NetThread.Instance.UID )
			{
				DataManager.Instance.SetRoomInfoNow ( DataManager.Instance.GetMyGameData() , false );
			}
			// With b false, InitDetail is not reached, so the default data passed here is never
			// read.
			SetDisplay ( false, default(PlayerGameData), false );
			GameRunTimeEnv.Instance.SetGameState ( GAME_STATE.ROOM ); 
		}
	}//FriendItemListResult
	
	public void SendAddFriend()
	{
		UNetPkg.IFriend.AddFriend ( mData.id , IFriendHandler.AddFriendHandler );
	}//SendAddFriend
	
	
	public void AddFriendResult( bool b , object param )
	{
		//param分别为0 ==> 成功 ； 1 ==》已经是好友 ； 2 ==》已经申请中 ； 3 ==》没有这个ID
		
		byte failReason = (byte)param;
		// The label's scale is restored to one before the new message is shown.
		StateLabel.transform.localScale = Vector3.one;
		
		// Only code 4 shows the invite-again button. Code 1 leaves the invite button as it was,
		// and codes above 7 leave the label unchanged.
		switch ( failReason )
		{
		case 0:
			StateLabel.text = "发送好友申请成功!";
			StateLabel.color = Color.green;
			InviteButton.SetActive(false);
			break;
		case 1:
			StateLabel.text = "已经是好友了！";
			StateLabel.color = Color.red;
			break;
		case 2:
			StateLabel.text = "您已经申请加好友了！";
			StateLabel.color = Color.red;
			InviteButton.SetActive(false);
			break;
		case 3:
			StateLabel.text = "找不到玩家！";
			StateLabel.color = Color.red;
			InviteButton.SetActive(false);
			break;
		case 4:
			StateLabel.text = "服务器错误！";
			StateLabel.color = Color.red;
			InviteAgainButton.SetActive(true);
			InviteButton.SetActive(false);
			break;
		case 5:
			StateLabel.text = "不能添加自己为好友！";
			StateLabel.color = Color.red;
			InviteButton.SetActive(false);
			break;
		case 6:
			StateLabel.text = "对方好友数量已经达到上限！";
			StateLabel.color = Color.red;
			InviteButton.SetActive(false);
			break;
		case 7:
			StateLabel.text = "您的好友数量已经达到上限！";
			StateLabel.color = Color.red;
			InviteButton.SetActive(false);
			break;
		}
	}//AddFriendResult
}//class end
