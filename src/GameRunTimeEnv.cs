/*
 * Runs the game's top-level state machine as a single persistent Unity object. It starts up
 * networking, then login, then server settings, and moves players between the splash, lobby,
 * minigame and loading scenes. SetGameState is the hub: it tears down the current state, may
 * rewrite the requested target, sets up the new one, and then records it. Scene changes pass
 * through SetNextLevel and LoadLevel, and OnLevelWasLoaded resumes the machine once a scene is
 * ready. SetTutorialStep runs a parallel step machine using the same exit-then-enter pattern, and
 * the Tutorial state in SetGameState relies on it to hold the player on the tutorial's path.
 */
using UnityEngine;
using UNetPkg;
using System;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;

public class GameRunTimeEnv : MonoBehaviour {
	/// <summary>
	/// Set by the first instance to wake. Later copies leave it as it is and remove themselves in
	/// KeepSingleInstanceInScene.
	/// </summary>
	private static GameRunTimeEnv mInstance; 

	/// <summary>
	/// The state to return to when SETTING or IAP closes. Entering either of them stores the state
	/// being left here.
	/// </summary>
	private GAME_STATE gamePrevState;

	private GAME_STATE gameState;
	/// <summary>
	/// The target held across the minigame-to-lobby scene load. OnLevelWasLoaded applies it and
	/// then resets it to NONE.
	/// </summary>
	private GAME_STATE gameNextState;

	/// <summary>
	/// The state the first instance enters in Awake. It can be set in the Inspector.
	/// </summary>
	public GAME_STATE InitState = GAME_STATE.SPLASH;

    public static GameRunTimeEnv Instance
    {
        get
        {
            return mInstance;
        }
    }

    public GAME_STATE GameStateNow 
    { 
        get 
        {
            return gameState; 
        } 
    }

    // Use this for initialization
    void Awake()
    {
        // Init GameEngine
        if (mInstance == null)
        {
			// Only the first instance runs this block, so a duplicate never calls SetGameState.
			mInstance = this;

			// A value of -1 is Unity's SleepTimeout.NeverSleep, so the screen never dims while the
			// game runs.
			Screen.sleepTimeout = -1;

			GameObject go = GameObject.Find("ChangeScene");
			if(go) mChangeUITween = go.GetComponent<PlayChangeSceneTween>();

			SetGameState(InitState);
		}
		// This runs for every instance. A duplicate destroys its own object here, and the survivor
		// is kept alive across scene loads.
		if( KeepSingleInstanceInScene() )
			GameObject.DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// This is the send delegate that the InitNet state hands to NetWaitingUI. It configures the
    /// connection, registers the server-push listeners, and resets the credentials to zero before
    /// any login.
    /// </summary>
    private void InitNet()
    {
        NetThread net = NetThread.Instance;
        net.Init(GameDefine.NET_ADDRESS, true, true, true, false, false, 
			new NET_RETRY_FAIL_CALLBACK(NetWaitingUI.Instance.NetRetryFail));
        
        net.AddMessageListener(new NET_LISTENER_CALL_BACK(
            IAccountHandler.GetFriendLitterNumListener));
        net.AddMessageListener(new NET_LISTENER_CALL_BACK(
                   IAccountHandler.RestartGameListener));
        net.AddMessageListener(new NET_LISTENER_CALL_BACK(
            IFriendHandler.VerifyFriendListListener));
        net.AddMessageListener(new NET_LISTENER_CALL_BACK(
            IFriendHandler.FriendsInfoListener));
        net.AddMessageListener(new NET_LISTENER_CALL_BACK(
            IItemHandler.GetItemListListener));
        net.AddMessageListener(new NET_LISTENER_CALL_BACK(
            IMessageCenterHandler.GetMessageListener));
        net.AddMessageListener(new NET_LISTENER_CALL_BACK(INoticeHandler.GetNoticeListListener));
        net.UID = 0;
        net.Key = 0;
        net.GameVersion = ResDefine.CodeVersion;
        net.ResVersion = ResDefine.ResVersion;
        // A stored resource version overrides the built-in one only when it is positive and
        // different. For example, with a built-in version of 5 and a stored 7, version 7 is sent.
        // If nothing is stored, GetInt returns the built-in value and nothing changes.
        int localVersion = PlayerPrefs.GetInt(LocalRecordDefine.ResVersion, ResDefine.ResVersion);
        if (localVersion > 0 && net.ResVersion != localVersion)
        {
            net.ResVersion = localVersion;
        }
		// On Android, the platform SDK's login, payment and exit results come back through these
		// callbacks. The login callback is what moves the state machine on from InitNet.
		if(Application.platform == RuntimePlatform.Android)
		{
			DKSDKManager.Instance.setCallBackLoginResult(PlatformLoginCallBack);
			DKSDKManager.Instance.setCallBackPaymentResult(PurchaseManager.Instance.VerifyPaymentOrderID);
			DKSDKManager.Instance.setCallBackExitApp(AndroidExit);
		}

    }

	/// <summary>
	/// Runs after every Update, so network replies are handled on the main thread once the frame's
	/// game logic is done.
	/// </summary>
	private void LateUpdate() {
		if (NetThread.Instance.IsInit()) {
			NetThread.Instance.ProcessNetMessage();
		}

		if (MiniGameSkillManager.Instance != null) {
			MiniGameSkillManager.Instance.Update(Time.deltaTime);
		}

		UpdateCleanRoomItem.UpdateMyRoomLitter(Time.deltaTime);
		// This countdown can drop below zero. Entering MainMenu refreshes the message center
		// whenever it is at or below zero.
		GameRunTimeEnv.RefreshMessageListTime -= Time.deltaTime;
		UpdateFriendScrollList.UpdateRefreshListTime(Time.deltaTime);

		// The restart prompt is shown only in the lobby-type states, in SPLASH, in Tutorial, and
		// in GAME while the minigame is not actively playing. InitNet, UpdateVersion, Init,
		// SPLASH2LOGIN, GAME_LOAD, IAP, FreeOfferWall, NONE and Exit are left out.
		if(gameState == GAME_STATE.SPLASH
		   || gameState == GAME_STATE.LOGIN_PRIZE
		   || gameState == GAME_STATE.FRIENDS
		   || gameState == GAME_STATE.MESSAGE
		   || gameState == GAME_STATE.LOTTERY
		   || gameState == GAME_STATE.ROOM
		   || gameState == GAME_STATE.SETTING
		   || gameState == GAME_STATE.MainMenu
		   || (( gameState == GAME_STATE.GAME) && ( 
						MiniGameData.Instance.State == GameState.Pause
						|| MiniGameData.Instance.State == GameState.PauseConfirm
						|| MiniGameData.Instance.State == GameState.Ready
						|| MiniGameData.Instance.State == GameState.Result
						|| MiniGameData.Instance.State == GameState.Setting
						|| MiniGameData.Instance.State == GameState.Upgrade)
			)
		   || gameState == GAME_STATE.Tutorial
		  )
		{
			ReStartGameUI.ShowReStart();
		}
	}

    /// <summary>
    /// mPause holds the value from the previous call. The first branch handles a call that arrives
    /// while the game was already paused, and the else branch handles one that arrives while it was
    /// running.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
		UnityEngine.Debug.Log("Application game pause="+pause);
		if(mPause)
		{
			if(gameState == GAME_STATE.GAME)
			{
				MiniGameData.Instance.PauseGame();
			}
			// Until the server time is known, nothing more happens. Returning here also skips the
			// mPause update below.
			if(DataManager.ServerTime == TimeSpan.MinValue) return;

			if(pause)
			{
			}
			else if(NetThread.Instance.IsInit() 
			   && gameState != GAME_STATE.InitNet
			   && gameState != GAME_STATE.UpdateVersion)
			{
				// When the game resumes, the server time is fetched again, but not while
				// networking is still starting up or the version check is running.
				IGlobal.GetServerTime(new NET_FINISH_CALL_BACK_HANDLER(IGlobalHandler.GetServerTime));
			}
		}
		else
		{
			// On the way into a pause, player data is saved and the server-adjusted clock is
			// recorded. That clock is the local time plus the ServerTime span.
			if(DataManager.ServerTime == TimeSpan.MinValue) return;

			// save data
			DataManager.Instance.SavePlayerData();

	        // check for pause resume
			LastServerTimeOnlyForPause = DateTime.Now.Add(DataManager.ServerTime);
		}
		
		mPause = pause;
    }

