/*
 * A catchable item with two behaviours chosen by MiniGameData.State. In the dive states (Starting,
 * Diving, Diving2Rising, Rising) it patrols sideways in Normal or Sine motion, and a "Head"
 * contact either scores and destroys it or catches it. A caught item moves into mgd.sendItem,
 * plays its scale tween, is lerped to the hook, and is hidden by Disable when the tween ends. In
 * Flying it moves ballistically from SetItemFlySpeed, bounces off the side walls, spins, and is
 * destroyed if it falls below the screen. Touch or angel attacks wear down its life, and at zero
 * it scores, shows its burst effect and spawns more flying items. Update does nothing until
 * SetItemData sets mInit.
 */
using UnityEngine;
using UNetPkg;

public class MiniGameItem : MonoBehaviour
{
	public AudioClip GotItemSound;
	public AudioClip DestroySound;
	public bool UseFlip = false;

	/// <summary>
	/// Three collider presets swapped in by state; they currently hold identical values, so the
	/// swap has no visible effect unless one is changed.
	/// </summary>
	private static Vector3 DownBCSize = new Vector3(1f, 1f, 50f);
	private static Vector3 DownBCPos = new Vector3(0f, 0f, 0f);
	private static Vector3 UpBCSize = new Vector3(1f, 1f, 50f);
	private static Vector3 UpBCPos = new Vector3(0f, 0f, 0f);
	private static Vector3 FlyBCSize = new Vector3(1f, 1f, 50f);
	private static Vector3 FlyBCPos = new Vector3(0f, 0f, 0f);

	private static float MoveLeftMax = -GameDefine.CAMERA_HALF_WIDTH + 30.0f;
	private static float MoveRightMax = GameDefine.CAMERA_HALF_WIDTH - 30.0f;
	/// <summary>
	/// A hit radius in screen pixels, compared with the distance from mgd.AttackPos to the item's
	/// screen position.
	/// </summary>
	private static float TouchSize = 90.0f;
	/// <summary>
	/// Added to mFlySpeed.y every Flying frame, so upward speed decays and then turns into a fall.
	/// </summary>
	private static float FlyAcc = -250.0f;

	private static int AngleSpeedMin = 60;
	private static int AngleSpeedMax = 90;

	private static float MoveSinSpeedFactor = 0.3f;

	/// <summary>
	/// These bounds are handed to mgd.CreateFlyingItem when a flying item is destroyed.
	/// DestroyItemTime delays removal of the object so the burst effect can play first.
	/// </summary>
	private static float CreateItemSpeedMin = 500f;
	private static float CreateItemSpeedMax = 505f;
	private static float CreateItemAngleMin = 20f;
	private static float CreateItemAngleMax = 160f;
	private static int CreateItemNumMin = 3;
	private static int CreateItemNumMax = 6;
	private static float DestroyItemTime = 2.0f;

	private bool mInit;
	/// <summary>
	/// Re-armed on any frame with no attack active and cleared after a non-lethal hit, so one
	/// sustained attack removes only one life.
	/// </summary>
	private bool mCanBeAttacked;
	private TweenScale mTS;

	/// <summary>
	/// Stays -1 until SetItemData. Start keeps the object active only if mId is 21 by then.
	/// </summary>
	private int mId = -1;
	private int mScore;
	private int mLife;
	private MGItemMoveType mMoveType;
	private float mSpeed;
	private int mAngleSpeed;
	private float mAngle;
	private float mRotateSpeed;
	private GameObject mGO;
	private Transform mTrans;
	private Vector3 mFlySpeed = Vector3.zero;
	private BoxCollider mBC;
	private MiniGameData mgd;
	private GameObject mEff;
	private Transform mSprite;
	private Camera myCam;
	private GameObject flare;
	private GameObject mSpecialEff;

	private bool mPulling;

	public int ID { get { return mId; } }
	public int Score { get { return mScore; } }

	/// <summary>
	/// The parent passed to SetItemData. Its localPosition plus the item's own gives the height
	/// tested against the camera's vertical range for angel attacks.
	/// </summary>
	private Transform mBaseTrans;

