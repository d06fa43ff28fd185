/*
 * Shows one message's text in a detail panel and handles reading it and claiming its prize over
 * the network. The static Init routes to the instance saved in Awake, which records the message
 * id. ReadMessage and GetPrize later use that id, handing NetWaitingUI a send function and a
 * result function. When a prize claim succeeds, GetPrizeResult adds each prize to the player's
 * data, stores it back through DataManager, and removes the message's prize from
 * UpdateMessageList.
 */
using UnityEngine;

public class DisplayMessageDetail : MonoBehaviour {
	//详细内容GO
	public GameObject DetailGO;
	//详细内容显示
	public UILabel DetailText;
	public GameObject OKButton;
	public GameObject QuitButton;
	
	//自身指针
	private static DisplayMessageDetail mInstance;
	//该消息的ID，在点击查看时获取
	private int mID; 
	
	void Awake()
	{
		// Each Awake overwrites the static reference, so Init calls reach the instance that awoke
		// last.
		mInstance = this;
		mID = 0;
	}//Awake
	
	// ------------------------------------
	// Desc:   初始化
	// ------------------------------------
	void init( MessageData data )
	{
		// Exactly one of the two buttons is shown: OK when the message carries a prize, Quit
		// otherwise.
		if ( data.hasPrize )
		{
			OKButton.SetActive( true );
			QuitButton.SetActive( false );
		}
		else
		{
			OKButton.SetActive( false );
			QuitButton.SetActive( true );
		}
		DetailText.text = data.text;
		// The id is kept so that the button handlers, which run later, act on this message.
		mID = data.id;
		//将详细内容GO设为激活
		DetailGO.SetActive ( true );
	}//init
	
	// ------------------------------------
	// Desc:   阅读消息
	//         按钮函数
	// ------------------------------------
	public void ReadMessage()
	{
		// Only a new message causes a network request. An already-read one goes straight to the
		// result handler with success.
		if ( UpdateMessageList.GetMessageData ( mID ).isNew )
		{
			NetWaitingUI.Instance.StartWait ( SendReadMessage , ReadMessageResult );
		}
		else
		{
			ReadMessageResult( true , null );
		}
	}//ReadMessage
	
	public void SendReadMessage()
	{
		UNetPkg.IMessageCenter.ReadMessage ( mID , IMessageCenterHandler.ReadMessageHandler );
	}//SendReadMessage
	
	public void ReadMessageResult( bool b , object param )
	{
		// The message is marked read in the list whatever b reports.
		UpdateMessageList.ReadMessage ( mID );
	}//ReadMessageResult
	
	// ------------------------------------
	// Desc:   领取礼物
	//         按钮函数
	// ------------------------------------
	public void GetPrize()
	{
		NetWaitingUI.Instance.StartWait ( SendGetPrize , GetPrizeResult );
	}//GetPrize
	
	public void SendGetPrize()
	{
		UNetPkg.IMessageCenter.GetMessagePrize ( mID , IMessageCenterHandler.GetMessagePrizeHandler );
	}//SendGetPrize
	
	public void GetPrizeResult( bool b , object param )
	{
		if ( b )
		{
			MessageData data = UpdateMessageList.GetMessageData ( mID );
			PlayerGameData playerData = DataManager.Instance.GetMyGameData();
			// prizeID and prizeNum are parallel arrays, both indexed by i.
			for ( int i = 0 ; i < data.prizeID.Length ; i++ )
			{
				switch ( data.prizeID[i] )
				{
				case 10001: //_FEVER
					playerData.fever += data.prizeNum[i];
					playerData.feverRemain += data.prizeNum[i];
					break;
				case 10004: //_PROTECTION
					MiniGameSkillManager.Instance.AddProtectTime ( 0 , data.prizeNum[i] );
					break;
				case 10006: //_DOUBLE_SCORE
					MiniGameSkillManager.Instance.AddScoreBuffTime( 0 , data.prizeNum[i] );
					break;
				case 10003: //_LIFE
					MiniGameSkillManager.Instance.AddLife( data.prizeNum[i] );
					break;
				case 10005: //_MONEY
					playerData.money += data.prizeNum[i];
					break;
				case 10002: //_POINTS
					playerData.points += data.prizeNum[i];
					break;
				default :
					//检查列表，是否将该玩家的奖品和其放入 _ITEM_STOCK列表中
					for ( int j = 0 ; j < playerData.itemsState.Length ; j++ )
					{
						// Any id not listed above is looked up in itemsState. A match gains the
						// count, and if it is the first time the player has it, it is flagged new
						// and RoomHasNewItem is set.
						if ( data.prizeID[i] == playerData.itemsState[j].id )
						{
							playerData.itemsState[j].num += data.prizeNum[i];
							if ( playerData.itemsState[j].exist == false )
							{
								playerData.itemsState[j].exist = true;
								playerData.itemsState[j].isNew = true;
								GameRunTimeEnv.Instance.RoomHasNewItem = true;
							}
							// For item prizes, param is cast to SAItem, so the result handler must
							// be given an SAItem in that case.
							SAItem itemData = (SAItem)param;
							playerData.itemsState[j].skillId = itemData.skillId;
							playerData.itemsState[j].skilllv = itemData.skilllv;
							playerData.itemsState[j].skillValue = itemData.skillValue;
							
							float prizeFever = 0f;
							for ( int k = 0 ; k < itemData.skillId.Length ; k++ )
							{
								// Skill ids are treated as 1-based, since the factor table is read
								// at id - 1. For example, one skill with factor 0.5 at level 3
								// gives (0.5*10 + 3) * 20 = 160 fever.
								prizeFever += GameDefine.ITEM_FEVER_LV_FACTOR[itemData.skillId[k] - 1] * 10;
								prizeFever += itemData.skilllv[k];
							}
							prizeFever *= 20;
							// The cast to int drops any fraction, so 160.9 adds 160.
							playerData.fever += (int)(prizeFever);
							playerData.feverRemain += (int)prizeFever;
							// This break leaves the search after the first matching itemsState
							// entry.
							break;
						}
					}
					break;
				}
				
				
			}
			//领取完礼物，刷新玩家数据
			DataManager.Instance.SetMyGameData( playerData );
			//领取完礼物后，从列表中将该消息移除
			UpdateMessageList.RemoveMessagePrize ( mID );
		}
		else
		{
			//领取礼物失败，则从列表中将该消息移除
			UpdateMessageList.RemoveMessagePrize ( mID );
		}
	}//GetPrizeResult
	
	// ------------------------------------
	// Desc:   静态函数，提供初始化接口
	// ------------------------------------
	public static void Init( MessageData data )
	{
		// If no instance has awoken yet, the call only logs and the panel is not shown.
		if ( mInstance != null )
		{
			mInstance.init( data );
		}
		else
		{
			Debug.Log ( "DisplayMessageDetail Error : mInstance = null.");
		}
	}//Init
}//class
