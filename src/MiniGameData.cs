/*
 * Holds the mini-game's shared state as a lazily created singleton. It finds the UI panels under
 * the UI root, shows and hides them through the State setter, tracks spawned level items and the
 * items kept for launching, and keeps score, revive and gem counts for a run. Setting State drives
 * everything: StartBefore resets the run and spawns items, the play states advance tutorial steps
 * and toggle the revive panel, and ResultBefor hands SendHighScore and GotoResult to a network
 * wait that ends in Result or Ready. Result-buff flags live in an array of structs that is loaded
 * from and saved to PlayerPrefs as a list of indices.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MiniGameData
{
	#region Singleton
	static MiniGameData mInstance = null;

	public bool Rebuild = false;
	
	/// <summary>
	/// gState is the current state. gLastGameState is written only by Ready, Start, StartBefore and
	/// the play states, so Back2Game returns to the last playable state after overlays such as
	/// Pause or Iap.
	/// </summary>
	GameState gState = GameState.None;
	GameState gLastGameState = GameState.None;
	/// <summary>
	/// Set true when StartBefore resets a run and set back to false on reaching Result. The next
	/// reset reads it, so buff items gained in a run that never reached Result are removed.
	/// </summary>
	bool mCancelGame = false;
	private static string NameGameUIRoot = "AnchorUI";
	public SGameScene[] mGameSceneData = null;
	int mLevelScore = 0;
	public bool needAttack = false;
	public bool angelAttack = false;
	public Vector2 AttackPos = Vector2.zero;
	/// <summary>
	/// PauseGame toggles this during the tutorial instead of switching to Pause; entering any play
	/// state clears it.
	/// </summary>
	public bool IsPauseGaming = false;
	public static MiniGameData Instance {
		get {
			if (mInstance == null)
			{
				mInstance = new MiniGameData ();
				// Init runs after mInstance is assigned because Init writes the panel references
				// through mInstance.
				mInstance .Init ();
				
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// Takes the scene table from DataManager and creates both item lists; panel lookup is left to
	/// Init.
	/// </summary>
	public MiniGameData ()
	{
		mGameSceneData = DataManager.Instance.MGSceneData;
		allItem = new BetterList<GameObject> ();
		sendItem = new BetterList<GameObject> ();
	}
	#endregion
	
	#region UI reference
	/// <summary>
	/// Filled by Init. The State setter calls SetActive on these directly, so each named panel must
	/// exist under the UI root before a state change.
	/// </summary>
	GameObject mGame = null;
	GameObject mGameUI = null;
	GameObject mGameResultUI = null;
	GameObject mGameUpgradeUI = null;
	GameObject mGamePauseUI = null;
	GameObject mGamePauseConfirmUI = null;
	GameObject mGameReviveUI = null;
	GameObject mGameIapUI = null;
	GameObject mGameReadyUI = null;
	GameObject mGame2LotteryUI = null;
	
	//	MG ResultBuff
	ResultBuffItem[] mBuffItem = null;
	
	bool mPlayHookAnim = false;
	
	/// <summary>
	/// Score computed by UpdateGameResult when the high score is sent.
	/// </summary>
	private int mFinalScore = 0;
	/// <summary>
	/// Revives used this run. It sets the revive cost of 10, 20, 30 and so on per revive, and the
	/// revive prompt appears only while it is below two.
	/// </summary>
	private int mReviveCount = 0;
	
	/// <summary>
	/// Matches each direct child of the UI root to a panel field by exact name, and ignores
	/// children with any other name. A missing root leaves every field null and the state at None.
	/// Setting None before Ready makes the Ready assignment differ from the current state, so the
	/// Ready branch runs even if Init is called again.
	/// </summary>
	public void Init ()
	{
		GameObject go = GameObject.Find (NameGameUIRoot);
		if (!go) {
			return;
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			GameObject panel = go.transform.GetChild (i).gameObject;
			
			switch (panel.name) {
			case "Panel_Game":
				mInstance.mGameUI = panel;
				break;
			case "Panel_Game_result":
				mInstance.mGameResultUI = panel;
				break;
			case "Panel_Game_Upgread":
				mInstance.mGameUpgradeUI = panel;
				break;
			case "Panel_Game_Pause":
				mInstance.mGamePauseUI = panel;
				break;
			case "Panel_Game_Quit_confirm":
				mInstance.mGamePauseConfirmUI = panel;
				break;
			case "Panel_Game_Revive":
				mInstance.mGameReviveUI = panel;
				break;
			case "Panel_Game_Iap":
				mInstance.mGameIapUI = panel;
				break;
			case "Panel_Game_ready":
				mInstance.mGameReadyUI = panel;
				break;
			case "Panel_Game_Enough_coin_confirm":
				mInstance.mGame2LotteryUI = panel;
				break;
			}
		}
		
		// Root of the game scene; the Ready, Start and Pause branches use its Animation.
		mGame = GameObject.Find ("Game");
		
		InitResultBuffItem ();
		this.State = GameState.None;
		this.State = GameState.Ready;
	}
	#endregion
	
	#region State Switch
	public GameState LastState {
		get {
			return gLastGameState;
		}
	}
	/// <summary>
	/// Assigning the current value does nothing. Otherwise the new value runs its branch, and most
	/// branches show one set of panels and hide the rest.
	/// </summary>
	public GameState State {
		get {
			return gState;
		}
		set {
			if (value == this.gState) {
				return;
			}
			
			switch (value) {
			case GameState.Ready:
				// When the tutorial is at IntroOver, Ready hands control to the tutorial and
				// returns without changing gState.
				if (GameRunTimeEnv.tutorialStep == TutorialStep.IntroOver) {
					TalkingDataManager.OnEvent("教学9");
					GameRunTimeEnv.Instance.SetGameState(GAME_STATE.Tutorial);
					MiniGameTech.Instance.DisplayIntroOver(false);
					return;
				}	
				
				{
					// Rewinds the start animation. It restores the speed that Pause may have set
					// to zero, stops the animation and removes any ActiveAnimation driving it.
					Animation ani = mGame.GetComponent<Animation>();
					ani["MiniGameStart"].speed = 1.0f;
					ani.Stop();
					
					ActiveAnimation aa = mGame.GetComponent<ActiveAnimation>();
					if (aa) {
						aa.Reset();
						GameObject.Destroy(aa);
					}
				}
				
				gLastGameState = value;
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(false);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(true);
				break;
				
			case GameState.Start:
				StartBeforeStateHead.SetDisplay(false);
				Animation ani1 = mGame.GetComponent<Animation>();
				ani1["MiniGameStart"].speed = 1.0f;

			
				gLastGameState = value;
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(true);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				break;
				
			// All in-play states share this branch; checks on the value advance tutorial steps,
			// show or hide the revive panel, clear the boom list and end boosting.
			case GameState.Starting:
			case GameState.Flying:
			case GameState.Rising:
			case GameState.Diving2Rising:
			case GameState.Diving:
				if (IsPauseGaming) {
					IsPauseGaming = false;
				}

	
				if (GameRunTimeEnv.tutorialStep == TutorialStep.Detail2MiniGame) {
					if (value == GameState.Diving) {
						GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.MiniGameDown);
					}
				}
				if (value == GameState.Flying) {
					if (GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameUp) {
						GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.MiniGameFly);
					}
				}

				// The revive prompt appears on starting to rise only if DistanceNow is still
				// within DistanceMax, the tutorial is not at MiniGameUp and fewer than two revives
				// are used. Every other play state hides it.
				if (value == GameState.Diving2Rising) {
					if (MiniGameSkillManager.Instance.DistanceNow <= MiniGameSkillManager.Instance.DistanceMax) {
						if (GameRunTimeEnv.tutorialStep != TutorialStep.MiniGameUp) {
							if (ReviveCount < 2) {
								mGameReviveUI.SetActive(true);
							}
						}
					}
				} else {
					mGameReviveUI.SetActive(false);
				}
				
				// 切断消除之前的物体
				if (value == GameState.Rising) {
					MiniGameSkillManager.Instance.ClearBoomList();
				}
				// Boosting is kept only through Diving; entering any other play state ends it.
				if (value != GameState.Diving && MiniGameSkillManager.Instance.IsAccing) {
					MiniGameSkillManager.Instance.EndUseEnergy();
				}
				
				// gState still holds the previous state here, so depth events fire only on the
				// Diving2Rising to Rising transition. With DistanceNow 450 the loop logs 400, 300
				// and 200 metres, deepest first.
				if (value == GameState.Rising) {
					if (gState == GameState.Diving2Rising) {
						for (int i = 10; i >= 2; i--) {
							int crtDepth = i * 100;
							if (MiniGameSkillManager.Instance.DistanceNow >= crtDepth) {							
								TalkingDataManager.OnEvent("到达" + crtDepth + "米");
							}
						}
					}
				}
				
				gLastGameState = value;
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(true);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				break;
				
			// Result leaves gLastGameState unchanged. It marks the run as finished, so the next
			// reset keeps the buffs gained, and it saves the buff flags.
			case GameState.Result:
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(false);
				mGameResultUI.SetActive(true);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				mCancelGame = false;
				SaveResultGotItemState();
				break;
				
			case GameState.Upgrade:
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(false);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(true);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				break;
				
			case GameState.Pause:
				{
					// The start animation is frozen by setting its speed to zero only when pausing
					// from Start; Ready and Start set the speed back to 1.
					if (gState == GameState.Start) {
						Animation ani = mGame.GetComponent<Animation>();
						ani["MiniGameStart"].speed = 0.0f;						
					}
				}
				
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(false);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(true);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				mGameReviveUI.SetActive(false);
				break;
				
			case GameState.PauseConfirm:
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(false);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(true);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				break;
				
			// Re-enters gLastGameState through the setter, so that state's branch runs again with
			// its side effects. Returning to StartBefore resets the run and spawns items again.
			case GameState.Back2Game:
				this.State = gLastGameState;
				break;
				
			case GameState.Setting:
				gState = value;
				mGame.SetActive(false);
				mGameUI.SetActive(false);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				break;
				
			case GameState.Iap:
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(false);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(true);
				mGameReadyUI.SetActive(false);
				mGameReviveUI.SetActive(false);
				TalkingDataManager.OnEvent("进入商店");
				break;
				
			case GameState.None:
				gState = value;
				break;
				
			case GameState.Tech:
				gState = value;
				break;

			// Starts a new run. ResetMiniGame unlocks skill effects while it updates and resets
			// them; the lock is applied afterwards and the level items are spawned.
			case GameState.StartBefore:
				StartBeforeStateHead.SetDisplay(true);


				gLastGameState = value;
				gState = value;
				mGame.SetActive(true);
				mGameUI.SetActive(true);
				mGameResultUI.SetActive(false);
				mGameUpgradeUI.SetActive(false);
				mGamePauseUI.SetActive(false);
				mGamePauseConfirmUI.SetActive(false);
				mGame2LotteryUI.SetActive(false);
				mGameIapUI.SetActive(false);
				mGameReadyUI.SetActive(false);
				
				ResetMiniGame();
				MiniGameSkillManager.Instance.LockSkillEffect(true);
				CreateItem.Instance.CreateGameItems();					
				break;
			case GameState.ResultBefor:
				// The state becomes ResultBefor at once. The flag passed to GotoResult then picks
				// Result or Ready.
				NetWaitingUI.Instance.StartWait(SendHighScore, GotoResult);
				gState = value;
				break;
			case GameState.GotoLottery:
				// Tutorial runs up to MiniGameEnd skip the lottery. Otherwise the prompt needs at
				// least 50 money or 200 points, so 30 money with 250 points qualifies; anything
				// less falls back to Ready.
				if (GameRunTimeEnv.tutorialStep <= TutorialStep.MiniGameEnd) {
					this.State = GameState.Ready;
					return;
				}
				
				PlayerGameData pgd = DataManager.Instance.GetMyGameData();
				if (pgd.money >= 50 || pgd.points >= 200) {
					mGame.SetActive(false);
					mGameUI.SetActive(false);
					mGameResultUI.SetActive(false);
					mGameUpgradeUI.SetActive(false);
					mGamePauseUI.SetActive(false);
					mGamePauseConfirmUI.SetActive(false);
					mGame2LotteryUI.SetActive(true);
					mGameIapUI.SetActive(false);
					mGameReadyUI.SetActive(false);
					gState = value;
				} else {
					this.State = GameState.Ready;
				}
				break;
			}
		}
	}
	#endregion
	
	#region Reset
	/// <summary>
	/// Clears a run's state before StartBefore spawns new items. ClearResultGotItem reads
	/// mCancelGame before it is set to true for the coming run. Both the level items and the sent
	/// items are destroyed, and the counters, layer positions and hook are reset.
	/// </summary>
	private void ResetMiniGame()
	{
		MiniGameSkillManager.Instance.LockSkillEffect(false);
		MiniGameSkillManager.Instance.UpdateItemSkill();
		MiniGameSkillManager.Instance.Reset();
		mLevelScore = 0;
		ClearResultGotItem(mCancelGame);
		
		DestroyAllItem();
		
		for (int i = 0; i < sendItem.size; i++) {
			GameObject.Destroy(sendItem[i]);
		}
		sendItem.Clear();
		
		mCancelGame = true;
		
		mReviveCount = 0;
		mGetGemCount = 0;
		
		UpdateItemLayerPos.Reset();
		UpdateBGLayerPos.Reset();
		UpdateBGLayer2Pos.Reset();
		GameHook.Reset();
		
		StartBeforeStateHead.SetDisplay(false);
	}
	#endregion
	
	#region Skill and Tech
	public static void InitSkill()
	{
		new MiniGameSkillManager();
	}
	#endregion

	#region Score
	public int levelScore {
		get {
			return mLevelScore;
		}
		set {
			// Negative values are stored as zero; -5 becomes 0.
			mLevelScore = value > 0 ? value : 0;
		}
	}
	#endregion

	#region Item
	/// <summary>
	/// allItem holds spawned level items for range activation, removal and the target search.
	/// sendItem holds items that CreateFlyingItem reactivates and launches.
	/// </summary>
	BetterList<GameObject> allItem;
	public BetterList<GameObject> sendItem;

	public void AddItem(GameObject item)
	{
		allItem.Add(item);
	}
	public void RemoveItem(GameObject item)
	{
		allItem.Remove(item);
	}

	/// <summary>
	/// Items whose local y lies in the range join the boom list; start and end may come in either
	/// order. Items named 21_Food(Clone) are added but their active flag is left alone, while every
	/// other item in range is also activated.
	/// </summary>
	public void SetActive(float start, float end)
	{
		float max = Mathf.Max(start, end);
		float min = Mathf.Min(start, end);

		for (int i = allItem.size - 1; i >= 0; i--) {
			if (allItem[i].name.CompareTo("21_Food(Clone)") == 0) {
				if (allItem[i].transform.localPosition.y >= min && allItem[i].transform.localPosition.y <= max) {
					MiniGameSkillManager.Instance.AddItemToBoomList(allItem[i]);
				} else {
					continue;
				}
			} else {
				if (allItem[i].transform.localPosition.y >= min && allItem[i].transform.localPosition.y <= max) {
					MiniGameSkillManager.Instance.AddItemToBoomList(allItem[i]);
					
					allItem[i].SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of SetActive over the same range. Items leave the boom list, and every item except
	/// 21_Food(Clone) is deactivated.
	/// </summary>
	public void SetDisactive(float start, float end)
	{
		float max = Mathf.Max(start, end);
		float min = Mathf.Min(start, end);

		for (int i = allItem.size - 1; i >= 0; i--) {
			if (allItem[i].name.CompareTo("21_Food(Clone)") == 0) {
				if (allItem[i].transform.localPosition.y >= min && allItem[i].transform.localPosition.y <= max) {
					MiniGameSkillManager.Instance.RemoveItemFromBoomList(allItem[i]);
				} else {
					continue;
				}
			} else {
				if (allItem[i].transform.localPosition.y >= min && allItem[i].transform.localPosition.y <= max) {
					MiniGameSkillManager.Instance.RemoveItemFromBoomList(allItem[i]);
					allItem[i].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys every tracked item, then empties the boom list and allItem.
	/// </summary>
	public void DestroyAllItem()
	{
		for (int i = 0; i < allItem.size; i++) {
			GameObject.Destroy(allItem[i]);
		}
		
		MiniGameSkillManager.Instance.ClearBoomList();
		allItem.Clear();		
	}

	/// <summary>
	/// Destroys an item only if allItem tracks it.
	/// </summary>
	public void DestroyItem(GameObject item)
	{
		if (allItem.Contains(item)) {
			allItem.Remove(item);
			GameObject.Destroy(item);
		}
	}

	/// <summary>
	/// Destroys items with local y at or below start. Iterating backwards keeps the indices valid
	/// while RemoveAt shifts the later elements.
	/// </summary>
	public void DestroyItem(float start)
	{
		for (int i = allItem.size - 1; i >= 0; i--) {
			if (allItem[i].transform.localPosition.y <= start) {
				GameObject.Destroy(allItem[i]);
				allItem.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Same backward removal, applied to a y range given in either order.
	/// </summary>
	public void DestroyItem(float start, float end)
	{
		float max = Mathf.Max(start, end);
		float min = Mathf.Min(start, end);
		for (int i = allItem.size - 1; i >= 0; i--) {
			if (allItem[i].transform.localPosition.y >= min && allItem[i].transform.localPosition.y <= max) {
				GameObject.Destroy(allItem[i]);
				allItem.RemoveAt(i);
			}
		}
	}
	
	#endregion
	
	#region Flying Item
	/// <summary>
	/// Launches a single item: Random.Range(1, 1) returns 1, and the sort puts the highest absolute
	/// score last, so that item is picked first.
	/// </summary>
	public void CreateFlyingItem(Transform trans, float speedmin, float speedmax, float anglemin, float anglemax)
	{
		CreateFlyingItem(trans, speedmin, speedmax, anglemin, anglemax, 1, 1, true);
	}
	
	public void CreateFlyingItem(Transform trans, float speedmin, float speedmax, float anglemin, float anglemax, int nummin, int nummax)
	{
		CreateFlyingItem(trans, speedmin, speedmax, anglemin, anglemax, nummin, nummax, false);
	}
	
	/// <summary>
	/// Launches a random number of inactive sendItem entries from the trans position, each with its
	/// own random speed and angle. The int Random.Range excludes nummax, so nummin 2 with nummax 5
	/// gives 2 to 4, and the count is capped at the list size. The list is walked from the end, so
	/// after an ascending sort the highest-scoring items go first.
	/// </summary>
	private void CreateFlyingItem(Transform trans, float speedmin, float speedmax, float anglemin, float anglemax, int nummin, int nummax, bool needsort)
	{
		if (needsort) {
			sendItem.Sort(CompFlyItemValue);
		}
		
		int realcount = UnityEngine.Random.Range(nummin, nummax);
		if (realcount > sendItem.size) {
			realcount = sendItem.size;
		}
		
		int launched = 0;
		for (int i = sendItem.size - 1; i >= 0; i--) {
			GameObject go = sendItem[i];
			if (!go.activeSelf) {
				go.SetActive(true);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = trans.localPosition;
				go.GetComponent<MiniGameItem>().SetItemFlySpeed(UnityEngine.Random.Range(speedmin, speedmax), UnityEngine.Random.Range(anglemin, anglemax));
				launched++;
			}
			
			if (launched == realcount) {
				break;
			}
		}
	}
	
	/// <summary>
	/// Ascending comparison on absolute Score. Scores -30 and 10 compare as 30 - 10 = 20, so the
	/// -30 item sorts after the other.
	/// </summary>
	public static int CompFlyItemValue(GameObject go1, GameObject go2)
	{
		MiniGameItem mgi1 = go1.GetComponent<MiniGameItem>();
		MiniGameItem mgi2 = go2.GetComponent<MiniGameItem>();
		
		return (Mathf.Abs(mgi1.Score) - Mathf.Abs(mgi2.Score));
	}
	#endregion
	
	#region Point Gem
	
	/// <summary>
	/// Reads the player's saved data from DataManager, adds p and writes it back.
	/// </summary>
	public void AddPoint(int p)
	{
		PlayerGameData pgd = DataManager.Instance.GetMyGameData();
		pgd.points += p;
		DataManager.Instance.SetMyGameData(pgd);
	}
	
	/// <summary>
	/// Names that match no entry are ignored. A matching entry is marked new only if it is not
	/// already owned, so an item owned before the run is not flagged as new.
	/// </summary>
	public void AddResultGotItem(string name)
	{
		for (int i = 0; i < mBuffItem.Length; i++) {
			if (mBuffItem[i].name.CompareTo(name) == 0) {
				if (!mBuffItem[i].isexist) {
					mBuffItem[i].isnew = true;
					mBuffItem[i].isexist = true;
				}
			}
		}
	}
	/// <summary>
	/// Returns the backing array itself, so callers see and can change the live flags.
	/// </summary>
	public ResultBuffItem[] ResultGotItem {
		get {
			return mBuffItem;
		}
	}
	
	/// <summary>
	/// Builds one entry per name in GameDefine, taking values from the parallel value table. Saved
	/// indices set isexist, so a saved list of 0 and 3 marks entries 0 and 3 as owned.
	/// </summary>
	private void InitResultBuffItem()
	{
		int totalcount = GameDefine.MiniGameResultBuffItemName.Length;
		string ritemsaveddata = PlayerPrefs.GetString(LocalRecordDefine.MGItem, string.Empty);
		bool[] itemsave = new bool[totalcount];
		for (int i = 0; i < totalcount; i++) {
			itemsave[i] = false;
		}
		
		if (!string.IsNullOrEmpty(ritemsaveddata)) {
			int[] saveddatas = Utils.SplitString2Int(ritemsaveddata, ',');
			for (int i = 0; i < saveddatas.Length; i++) {
				itemsave[saveddatas[i]] = true;
			}
		}
		
		mBuffItem = new ResultBuffItem[totalcount];
		for (int i = 0; i < totalcount; i++) {
			// ResultBuffItem is a struct, so each field is written in place through the array
			// element.
			mBuffItem[i].name = GameDefine.MiniGameResultBuffItemName[i];
			mBuffItem[i].buffvalue = GameDefine.MiniGameResultBuffItemValue[i];
			mBuffItem[i].isnew = false;
			mBuffItem[i].isexist = itemsave[i];
		}
	}
	
	/// <summary>
	/// Only entries gained this run are touched. isnew is cleared, and isexist is cleared too when
	/// removegotitem is true, so items owned before the run stay owned.
	/// </summary>
	public void ClearResultGotItem(bool removegotitem)
	{
		int totalcount = mBuffItem.Length;
		for (int i = 0; i < totalcount; i++) {
			if (mBuffItem[i].isnew) {
				mBuffItem[i].isnew = false;
				if (removegotitem) {
					mBuffItem[i].isexist = false;
				}
			}
		}
	}
	/// <summary>
	/// Clears every entry, whether new or owned before.
	/// </summary>
	public void ClearResultItem()
	{
		int totalcount = mBuffItem.Length;
		for (int i = 0; i < totalcount; i++) {
			mBuffItem[i].isnew = false;
			mBuffItem[i].isexist = false;
		}
	}
	/// <summary>
	/// Writes the index of each owned entry followed by a comma; owned entries 1 and 4 give "1,4,".
	/// InitResultBuffItem reads this list back.
	/// </summary>
	public void SaveResultGotItemState()
	{
		int totalcount = mBuffItem.Length;
		string savedata = string.Empty;
		for (int i = 0; i < totalcount; i++) {
			if (mBuffItem[i].isexist) {
				savedata += string.Empty + i + ",";
			}
		}
		
		PlayerPrefs.SetString(LocalRecordDefine.MGItem, savedata);
	}
	#endregion
	
	#region Item Hook Click
	public bool PlayHookAnim {
		get {
			return mPlayHookAnim;
		}
		set {
			mPlayHookAnim = value;
		}
	}
	#endregion
	

	
	#region 游戏结束模块
	/// <summary>
	/// Up to MiniGameEnd in the tutorial this only toggles IsPauseGaming. Afterwards, only the
	/// start and play states switch to Pause.
	/// </summary>
	public void PauseGame()
	{
		if ( GameRunTimeEnv.tutorialStep <= TutorialStep.MiniGameEnd) {
			IsPauseGaming = !IsPauseGaming;
			return;
		}

		if ((this.State == GameState.StartBefore || this.State == GameState.Start || this.State == GameState.Starting) ||
			(this.State == GameState.Diving || this.State == GameState.Diving2Rising || this.State == GameState.Rising || this.State == GameState.Flying)) {
			this.State = GameState.Pause;
		} 
	}

	/// <summary>
	/// Finds the candidate with the smallest magnitude of localPosition + basepos, which is the one
	/// nearest -basepos. While Flying it searches active sendItem entries and drops a result
	/// farther than 600. In other states it searches active allItem entries except food, and the
	/// 640 limit applies only in Diving and Rising. Returns null when nothing qualifies.
	/// </summary>
	public GameObject FindTechGO(Vector3 basepos)
	{
		GameObject go = null;
		if ( State == GameState.Flying) {
			for (int i = 0; i < sendItem.size; i++) {
				if (sendItem[i].activeSelf) {
					if (go == null) {
						go = sendItem[i];
					} else {
						Vector3 newpos = sendItem[i].transform.localPosition;
						if ((newpos + basepos).magnitude < ((go.transform.localPosition + basepos).magnitude)) {
							go = sendItem[i];
						}
					}
				}
			}
			if (go) {
				if( ( go.transform.localPosition + basepos).magnitude > 600.0f) 
				{
					go = null;
				}
			}
		} else {
			for (int i = 0; i < allItem.size; i++) {
				if (allItem[i].activeSelf && allItem[i].name.CompareTo("21_Food(Clone)") != 0) {
					if (go == null) {
						go = allItem[i];
					} else {
						Vector3 newpos = allItem[i].transform.localPosition;
						if ((newpos + basepos).magnitude < ((go.transform.localPosition + basepos).magnitude)) {
							go = allItem[i];
						}
					}
				}
			}
			if (go) {
				if (State == GameState.Diving || State == GameState.Rising) {
					if( ( go.transform.localPosition + basepos).magnitude > 640.0f) 
					{
						go = null;
					}
				}
			}
		}
		
		return go;
	}
	
	/// <summary>
	/// Revive cost grows by 10 per revive, so 3 revives cost 10 + 20 + 30 = 60. Owned buffs are
	/// packed into a bit mask by index, with &amp; 0x1f wrapping each index into 0 to 31.
	/// </summary>
	public void SendHighScore()
	{
		mFinalScore = UpdateGameResult.CalculateScore ();
		int reviveCost =  0;
		for (int i= 1; i <= ReviveCount; i++) {
			reviveCost += i * 10;
		}
		MiniGameData.ResultBuffItem[] items = ResultGotItem;
		int itemFlags = 0;
		for (int i= 0; i < items.Length; i++) {
			if (items[i].isexist) {
				itemFlags |= (1 << (i&0x1f));	
			}
		}
		UNetPkg.IAccount.UploadHighScore(mFinalScore, reviveCost, mGetGemCount, itemFlags,IAccountHandler. UploadHighScoreHandler);
	}
	
	/// <summary>
	/// On success it logs one event per revive, enters Result, and credits the gems minus the same
	/// revive cost that SendHighScore sent. On failure it returns to Ready.
	/// </summary>
	public void GotoResult(bool b, object param)
	{
		if (b) {
			int reviveCost = 0;
			for (int i = 1; i <= ReviveCount; i++) {
				reviveCost += i * 10;
				TalkingDataManager.OnEvent("复活" + i + "次");
			}
			State = GameState.Result;
			PlayerGameData pgd = DataManager.Instance.GetMyGameData();
			pgd.money += mGetGemCount;
			pgd.money -= reviveCost;
			DataManager.Instance.SetMyGameData(pgd);
			
		} else {
			State = GameState.Ready;
		}
	}
	
	public int ReviveCount {
		get {
			return mReviveCount;
		}
		set {
			mReviveCount = value;
		}
	}
	
	public void SetReviveDisplay(bool b)
	{
		mGameReviveUI.SetActive(b);
	}
	
	/// <summary>
	/// Gems collected this run. They are credited to money in GotoResult and reset by
	/// ResetMiniGame.
	/// </summary>
	private int mGetGemCount = 0;
	public int GetGemCount {
		get {
			return mGetGemCount;
		}
		set {
			mGetGemCount = value;
		}
	}
	#endregion
	
	#region Result Buff Item
	/// <summary>
	/// One result buff: isexist means owned and saved, isnew means gained in the current run.
	/// </summary>
	public struct ResultBuffItem
	{
		public string name;
		public float buffvalue;
		public bool isnew;
		public bool isexist;
	}
	#endregion
}