	void Start()
	{
		mGO = gameObject;
		mTrans = transform;
		mBC = GetComponent<BoxCollider>();
		mgd = MiniGameData.Instance;

		mTS = GetComponent<TweenScale>();
		mTS.enabled = false;
		// Ties the caught-item sequence together: when the scale tween finishes, Disable hides the
		// object and ends the pull.
		EventDelegate.Add(mTS.onFinished, Disable);

		if(mId != 21) mGO.SetActive(false);

		// Children are found by exact name. The destroy paths call SetActive on mEff and mSprite,
		// so "Bding(Clone)" and "Food" must both exist, while "rarity1" and the flare are
		// optional.
		foreach (Transform child in mTrans)
		{
			if (child.name.CompareTo("Bding(Clone)") == 0)
			{
				mEff = child.gameObject;
				mEff.transform.localPosition = new Vector3(0f, 0f, -20f);
			}
			else if (child.name.CompareTo("Food") == 0)
			{
				mSprite = child;
				if (child.childCount > 0) flare = child.GetChild(0).gameObject;
			}
			else if (child.name.CompareTo("rarity1") == 0)
			{
				mSpecialEff = child.gameObject;
			}

		}

		myCam = GameObject.Find("GameCamera").GetComponent<Camera>();
	}
	
	public void Disable(){
    	mPulling = false;
		mGO.SetActive(false);
    }
	
