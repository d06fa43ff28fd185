/*
 * Detail panel for a player who sent a friend request, offering to visit their house, accept or
 * reject. SetDisplay(true) reads the player from
 * SocialInviteFriendButtonEvent.ApplicationPlayerDetail into mData, which every button handler
 * later uses for its request. Requests run through NetWaitingUI with a send and a result function.
 * A successful accept or reject destroys the list entry in SocialInviteFriendButtonEvent.ShowGONow
 * and drops the player from DataManager's verify-friend list; reject also closes the panel.
 */
using UnityEngine;

public class FriendApplicationDetail : MonoBehaviour {
	//自身指针
	private static FriendApplicationDetail mInstance;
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
	//同意按钮
	public GameObject AgreeBtn;
	//拒绝按钮
	public GameObject RejectBtn;

	//Awake
	void Awake () {
		// The first child is the panel that SetDisplay toggles. This object stays active, so the
		// static calls still reach it while the panel is hidden.
		mGO = transform.GetChild(0).gameObject;
		mInstance = this;
	}//Awake


	// ------------------------------------
	// Desc:   静态函数，显示玩家详细信息
	// ------------------------------------
	public static void SetDisplay( bool b )
	{
		mInstance.mGO.SetActive ( b );
		if ( b )
		{
			// The data comes from a shared static field, so it must be set before SetDisplay(true)
			// is called.
			mInstance.InitDetail ( SocialInviteFriendButtonEvent.ApplicationPlayerDetail ); 
		}
	}//SetDisplay

	// ------------------------------------
	// Desc:   玩家详细信息
	// ------------------------------------
	protected void InitDetail( PlayerGameData data )
	{
		mData = data;
		NameLable.text = data.name;
		// The "N0" format adds group separators and no decimals, e.g. 1234567 becomes "1,234,567"
		// in a culture that uses commas.
		FeverLabel.text = data.fever.ToString( "N0" );
		PointLabel.text = data.points.ToString( "N0" );
		MoneyLabel.text = data.money.ToString( "N0" );
		StateLabel.text = string.Empty;
		// Unassigned buttons are skipped. Assigned ones are shown again because an earlier accept
		// may have hidden them.
		if ( AgreeBtn )
		{
			AgreeBtn.SetActive ( true );
		}
		
		if ( RejectBtn )
		{
			RejectBtn.SetActive ( true ); 
		}
	}//InitDetail

	// ------------------------------------
	// Desc:   前往好友家按钮函数
	// ------------------------------------
	public void GotoHouse()
	{
		// Visiting your own house skips the network and goes straight to the result path with
		// success.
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
	// Desc:   同意好友请求
	// ------------------------------------
	public void AgreeFriend()
	{
		NetWaitingUI.Instance.StartWait ( SendAgreeInvite , AgreeInviteResult );
	}//AgreeFriend

	// ------------------------------------
	// Desc:   拒绝好友请求
	// ------------------------------------
	public void RejectFriend()
	{
		NetWaitingUI.Instance.StartWait ( SendRejectInvite , RejectInviteResult );
	}//RejectFriend

	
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
				// When no request was made because the id is the player's own, the current room is
				// set here from the player's own data.
				DataManager.Instance.SetRoomInfoNow ( DataManager.Instance.GetMyGameData() , false );
			}
			SetDisplay ( false );
			// The panel is hidden before the game switches to the ROOM state.
			GameRunTimeEnv.Instance.SetGameState ( GAME_STATE.ROOM ); 
		}
	}//FriendItemListResult
	
	
	public void SendAgreeInvite()
	{
		UNetPkg.IFriend.VerifyFriend ( mData.id , true , IFriendHandler.VerifyFriendHandler );
	}//SendAgreeInvite
	
	public void AgreeInviteResult( bool b , object param )
	{
		if ( b )
		{
			//成为好友了
			SocialInviteFriendButtonEvent.ShowGONow.SetActive ( false );
			// The parent grid is told to reposition so the remaining entries close the gap. The
			// entry is then destroyed and the shared reference cleared.
			SocialInviteFriendButtonEvent.ShowGONow.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			Destroy ( SocialInviteFriendButtonEvent.ShowGONow );
			SocialInviteFriendButtonEvent.ShowGONow = null;
			DataManager.Instance.RemoveFromVerifyFriendList ( mData );
			UpdateFriendScrollList.Refresh[1] = true;
		}
		Debug.Log ( "Agree invite " + b );
		
		// Code 0 also hides both buttons. Codes 1 and 2 leave the buttons as they were, and any
		// other code changes nothing.
		if ( param != null && StateLabel != null )
		{
			byte failReason = (byte)param;
			//0 = success; 1 - my max number; 2 - his max number
			switch ( failReason )
			{
			case 0:
				StateLabel.color = Color.green;
				StateLabel.text = "添加成功！";
				if ( AgreeBtn )
				{
					AgreeBtn.SetActive( false );
				}
				if ( RejectBtn )
				{
					RejectBtn.SetActive( false );
				}
				break;
			case 1:
				StateLabel.color = Color.red;
				StateLabel.text = "您的好友数量已经达到上限！";
				break;
			case 2:
				StateLabel.color = Color.red;
				StateLabel.text = "对方的好友数量已经达到上限！";
				break;
			}
		}
	}//AgreeInviteResult
	
	public void SendRejectInvite()
	{
		UNetPkg.IFriend.VerifyFriend ( mData.id , false , IFriendHandler.VerifyFriendHandler );
	}//SendRejectInvite
	
	public void RejectInviteResult( bool b , object param )
	{
		if ( b )
		{
			//已拒绝好友请求
			SocialInviteFriendButtonEvent.ShowGONow.SetActive ( false );
			SocialInviteFriendButtonEvent.ShowGONow.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			Destroy ( SocialInviteFriendButtonEvent.ShowGONow );
			SocialInviteFriendButtonEvent.ShowGONow = null;
			DataManager.Instance.RemoveFromVerifyFriendList ( mData );
			// Unlike accepting, rejecting also hides the panel.
			SetDisplay ( false );
		}
		Debug.Log ( "Reject invite " + b );
	}//RejectInviteResult
}//class end