    void OnApplicationQuit()
    {
		if(NetThread.Instance.IsInit())
			NetThread.Instance.Stop();
		// Saves the player data. Entering Exit below calls SavePlayerData as well.
		DataManager.Instance.SavePlayerData();
		
		SetGameState(GAME_STATE.Exit);

	}
	
	/// <summary>
	/// This is the send delegate passed to NetWaitingUI from GetServerGlobalSettingResult, and
	/// LoginResult handles its reply. The first branch is taken only in the editor when an account
	/// id is already stored. It reuses that id with key 0 and asks for a session. Every other case
	/// creates or binds an account.
	/// </summary>
	public void SendLogin()
	{
		PlayerGameData data = DataManager.Instance.GetMyGameData();
		if(data.id > 0 && (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor))
		{
			Debug.Log ("old user login, id=" + data.id);
			if(Application.platform == RuntimePlatform.Android)
			{
				IAccount.NewAccount(GameDefine.CHANNEL_ID, Platform_UserID,
				                    Platform_Session, Utils.GetMacAddress(), Utils.GetUDID(),
				                    new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.NewAccountHandler));
			}
			else
			{
				// 舊使用者登入
				NetThread.Instance.UID = data.id;
				NetThread.Instance.Key = 0;
				IAccount.GetSessionID(NetThread.Instance.UID, 
				                      new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.GetSessionIDHandler));
			}
		}
		else
		{
			Debug.Log ("user login");
			if(Application.platform == RuntimePlatform.Android)
			{
				IAccount.NewAccount(GameDefine.CHANNEL_ID, Platform_UserID,
				                    Platform_Session, Utils.GetMacAddress(), Utils.GetUDID(),
				                    new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.NewAccountHandler));
			}
			else
			{
				// Outside Android there are no platform credentials, so empty strings go in their
				// place. The MAC address and UDID are still sent.
				IAccount.NewAccount(GameDefine.CHANNEL_ID, string.Empty, string.Empty,
				                    Utils.GetMacAddress(), Utils.GetUDID(),
				                    new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.NewAccountHandler));
			}
		}			
	}

    /// <summary>
    /// Result delegate for SendLogin. A failed login does nothing here, and the game waits on the
    /// splash screen.
    /// </summary>
    public void LoginResult(bool b, object param)
    {
        Debug.Log("Login " + b);

		if(b)
			DKSDKManager.Instance.startPaymentVerify();

        if (b)
        {
			DisplaySplashButton.Instance.Display();
        }

    }


	public void PlatformLogin()
	{
		DKSDKManager.Instance.duokiLogin();
	}
	string Platform_UserID = string.Empty;
	string Platform_Session = string.Empty;
	/// <summary>
	/// Receives the platform SDK's JSON login result. A success stores the credentials that
	/// SendLogin sends and continues to UpdateVersion, which the Android path of InitNet holds back
	/// from doing itself. Need-login and change-user both clear the credentials and restart the
	/// game. Any other code is ignored.
	/// </summary>
	public void PlatformLoginCallBack(string _result)
	{
		JsonData json = JsonMapper.ToObject(_result);
		int funcState = (int)json[DKSDKManager.FUNCTION_STATE_CODE];
		Debug.Log ("PlatformLoginCallBack =" + funcState);
		if(funcState == DKSDKManager.LOGIN_STATE_SUCCESS)
		{
			string userName = (string)json[DKSDKManager.USER_NAME];
			Platform_UserID = (string)json[DKSDKManager.USER_ID];
			Platform_Session = (string)json[DKSDKManager.USER_SESSIONID];
			Debug.Log("Platform UserID=" + Platform_UserID);
			SetGameState(GAME_STATE.UpdateVersion);
		}
		else if(funcState == DKSDKManager.LOGIN_STATE_NEEDLOGIN)
		{
			Platform_UserID = string.Empty;
			Platform_Session = string.Empty;
			RestartGame();
		} 
		else if(funcState == DKSDKManager.LOGIN_STATE_CHANGE_USER )
		{
			Platform_UserID = string.Empty;
			Platform_Session = string.Empty;
			RestartGame();
		}
	}

	/// <summary>
	/// Exit callback registered with the SDK in InitNet. It shuts the SDK down before quitting.
	/// </summary>
	public void AndroidExit(string msg)
	{
		DKSDKManager.Instance.destroy();
		Application.Quit();
	}

	private void SendGetServerGlobalSetting()
	{
		IGlobal.GetServerGlobalSetting(new NET_FINISH_CALL_BACK_HANDLER(IGlobalHandler.GetServerGlobalSettingHandler));
	}

	/// <summary>
	/// Result delegate for the server-settings request started by the Init state. A player with no
	/// stored id gets the pass-code screen when the server requires one. Otherwise the login
	/// starts. A failure does nothing here.
	/// </summary>
	private void GetServerGlobalSettingResult(bool b, object param)
	{
		if(b)
		{
			PlayerGameData data = DataManager.Instance.GetMyGameData();
			if(DataManager.NeedPassCode && (data.id == 0) )
			{
				PassCodeUI.Instance.Display();
			}
			else
			{
				NetWaitingUI.Instance.StartWait(new NetWaitingUI.NetWaitingSendDelegate(SendLogin),
				                                new NetWaitingUI.NetWaitingResultDelegate(LoginResult));
			}
		}
	}

    // this function will call after Application.LoadLevel() and finish
    // so Application.LoadLevel() has a process to Application.loadedLevel != level
    void OnLevelWasLoaded(int lv)
    {
        // Resumes the state machine once a scene has loaded. The LOADING scene does nothing here.
        switch (lv)
        {
            case (int)LEVEL.SPLASH:
                SetGameState(GAME_STATE.InitNet);
                break;
            case (int)LEVEL.LOTTERY:
                // A non-NONE target means the player came back from the minigame. GAME's exit
                // branch in SetGameState set gameState to NONE, so the state applied here never
                // hits the same-state return.
                if (gameNextState != GAME_STATE.NONE)
                {
					// A tutorial at IntroOver goes on to the Name step instead of the stored
					// target, and gameNextState keeps its value.
					if(tutorialStep == TutorialStep.IntroOver)
					{
						SetGameState(GAME_STATE.Tutorial);
						SetTutorialStep(TutorialStep.Name);
					}
					else
					{
						SetGameState(gameNextState);
						gameNextState = GAME_STATE.NONE;
					}

					if(mChangeUITween)
					{
						mChangeUITween.Play(false, null);
					}
				}
                else
                {
                    // Coming from the splash login, the target is LOGIN_PRIZE. SPLASH2LOGIN's exit
                    // branch may redirect this to Tutorial for a player whose tutorial is before
                    // Prize_Start.
                    SetGameState(GAME_STATE.LOGIN_PRIZE); 
                }
				PlayBGM.Play((int)MUSIC.LOBBY);
                // Marks every friend-list tab for refresh, covering indices 0 up to LIST_ITEM.MAX
                // minus one.
                for (int j = 0; j < (int)LIST_ITEM.MAX; j++)
                {
                    UpdateFriendScrollList.Refresh[j]=true;
                }
               break;
            case (int)LEVEL.MINIGAME:
				MiniGameData.Instance.Init();
				SetGameState(GAME_STATE.GAME);
				if(mChangeUITween)
				{
					mChangeUITween.Play(false, null);
				}
                break;
            case (int)LEVEL.LOADING:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// GameRunTimeEnv must is single instance in Scene
    /// </summary>
    /// <returns>true=OK, false=Need delete this instance</returns>
    bool KeepSingleInstanceInScene()
    {
        // Only objects tagged GameController are counted, so this object must carry that tag to be
        // found. When more than one exists, the calling object destroys its own GameObject
        // immediately and returns false, and the other object stays.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("GameController");
        if (gos.Length > 1)
        {
            for (int i = 0; i < gos.Length; i++)
            {
                if (gos[i] == this.gameObject)
                {
                    GameObject.DestroyImmediate(gos[i]);
                    return false;
                }
            }
        }
        return true;
    }

	/// <summary>
	/// When false, the next SetGameState looks up the scene's UI objects again. It is cleared
	/// whenever a scene load is scheduled, so the references are bound to the new scene.
	/// </summary>
	private bool mInitLotteryUI = false;
	
	private GameObject mFriendsCamera;
	private GameObject mLoginPrizeCamera;
	private GameObject mLotteryCamera;
	private GameObject mMessageCamera;
	private GameObject mOptionCamera;
	private GameObject mIAPCamera;
	private GameObject mFreeOfferWall;
	
	private PlayMenuInOutAnimation mMainMenuAnim;
	private TweenRoomScale mRoom00Tween;
	private RoomScale mRoomScale;
	private PlayMenuInOutAnimation mRoomMenuAnim;

	/// <summary>
	/// Found in Awake. It may be null, and every use checks for that first.
	/// </summary>
	private PlayChangeSceneTween mChangeUITween;

	/// <summary>
	/// Binds the per-scene UI references. In LOTTERY, each reference is the first child of a named
	/// root. In MINIGAME, only the option camera is bound. Any exception, such as a root that
	/// cannot be found, ends the lookup, and fields not yet reached keep their old values.
	/// </summary>
	private void InitLotteryUI()
	{
		try{
			if(Application.loadedLevel == (int)LEVEL.LOTTERY)
			{
				GameObject go = GameObject.Find("Friends");
				mFriendsCamera = go.transform.GetChild(0).gameObject;
				
				go = GameObject.Find("LoginPrize");
				mLoginPrizeCamera = go.transform.GetChild(0).gameObject;

				go = GameObject.Find("Lottery");
				mLotteryCamera = go.transform.GetChild(0).gameObject;
				
				go = GameObject.Find("MainMenu");
				mMainMenuAnim = go.transform.GetChild(0).GetComponent<PlayMenuInOutAnimation>();
				
				go = GameObject.Find("Message");
				mMessageCamera = go.transform.GetChild(0).gameObject;
				
				go = GameObject.Find("Room00");
				mRoom00Tween = go.GetComponent<TweenRoomScale>();
				mRoomScale = go.GetComponent<RoomScale>();
				mRoomMenuAnim = go.transform.GetChild(0).GetComponent<PlayMenuInOutAnimation>();
				
				go = GameObject.Find("Option");
				mOptionCamera = go.transform.GetChild(0).gameObject;

				go = GameObject.Find("Iap");
				mIAPCamera = go.transform.GetChild(0).gameObject;

				go = GameObject.Find("JiFenQiang");
				mFreeOfferWall = go.transform.GetChild(0).gameObject;
			}
			else if(Application.loadedLevel == (int)LEVEL.MINIGAME)
			{
				GameObject go = GameObject.Find("Option");
				mOptionCamera = go.transform.GetChild(0).gameObject;
			}
		}catch{
		}
	}

    /// <summary>
    /// Moves from gameState to the requested state in three steps. First the current state's
    /// teardown runs, which may rewrite next or return early. Then the setup for next runs. Last,
    /// next is recorded unless a setup branch handed over to a nested SetGameState call. A request
    /// for the current state is ignored. NONE only logs a warning and still goes ahead.
    /// </summary>
    public void SetGameState(GAME_STATE next)
    {
        if (next == GAME_STATE.NONE)
        {
            Debug.LogWarning("??? SetGameState warning: next state is none. Check IT ???");
        }
        if (gameState == next)
        {
            Debug.LogWarning("??? SetGameState warning: next state is same. ???");
            return;
        }

		// Runs before any teardown, so on the first call after a scene load the teardown already
		// uses the new scene's objects.
		if(!mInitLotteryUI)
		{
			InitLotteryUI();
			mInitLotteryUI = true;
		}

        switch (gameState)
        {
            case GAME_STATE.SPLASH:
                break;
            case GAME_STATE.SPLASH2LOGIN:
				// This relies on the TutorialStep enum order. Every step before Prize_Start sends
				// the player into the Tutorial state and replays the current step, running its
				// exit and then its entry again.
				if(tutorialStep<TutorialStep.Prize_Start)
				{
					next = GAME_STATE.Tutorial;
					SetTutorialStep(tutorialStep);
 				}
				break;
            // Once the login-prize screen has been left, later LOGIN_PRIZE requests skip it and go
            // straight to MainMenu.
            case GAME_STATE.LOGIN_PRIZE:
				mLoginPrizeCamera.SetActive(false);
                mHasLoginPrize = false;
                break;
            case GAME_STATE.FRIENDS:
                mFriendsCamera.SetActive(false);
                break;
            case GAME_STATE.MESSAGE:
                mMessageCamera.SetActive(false);
                break;
            case GAME_STATE.LOTTERY:
                // A return to InitNet or UpdateVersion skips this state's teardown.
                if (next != GAME_STATE.InitNet && next != GAME_STATE.UpdateVersion)
                {
					mLotteryCamera.SetActive(false);
                    mLotteryCamera.GetComponent<ChangeUI>().Change();
                }
                break;
            case GAME_STATE.ROOM:
                if (next != GAME_STATE.InitNet && next != GAME_STATE.UpdateVersion)
                { // Out Room
                    for (int i = 0; i < RoomItemList.AllRoomItemList.Count; i++)
                    {
                        RoomItemList.AllRoomItemList[i].UpdateItemState(false);
                    }
					mRoom00Tween.SetTweenValue(0.81f,mRoomScale.ScaleFactor,1f,0.2f,false);
					mRoom00Tween.Reset(false);
					mRoom00Tween.Play(false);

					mRoomMenuAnim.PlayOutAnim();

					// When the player leaves a room that belongs to someone else (the room's id
					// differs from the UID), the server is told.
					PlayerGameData data = DataManager.Instance.GetRoomInfoNow();
					if(data.id != NetThread.Instance.UID)
					{
						IAccount.ExitFriendHouse(data.id, new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.ExitFriendHouseHandler));
					}
					UpdateCleanRoomItem.ClearRoom();
                }
                break;
            case GAME_STATE.GAME_LOAD:
                break;
            case GAME_STATE.GAME:
                // A request for GAME_LOAD while already in GAME is ignored, and the state stays
                // unchanged.
                if (next == GAME_STATE.GAME_LOAD)
                {
                    return; 
                }
                // Leaving the minigame scene is deferred. The lobby load is scheduled, the target
                // is kept in gameNextState, and gameState becomes NONE. OnLevelWasLoaded later
                // applies the target after the LOTTERY scene is ready.
                if (Application.loadedLevel == (int)LEVEL.MINIGAME)
                {
                    // 迷你遊戲到遊戲，從左上的退出按鈕。
                    SetNextLevel(LEVEL.LOTTERY);
                    gameNextState = next;
                    gameState = GAME_STATE.NONE;
					mInitLotteryUI = false;
                    return;
                }
                break;
            case GAME_STATE.SETTING:
                {
                    // SETTING always closes back to the state it was opened from, whatever was
                    // asked for. For example, MainMenu → SETTING followed by SetGameState(FRIENDS)
                    // ends in MainMenu.
                    next = gamePrevState;
					mOptionCamera.SetActive(false);
                }
                break;
            case GAME_STATE.BACK2LASTSTATE:
                break;
            case GAME_STATE.IAP:
                {
                    // IAP closes the same way as SETTING, returning to gamePrevState.
                    next = gamePrevState;
					mIAPCamera.SetActive(false);
                }
                break;
			case GAME_STATE.MainMenu:
			if(next != GAME_STATE.InitNet && next != GAME_STATE.UpdateVersion)
			{
				mMainMenuAnim.PlayOutAnim();
			}
			break;
            case GAME_STATE.Tutorial:
				// A restart passes through. Otherwise most steps force the player to stay in
				// Tutorial and advance the step only when the expected destination is requested.
				// For example, MM2Room followed by a ROOM request moves to Room2Lottery.
				if(next == GAME_STATE.InitNet || next == GAME_STATE.UpdateVersion)
				{
				}
				else if(tutorialStep == TutorialStep.MM2Room)
				{
					if(next == GAME_STATE.ROOM)
						SetTutorialStep(TutorialStep.Room2Lottery);
					next = GAME_STATE.Tutorial;
				}
				else if(tutorialStep == TutorialStep.Room2Lottery)
				{
					if(next == GAME_STATE.LOTTERY)
						SetTutorialStep(TutorialStep.Lottery);
					next =  GAME_STATE.Tutorial;
				}
				else if(tutorialStep == TutorialStep.Lottery)
				{
					next =  GAME_STATE.Tutorial;
				}
				else if(tutorialStep == TutorialStep.Lottery2Room)
				{
					if(next == GAME_STATE.ROOM)
						SetTutorialStep(TutorialStep.RoomItemDetail);
					next =  GAME_STATE.Tutorial;
				}
				else if(tutorialStep == TutorialStep.RoomItemDetail)
				{
					next = GAME_STATE.Tutorial;
				}
				else if(tutorialStep == TutorialStep.Detail2MiniGame)
				{
					// At Detail2MiniGame, only GAME_LOAD is let through. It leaves the Tutorial
					// state and starts loading the minigame.
					if(next != GAME_STATE.GAME_LOAD)
						next = GAME_STATE.Tutorial;
                    else
                    {
                        TalkingDataManager.OnEvent("教学8");
                    }
				}
				else if(tutorialStep == TutorialStep.IntroOver)
				{
					// IntroOver moves to the Name step and lets the requested state through.
					SetTutorialStep(TutorialStep.Name);
				}
                break;
			case GAME_STATE.FreeOfferWall:
				mFreeOfferWall.SetActive(false);
				break;
        }
        // Set when a setup branch calls SetGameState itself. The nested call has already recorded
        // the final state, and this flag stops this call from overwriting it. For example,
        // LOGIN_PRIZE with no prize records MainMenu, not LOGIN_PRIZE.
        bool bDoDefault = false;
        switch (next)
        {
            // Startup entry: clears the per-session flags, then starts the network setup in
            // InitNet with no result handler.
            case GAME_STATE.InitNet:
                RoomHasNewItem = false;
				FriendHasApplication = false;
				FriendHasMessage = false;
				MessageHasNewMessage = false;
				RoomItemClickLock = false;
				mShowItemDetail = false;
                RoomTouchMoving = false;
                RoomOpenSecUI.RoomSecUIOpening = false;
				if(Application.platform == RuntimePlatform.Android)
				{
					TalkingDataManager.Init(TalkingDataManager.TALKINGDATA_APP_ID_BAIDU_DUOKU, 
					                        TalkingDataManager.CHANNEL_BAIDU_DUOKU);
				}
                NetWaitingUI.Instance.StartWait(new NetWaitingUI.NetWaitingSendDelegate(InitNet), null);
				// On Android, the game waits for PlatformLoginCallBack to reach UpdateVersion.
				// Elsewhere it goes on at once.
				if(Application.platform == RuntimePlatform.Android)
				{
					PlatformLogin();
				}
				else
				{
					bDoDefault = true;
					SetGameState (GAME_STATE.UpdateVersion);
				}
				break;
            case GAME_STATE.UpdateVersion:
			UpdateResourceManager.GetSingleton().ExecuteCheckUpdate();
                break;
            // Init is never recorded. After the data reset and the server-settings request, it is
            // stored as SPLASH.
            case GAME_STATE.Init:
				PlayBGM.Play((int)MUSIC.LOBBY);
				DataManager.Instance.Init();
                ExternalTextManager.Instance.LoadAllTextSet(0);
				RoomItem.allItem.Clear();
				RoomItemList.AllRoomItemList.Clear();
				
				NetWaitingUI.Instance.StartWait(new NetWaitingUI.NetWaitingSendDelegate(SendGetServerGlobalSetting), 
				                                new NetWaitingUI.NetWaitingResultDelegate(GetServerGlobalSettingResult), 1);

				next = GAME_STATE.SPLASH;
                break;

            case GAME_STATE.SPLASH:
                break;
            case GAME_STATE.SPLASH2LOGIN:
			if(Application.platform == RuntimePlatform.Android)
			{
				TalkingDataManager.SetAccount(Platform_UserID,AccountType.REGISTERED,
					TalkingDataManager.DEFAULT_LEVEL, TalkingDataManager.DEFAULT_SERVER);
			}
            // Loads the lobby scene. On arrival, OnLevelWasLoaded requests LOGIN_PRIZE.
            SetNextLevel(LEVEL.LOTTERY);
            mInitLotteryUI = false;
                  break;
            case GAME_STATE.LOGIN_PRIZE:
				if(mHasLoginPrize)
				{
					mLoginPrizeCamera.SetActive(true);
				}
				else
				{
					bDoDefault = true;
					SetGameState(GAME_STATE.MainMenu);
				}
                break;
            case GAME_STATE.FRIENDS:
                mFriendsCamera.SetActive(true);
                break;
            case GAME_STATE.MESSAGE:
                mMessageCamera.SetActive(true);
                break;
            case GAME_STATE.LOTTERY:
                mLotteryCamera.SetActive(true);
                break;
            // Entering the room shows its items and plays the room tween forward. The tutorial
            // hint and the litter-cleaning items are set up only in the player's own room.
            case GAME_STATE.ROOM:// In Room
				for (int i = 0; i < RoomItemList.AllRoomItemList.Count; i++)
                {
                    RoomItemList.AllRoomItemList[i].UpdateItemState(true);
                }
				mRoom00Tween.SetTweenValue(0.81f,1f,1f,0.2f,false);
				mRoom00Tween.Reset(true);
				mRoom00Tween.Play(true);

				mRoomMenuAnim.PlayInAnim();
				mShowItemDetail = false;
				DisplayRoomLotteryButton.UpdateLotteryButton();

				PlayerGameData data = DataManager.Instance.GetRoomInfoNow();
				if(data.id == NetThread.Instance.UID)
				{
					if(tutorialStep == TutorialStep.Free_Room)
					{
						Invoke("DisplayTutorialFreeRoom", 0.5f);
					}

					// Litter is set up only once the tutorial has reached Prize_Start, based on
					// the enum order.
					if(tutorialStep>=TutorialStep.Prize_Start)
						UpdateCleanRoomItem.InitCleanItem(UpdateCleanRoomItem.MyRoomLitter);
				}

                break;
            case GAME_STATE.GAME_LOAD:
				// From the lobby, the minigame scene loads and OnLevelWasLoaded later enters GAME.
				// From any other scene, GAME is entered directly. The room item lists are cleared
				// in both cases.
				if(Application.loadedLevel == (int)LEVEL.LOTTERY)
				{
					SetNextLevel(LEVEL.MINIGAME);
					mInitLotteryUI = false;
				}
				else
				{
					bDoDefault = true;
					SetGameState(GAME_STATE.GAME);
				}
				RoomItem.allItem.Clear();
				RoomItemList.AllRoomItemList.Clear();
                break;
            // In the tutorial's minigame step, the minigame is put in its pre-start state and its
            // items are created.
            case GAME_STATE.GAME:
				if(tutorialStep == TutorialStep.Detail2MiniGame)
				{
					MiniGameData.Instance.State = GameState.StartBefore;
					CreateItem.Instance.CreateGameItems();
				}
                break;
            case GAME_STATE.SETTING:
                {
                    gamePrevState = gameState;
					mOptionCamera.SetActive(true);
                }
                break;
			case GAME_STATE.BACK2LASTSTATE:
                {
                }
                break;
			case GAME_STATE.Exit:
				DataManager.Instance.SavePlayerData();
				break;
            case GAME_STATE.IAP:
                gamePrevState = gameState;
                mIAPCamera.SetActive(true);
                TalkingDataManager.OnEvent("进入商店");
                break;
			case GAME_STATE.MainMenu:
			mMainMenuAnim.PlayInAnim();
			// Refreshes the message center at most once per RefreshMessageListTimeMax seconds, as
			// counted down in LateUpdate. The static field starts at 0, so the first visit to the
			// menu refreshes it.
			if( GameRunTimeEnv.RefreshMessageListTime <= 0)
			{
				GameRunTimeEnv.RefreshMessageListTime = GameRunTimeEnv.RefreshMessageListTimeMax;
				IMessageCenter.UpdateMessageCenter(new NET_FINISH_CALL_BACK_HANDLER(IMessageCenterHandler.UpdateMessageCenterHandler));
			}
			break;
			case GAME_STATE.FreeOfferWall:
				mFreeOfferWall.SetActive(true);
				break;
            default:
                break;
        }

        if (!bDoDefault)
            gameState = next;
    }

    private bool mHasLoginPrize = true;
    public bool HasLoginPrize
    {
        get { 
            return mHasLoginPrize; 
        }
        set
        {
            mHasLoginPrize = value;
        }
    }

    /// <summary>
    /// Counted down in LateUpdate and reset on a MainMenu refresh.
    /// </summary>
    public static float RefreshMessageListTime;
    public static readonly float RefreshMessageListTimeMax = 60f;

    public bool RoomHasNewItem = false;
    public bool FriendHasApplication = false;
    public bool FriendHasMessage = false;
    public bool MessageHasNewMessage = false;
    public bool RoomItemClickLock = false;
    public bool RoomTouchMoving = false;

    // 用來判定是否按了秀出 ለ@#＄）#＄電腦書（這一類Item的東西
    // 如果有按了，並且目前不是打開狀態，就要將其打開
	bool mShowItemDetail = false;
	
	/// <summary>
	/// The pause value from the last OnApplicationPause call that got past the server-time checks.
	/// </summary>
	private bool mPause = false;
	public static DateTime LastServerTimeOnlyForPause;

    public bool ShowItemDetail
    {
        set { mShowItemDetail = value; }
        get { return mShowItemDetail; }
    }

    #region Change Scene

	private LEVEL mNextLevel = LEVEL.NONE;

    public int NextLevel
    {
        get { return (int)mNextLevel; }
    }
    /// <summary>
    /// Always loads the LOADING scene. It is also the callback the change-scene tween calls when it
    /// finishes.
    /// </summary>
    public void LoadLevel()
    {
        Application.LoadLevel ((int)LEVEL.LOADING);
    }
    /// <summary>
    /// Every load goes through the LOADING scene, which reads NextLevel. Leaving the SPLASH scene
    /// uses the splash loading screen and loads at once. Elsewhere the change-scene tween plays
    /// first and loads when it finishes.
    /// </summary>
    void SetNextLevel(LEVEL next)
    {
        if (Application.loadedLevel == (int)LEVEL.SPLASH)
        {
            LoadNextLevel.UseSplashLoading = true;
        }
        else
        {
            LoadNextLevel.UseSplashLoading = false;
        }
        mNextLevel = next;
		if(mChangeUITween && LoadNextLevel.UseSplashLoading == false)
		{
			mChangeUITween.Play(true, LoadLevel);
		}
		else
		{
   	    	LoadLevel();
		}
    }

    /// <summary>
    /// Returns to the splash scene with the splash loading screen. With gameState at NONE,
    /// OnLevelWasLoaded's request for InitNet skips every teardown and cannot be ignored as a
    /// same-state request.
    /// </summary>
    public void RestartGame()
    {
		ReStartGameUI.SetReStartGameUI(255, string.Empty);
        LoadNextLevel.UseSplashLoading = true;
        mNextLevel = LEVEL.SPLASH;
        gameState = GAME_STATE.NONE;
        LoadLevel();
        MiniGameSkillManager.Destroy();
        UpdateMessageList.ClearItem();
    }
    #endregion

	#region tutorial

	/// <summary>
	/// Static, so the tutorial step survives scene loads. The code compares it by enum order
	/// against Prize_Start.
	/// </summary>
	public static TutorialStep tutorialStep;
	
	/// <summary>
	/// Uses the same exit-then-enter pattern as SetGameState, with doDefault in place of
	/// bDoDefault. Start and Welcome pass through: SetTutorialStep(Start) ends at MM2Room, and the
	/// old step's exit code runs on each hop. End switches the game to LOGIN_PRIZE and leaves the
	/// step at Free_Room.
	/// </summary>
	public void SetTutorialStep(TutorialStep next)
    {
		switch(tutorialStep)
		{
		case TutorialStep.Start:
			break;
		case TutorialStep.Welcome:
			break;
		case TutorialStep.MM2Room:
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_MM2Room, false);
			mMainMenuAnim.PlayOutAnim();
			break;
		case TutorialStep.Room2Lottery:
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_Room2Lottery3, false);
			for (int i = 0; i < RoomItemList.AllRoomItemList.Count; i++)
			{
				RoomItemList.AllRoomItemList[i].UpdateItemState(false);
			}
			mRoom00Tween.SetTweenValue(0.81f,mRoomScale.ScaleFactor,1f,0.2f,false);
			mRoom00Tween.Reset(false);
			mRoom00Tween.Play(false);
			mRoomMenuAnim.PlayOutAnim();
			break;
		case TutorialStep.Lottery:
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_Lottery, false);
			break;
		case TutorialStep.Lottery2Room:
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_Lottery2Room, false);
			mLotteryCamera.SetActive(false);
			break;
		case TutorialStep.RoomItemDetail:
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_Detail, false);
			for (int i = 0; i < RoomItemList.AllRoomItemList.Count; i++)
			{
				RoomItemList.AllRoomItemList[i].UpdateItemState(false);
			}
			mRoom00Tween.SetTweenValue(0.81f,mRoomScale.ScaleFactor,1f,0.2f,false);
			mRoom00Tween.Reset(false);
			mRoom00Tween.Play(false);
			mRoomMenuAnim.PlayOutAnim();
			GameObject go = GameObject.Find("ItemInfo");
			if(go) go.SetActive(false);
			if(go && go.transform.GetChild(0).gameObject.activeSelf)
			{
				go = GameObject.Find("Room00_Computer");
				go.transform.GetChild(0).gameObject.SetActive(false);
			}

			break;
		case TutorialStep.Detail2MiniGame:
			RoomOpenSecUI.RoomSecUIOpening = false;
			break;
		case TutorialStep.MiniGameDown:
			break;
		case TutorialStep.MiniGameUp:
			break;
		case TutorialStep.MiniGameFly:
			break;
		case TutorialStep.ReLogin:
			mLoginPrizeCamera.SetActive(false);
			break;
		case TutorialStep.Name:
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_Name,false);
			break;
		}

		bool doDefault = false;
		switch(next)
		{
		case TutorialStep.Start:
			doDefault = true;
			SetTutorialStep(TutorialStep.Welcome);
			break;
		case TutorialStep.Welcome:
			doDefault = true;
			SetTutorialStep(TutorialStep.MM2Room);
			break;
		case TutorialStep.MM2Room:
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_MM2Room, true);
			IAccount.UploadTutorialStep(2, new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.UploadTutorialHandler));
			break;
		case TutorialStep.Room2Lottery:
			TalkingDataManager.OnEvent("教学1");
			DataManager.Instance.SetRoomInfoNow(DataManager.Instance.GetMyGameData(), false);
			for (int i = 0; i < RoomItemList.AllRoomItemList.Count; i++)
			{ // In Room
				RoomItemList.AllRoomItemList[i].UpdateItemState(true);
			}
			mRoom00Tween.SetTweenValue(0.81f,1f,1f,0.2f,false);
			mRoom00Tween.Reset(true);
			mRoom00Tween.Play(true);
			mRoomMenuAnim.PlayInAnim();
			{
				Step3_LotteryButton.SetEnable(false);
				Step3_Gift.SetEnable(false);
				// Invoke calls methods by their name string, so the DisplayTutorial methods must
				// keep their names or the hints will stop appearing without any error.
				Invoke("DisplayTutorialStep3_1",1.0f);
			}
			break;
		case TutorialStep.Lottery:
			TalkingDataManager.OnEvent("教学4");
			mLotteryCamera.SetActive(true);
			// tutrial help
			Invoke("DisplayTutorialStep4",5.0f);
			IAccount.UploadTutorialStep(4, new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.UploadTutorialHandler));
			break;
		case TutorialStep.Lottery2Room:
			TalkingDataManager.OnEvent("教学5");
			IAccount.UploadTutorialStep(7, new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.UploadTutorialHandler));
			break;
		case TutorialStep.RoomItemDetail:
			TalkingDataManager.OnEvent("教学6");
			DataManager.Instance.SetRoomInfoNow(DataManager.Instance.GetMyGameData(), false);
			for (int i = 0; i < RoomItemList.AllRoomItemList.Count; i++)
			{ // In Room
				RoomItemList.AllRoomItemList[i].UpdateItemState(true);
			}
			mRoom00Tween.SetTweenValue(0.81f,1f,1f,0.2f,false);
			mRoom00Tween.Reset(true);
			mRoom00Tween.Play(true);
			mRoomMenuAnim.PlayInAnim();
			// The Detail hint waits until the room tween has finished. The true argument registers
			// the callback for a single firing.
			EventDelegate.Add(mRoom00Tween.onFinished, DisplayTutorialStep5, true);
			break;
		case TutorialStep.Detail2MiniGame:
			mMainMenuAnim.PlayInAnim();
			// mini help
			Invoke("DisplayTutorialStep6",0.5f);
			break;
		case TutorialStep.MiniGameDown:
			break;
		case TutorialStep.MiniGameUp:
			break;
		case TutorialStep.MiniGameFly:
			break;
		case TutorialStep.ReLogin:
			TalkingDataManager.OnEvent("教学_登录奖励");
			mLoginPrizeCamera.SetActive(true);
			IAccount.UploadTutorialStep(13, new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.UploadTutorialHandler));
			break;
		case TutorialStep.Name:
			TalkingDataManager.OnEvent("教学10_1");
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_Name, true);
            IAccount.UploadTutorialStep(12, new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.UploadTutorialHandler));
			break;
		// The number passed to UploadTutorialStep is the server's own step code. It is separate
		// from the TutorialStep enum.
		case TutorialStep.End:
			doDefault = true;
			SetGameState(GAME_STATE.LOGIN_PRIZE);
			SetTutorialStep(TutorialStep.Free_Room);
			IAccount.UploadTutorialStep(15, new NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.UploadTutorialHandler));
			break;
		}
		if(!doDefault)
		{
			tutorialStep = next;
		}
    }
	/// <summary>
	/// This and the methods below are targets of delayed Invoke calls. Each one only shows a single
	/// tutorial panel.
	/// </summary>
	void DisplayTutorialStep3_1()
	{
		TutorialUIManager.SetDisplay(TutorialUIManager.UI_Room2Lottery1, true);
	}
	void DisplayTutorialStep4()
	{
		TutorialUIManager.SetDisplay(TutorialUIManager.UI_Lottery, true);
	}
	void DisplayTutorialStep4_2()
	{
		TutorialUIManager.SetDisplay(TutorialUIManager.UI_Lottery2Room, true);
	}
	void DisplayTutorialStep5()
	{
		TutorialUIManager.SetDisplay(TutorialUIManager.UI_Detail, true);
	}
	void DisplayTutorialStep6()
	{
		TutorialUIManager.SetDisplay(TutorialUIManager.UI_GotoGame, true);
	}
	void DisplayTutorialFreeRoom()
	{
		TutorialUIManager.SetDisplay(TutorialUIManager.UI_FreeRoom, true);
	}
	#endregion
}