	void Update()
	{
		if (mInit)
		{
			if (mgd.State == GameState.Flying)
			{
				// The Rigidbody added in the dive states is removed when the item enters Flying.
				if (mGO.rigidbody)
					Destroy(mGO.rigidbody);
				mBC.size = FlyBCSize;
				mBC.center = FlyBCPos;
				//计算垂直向上的速度（受重力影响）
				mFlySpeed.y += FlyAcc * Time.deltaTime;
				Vector3 moveSpeed = mFlySpeed * Time.deltaTime;
				Vector3 tempPosi = mTrans.localPosition;
				tempPosi.x += moveSpeed.x;
				tempPosi.y += moveSpeed.y;
				// Overshoot past a side wall is mirrored back inside. If CAMERA_WIDTH is twice the
				// half-width, for example 800 and 400, then x = -410 becomes -390.
				if (tempPosi.x < -GameDefine.CAMERA_HALF_WIDTH)
				{
					tempPosi.x = -GameDefine.CAMERA_WIDTH - tempPosi.x;
					mFlySpeed.x *= -1;
					if (UseFlip)
						mTrans.localEulerAngles += new Vector3(0f, 180f, 0f);
				}
				else if (tempPosi.x > GameDefine.CAMERA_HALF_WIDTH)
				{
					tempPosi.x = GameDefine.CAMERA_WIDTH - tempPosi.x;
					mFlySpeed.x *= -1;
					if (UseFlip)
						mTrans.localEulerAngles += new Vector3(0f, 180f, 0f);
				}
				// Falling below the screen removes the item from sendItem and destroys it. Destroy
				// takes effect only at the end of the frame, so the lines below still run this
				// frame.
				if (tempPosi.y < -GameDefine.CAMERA_HALF_HEIGHT)
				{
					mgd.sendItem.Remove(mGO);
					Destroy(mGO);
				}
				else
				{
					mTrans.localPosition = tempPosi;
				}
				mTrans.localEulerAngles += new Vector3(0f, 0f, mRotateSpeed * Time.deltaTime);

				Vector3 tVector = mTrans.localPosition + mBaseTrans.localPosition;
				// A touch attack (needAttack) needs the touch within TouchSize. An angel attack
				// hits every item whose combined height is on screen, wherever the touch is.
				if (mgd.needAttack || (mgd.angelAttack && tVector.y < GameDefine.CAMERA_HALF_HEIGHT && tVector.y > -GameDefine.CAMERA_HALF_HEIGHT))
				{
					if (mCanBeAttacked)
					{
						Vector2 touchPos = mgd.AttackPos;
						Vector3 itemPos = myCam.WorldToScreenPoint(mTrans.position);
						touchPos.x -= itemPos.x;
						touchPos.y -= itemPos.y;
						if (touchPos.magnitude <= TouchSize || (mgd.angelAttack && tVector.y < GameDefine.CAMERA_HALF_HEIGHT && tVector.y > -GameDefine.CAMERA_HALF_HEIGHT))
						{
							// Items whose life is already 0 ignore further hits.
							if (mLife > 0)
							{
								mLife--;
								if (mLife == 0)
								{
									mgd.levelScore += mScore;
									mgd.sendItem.Remove(mGO);
									
									if(flare) Destroy(flare);
									// The flare goes at once, and the sprite, special effect and
									// collider are switched off, so only the burst effect shows
									// during the 2-second delay before removal.
									Destroy(mGO, DestroyItemTime);
									GameHook.PlayItemSoundEff(DestroySound);
									
									mgd.AddResultGotItem(mGO.name);
									mEff.SetActive(true);
									mSprite.gameObject.SetActive(false);
									if (mSpecialEff != null)
									{
										mSpecialEff.SetActive(false);
									}
									mBC.enabled = false;
									mgd.CreateFlyingItem(mTrans, CreateItemSpeedMin, CreateItemSpeedMax, CreateItemAngleMin, CreateItemAngleMax,
										CreateItemNumMin, CreateItemNumMax);
									MiniGameTech.Instance.SetTechFlyNext();
								}
								else
								{
									mCanBeAttacked = false;
									// A non-lethal hit knocks the item upward at 800 units per
									// second, keeps its sideways speed, and disarms it until the
									// attack ends.
									mFlySpeed.y = 800f;
								}
							}
						}
					}
				}
				else
				{
					mCanBeAttacked = true;
				}
			}
			else if (mgd.State == GameState.Diving || 
				mgd.State == GameState.Diving2Rising || 
				mgd.State == GameState.Rising || 
				mgd.State == GameState.Starting)
			{
				if (mgd.IsPauseGaming)
					return;
				
				if (!mGO.rigidbody)
				{
					Rigidbody body = mGO.AddComponent("Rigidbody") as Rigidbody;
					body.useGravity = false;
				}
				// Rising uses the Up collider preset; Starting, Diving and Diving2Rising use the
				// Down preset.
				if (mgd.State == GameState.Rising)
				{
					mBC.size = UpBCSize;
					mBC.center = UpBCPos;
				}
				else
				{
					mBC.size = DownBCSize;
					mBC.center = DownBCPos;
				}
				if (mPulling)
				{
					// Set true when caught in OnTriggerEnter and cleared by Disable. Each frame
					// covers 30% of the remaining gap to the hook.
					mTrans.position = Vector3.Lerp(mTrans.position, GameHook.HookPos, 0.3f);
				}
				else
				{
					if (mMoveType != MGItemMoveType.None)
					{
						if (mSpeed != 0)
						{
							Vector3 tempPosition = mTrans.localPosition;
							switch (mMoveType)
							{
								case MGItemMoveType.Normal:
									// move x
									tempPosition.x += mSpeed * Time.deltaTime;
									break;
								case MGItemMoveType.Sine:
									// move x and y
									tempPosition.x += mSpeed * Time.deltaTime;
									// The vertical step is mSpeed times the sine of mAngle times
									// 0.3, so it flips sign whenever mSpeed does. For example, at
									// speed 400 and mAngle 90 the item rises 120 units per second.
									// mAngle grows by mAngleSpeed degrees per second.
									tempPosition.y += mSpeed * Time.deltaTime * Mathf.Sin(mAngle * GameDefine.ANGLE_DEG2RAD) * MoveSinSpeedFactor;
									mAngle += mAngleSpeed * Time.deltaTime;
									break;
							}
							if (tempPosition.x < MoveLeftMax)
							{
								tempPosition.x = MoveLeftMax;
								mSpeed *= -1;
								// Reversal always happens at the limits, but the item is mirrored
								// only when UseFlip is set.
								if (UseFlip)
									mTrans.localEulerAngles += new Vector3(0f, 180f, 0f);
							}
							else if (tempPosition.x > MoveRightMax)
							{
								tempPosition.x = MoveRightMax;
								mSpeed *= -1;
								if (UseFlip)
									mTrans.localEulerAngles += new Vector3(0f, 180f, 0f);
							}
							mTrans.localPosition = tempPosition;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies id, score and life from the server data and sets the initial facing when UseFlip is
	/// set. For Sine motion it rolls an integer angular speed from 60 to 89, since the integer
	/// Random.Range excludes its maximum. Setting mInit last lets Update start moving the item.
	/// </summary>
	public void SetItemData(SGameItem data, MGItemMoveType movetype, float speed, Transform parent)
	{
		mId = data.id;
		mScore = data.score;
		mLife = data.life;
		mMoveType = movetype;
		mSpeed = speed;
		if (UseFlip)
		{
			if (speed < 0)
			{
				transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			}
			else
			{
				transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
		}
		if (mMoveType == MGItemMoveType.Sine)
		{
			mAngleSpeed = Random.Range(AngleSpeedMin, AngleSpeedMax);
		}
		mBaseTrans = parent;
		mInit = true;
	}

	/// <summary>
	/// Converts polar to Cartesian, with the angle in degrees from +x. Speed 500 at 90 gives (0,
	/// 500), straight up; at 20 it gives about (470, 171). The spin is an integer from 75 to 179
	/// degrees per second.
	/// </summary>
	public void SetItemFlySpeed(float speed, float angle)
	{
		mFlySpeed.x = speed * Mathf.Cos(angle * GameDefine.ANGLE_DEG2RAD);
		mFlySpeed.y = speed * Mathf.Sin(angle * GameDefine.ANGLE_DEG2RAD);
		mRotateSpeed = Random.Range(75, 180);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.name.CompareTo("Head") == 0)
		{
			switch (mgd.State)
			{
				// During Starting a contact always scores and destroys the item.
				case GameState.Starting:
					mgd.levelScore += mScore;
					mgd.DestroyItem(mGO);
					GameHook.PlayItemSoundEff(DestroySound);
					mgd.AddResultGotItem(mGO.name);
					MiniGameSkillManager.Instance.RemoveItemFromBoomList(mGO);
					break;
				case GameState.Diving:
					// In Diving the item is scored and destroyed if acceleration is active, or if
					// UseProtect returns true, which also plays the hurt effect. Otherwise it is
					// caught, and the game switches to Diving2Rising.
					if (MiniGameSkillManager.Instance.IsAccing)
					{
						mgd.levelScore += mScore;
						mgd.DestroyItem(mGO);
						GameHook.PlayItemSoundEff(DestroySound);
						mgd.AddResultGotItem(mGO.name);
						MiniGameSkillManager.Instance.RemoveItemFromBoomList(mGO);
					}
					else if (MiniGameSkillManager.Instance.UseProtect())
					{
						mgd.levelScore += mScore;
						mgd.DestroyItem(mGO);
						GameHook.PlayItemSoundEff(DestroySound);
						mgd.AddResultGotItem(mGO.name);
						MiniGameSkillManager.Instance.RemoveItemFromBoomList(mGO);
						GameHook.PlayHurt();
					}
					else
					{
						mgd.State = GameState.Diving2Rising;
						mgd.RemoveItem(mGO);
						mgd.sendItem.Add(mGO);
						GameHook.PlayItemSoundEff(GotItemSound);
						MiniGameSkillManager.Instance.RemoveItemFromBoomList(mGO);
						mTS.Play();
						mPulling = true;
					}
					break;
				// In Rising a catch keeps the current state and sets PlayHookAnim.
				case GameState.Rising:
					mgd.RemoveItem(mGO);
					mgd.sendItem.Add(mGO);
					mgd.PlayHookAnim = true;
					mTS.Play();
					GameHook.PlayItemSoundEff(GotItemSound);
					mTS.Play();
					mPulling = true;
					break;
				case GameState.Diving2Rising:
					mgd.RemoveItem(mGO);
					mgd.sendItem.Add(mGO);
					GameHook.PlayItemSoundEff(GotItemSound);
					MiniGameSkillManager.Instance.RemoveItemFromBoomList(mGO);
					mTS.Play();
					mPulling = true;
					break;
			}
		}
	}

	/// <summary>
	/// Scores and bursts the item as a lethal flying hit does, but also removes it from mgd's item
	/// list and spawns no flying items.
	/// </summary>
	public void ProtectBoomSelf()
	{
		mgd.levelScore += mScore;
		mgd.RemoveItem(mGO);
		mgd.sendItem.Remove(mGO);

		if(flare) Destroy(flare);
		Destroy(mGO, DestroyItemTime);
		GameHook.PlayItemSoundEff(DestroySound);
		mgd.AddResultGotItem(mGO.name);
		mEff.SetActive(true);
		mSprite.gameObject.SetActive(false);
		if (mSpecialEff != null)
		{
			mSpecialEff.SetActive(false);
		}
		mBC.enabled = false;
	}
}
