/*
 * Drives the hook's head sprite through a mini-game round. Each frame, Update reads the shared
 * MiniGameData state and steps a private sub-state counter (0, 1, 4, 5, 6, 7, 8), so that each
 * phase's one-time setup runs once. Device tilt steers the hook sideways, the dive and rise move
 * it between fixed Y limits, and its world position is published in the static HookPos. Shield
 * objects are toggled from the skill manager's protect count. Static helpers reach the last
 * started instance for resets and hurt flashes, and they share a pool of audio sources for sound
 * effects.
 */
using UnityEngine;

public class GameHook : MonoBehaviour
{
    /// <summary>
    /// Row index into both sprite tables below, so it must stay within 0 to 4.
    /// </summary>
    public static int ElfLV = 0;
    public static Vector3 HookPos = Vector3.zero;

    public enum elf_sprite_state 
    {
        Stand = 0,
        Jump = 1,
        Fall = 2,
        Diving = 3,
        Rising = 4,
        Count
    }

    /// <summary>
    /// Rows are levels and columns follow the elf_sprite_state order, so column 3 (Diving) at ElfLV
    /// 2 yields "lv2".
    /// </summary>
    static string[,] elf_sprite_name = new string[,]{
                                                  {"lv0_x_1", "lv0_x_2", "lv0_x_3", "lv0", "lv0_s_1"}, 
                                                  {"lv1_x_1", "lv1_x_2", "lv1_x_3", "lv1", "lv1_s_1"}, 
                                                  {"lv2_x_1", "lv2_x_2", "lv2_x_3", "lv2", "lv2_s_1"}, 
                                                  {"lv3_x_1", "lv3_x_2", "lv3_x_3", "lv3", "lv3_s_1"}, 
                                                  {"lv5_x_1", "lv5_x_2", "lv5_x_3", "lv5", "lv5_s_1"}
                                                  };

    /// <summary>
    /// Frame-name prefixes for the level's hook animation, indexed by ElfLV like the rows above.
    /// </summary>
    static string[] elf_sprite_nameprefix = new string[]{"lv0_s_", "lv1_s_", "lv2_s_", "lv3_s_", "lv5_s_"};

    /// <summary>
    /// Local Y limits of the trip: the dive holds at DownPos and the rise heads for UpPos. The
    /// revive progress is measured across the 1150 units between them.
    /// </summary>
    public static float DownPos = 550.0f;
    static float UpPos = -600.0f;
    static Vector3 StartPos = new Vector3(0, 45, 0);

    public GameObject ProtectL;
    public GameObject ProtectH;
    public AudioClip ProtectLS;
    public AudioClip ProtectHS;
	
	static AudioClip sProtectLS;
	static AudioClip sProtectHS;

    MiniGameData mgd;
    Transform mTrans;
    GameObject mHead;
    UISprite mHeadSprite;
    BoxCollider mHeadCol;
    GameObject mLine;
    /// <summary>
    /// Last accepted accelerometer reading. It only changes when the tilt turns by more than one
    /// degree, which keeps tiny shakes from moving the hook.
    /// </summary>
    Vector3 mLastAcc = Vector3.zero; 
    /// <summary>
    /// Phase counter: 0 idle, 1 placed for the start, 4 diving, 5 and 6 during the turn, 7 rising,
    /// 8 flying. Each value gates one-time setup in Update.
    /// </summary>
    int mSubState = 0;

    UISpriteAnimation mHeadAnim;
    Transform mHeadTrans;
    
    Camera myCam;
    
    void Start()
    {
		InitAS(this.gameObject);
        mgd = MiniGameData.Instance;
        mTrans = this.transform;
        // Children named Head and Line must exist; the lines below dereference mHead and throw
        // otherwise.
        foreach (Transform e in mTrans)
        {
            if (e.name.CompareTo("Head") == 0)
            {
                mHead = e.gameObject;
            }
            else if (e.name.CompareTo("Line") == 0)
            {
                mLine = e.gameObject;
            }
        }
        // The head's first child carries both the sprite and its frame animation. The animation
        // starts disabled so the still sprite shows.
        mHeadSprite = mHead.transform.GetChild(0).GetComponent<UISprite>();
        mHeadCol = mHead.GetComponent<BoxCollider>();
        mHurt = mHead.GetComponent<TweenColor>();
        mHurt.enabled = false;
        
        mHeadTrans = mHead.transform;
        mHeadAnim = mHeadTrans.GetChild(0).GetComponent<UISpriteAnimation>();
        mHeadAnim.enabled = false;
        
        // A camera object named GameCamera must be in the scene, or this line throws.
        myCam = GameObject.Find("GameCamera").GetComponent<Camera>();
        mInstance = this;
    }
    
    void Update()
    {
        if (mgd.State == GameState.StartBefore)
        {
            // Sub-state 0 runs this setup once per round: the head is hidden and cannot be hit,
            // the line is active but transparent, and the hook returns to StartPos.
            if (mSubState == 0)
            {
                mHeadSprite.enabled = false;
                SetElfSprite((int)elf_sprite_state.Stand);
                mHeadSprite.alpha = 1;
                mHeadCol.enabled = false;
                mLine.SetActive(true);
                mLine.GetComponent<UISprite>().alpha = 0;
				mTrans.localPosition = StartPos;
                mSubState = 1;
            }
        }
        else if (mgd.State == GameState.Start)
		{
			mHeadSprite.enabled = true;
			mHeadCol.enabled = true;
		}
		else if (mgd.State == GameState.Starting)
		{
			// Tilt steering: x is clamped to ±0.5 and doubled, so full tilt maps to
			// ±CAMERA_HALF_WIDTH. For example, x 0.8 clamps to 0.5 and targets CAMERA_HALF_WIDTH.
			// Each frame covers 20% of the remaining gap.
			Vector3 curAcc = Input.acceleration;
			if (Vector3.Angle(mLastAcc, curAcc) > 1)
			{
				mLastAcc = curAcc;
			}
			float factor_x = mLastAcc.x;
			if (factor_x > 0.5f)
			{
				factor_x = 0.5f;
			}
			else if (factor_x < -0.5f)
			{
				factor_x = -0.5f;
			}

			Vector3 toPos = mTrans.localPosition;
			toPos.x = GameDefine.CAMERA_HALF_WIDTH * factor_x * 2;
			mTrans.localPosition = Vector3.Lerp(mTrans.localPosition, toPos, 0.2f);
		}
        else if (mgd.State == GameState.Diving || mgd.State == GameState.Rising)
        {
            // Entering the dive from sub-state 1. SetElfSprite must come before sizing the
            // collider, because MakePixelPerfect changes the sprite's width and height.
            if (mSubState == 1)
            {
                SetElfSprite((int)elf_sprite_state.Diving);
                mHeadCol.enabled = true;
                mHeadCol.center = new Vector3(0.0f, 0.0f, 0.0f);
                mHeadCol.size = new Vector3(mHeadSprite.width, mHeadSprite.height, 50.0f);

                mTrans.localPosition = new Vector3(mTrans.localPosition.x, DownPos, 0);
                mSubState = 4;
            }
            else if (mgd.State == GameState.Rising)
            {
                // Sub-state 6 is set when the turn in Diving2Rising ends; this snaps the hook to
                // UpPos once.
                if (mSubState == 6)
                {
                    SetElfSprite((int)elf_sprite_state.Rising);
                    mHeadCol.center = new Vector3(0.0f, 0.0f, 0.0f);
                    mHeadCol.size = new Vector3(mHeadSprite.width, mHeadSprite.height, 50.0f);

                    mTrans.localPosition = new Vector3(mTrans.localPosition.x, UpPos, 0);
                    mSubState = 7;
                }
            }

            Vector3 curAcc = Input.acceleration;
            if (Vector3.Angle(mLastAcc, curAcc) > 1)
            {
                mLastAcc = curAcc;
            }
            float factor_x = mLastAcc.x;
            if (factor_x > 0.5f)
            {
                factor_x = 0.5f;
            }
            else if (factor_x < -0.5f)
            {
                factor_x = -0.5f;
            }

            Vector3 toPos = mTrans.localPosition;
            toPos.x = GameDefine.CAMERA_HALF_WIDTH * factor_x * 2;
            mTrans.localPosition = Vector3.Lerp(mTrans.localPosition, toPos, 0.2f);

            if (mgd.State == GameState.Rising)
            {
                // While PlayHookAnim is set, the level's frame animation plays once at scale 2.3.
                // When it stops, the flag is cleared and the still Rising sprite returns at scale
                // 2.
                if (mgd.PlayHookAnim)
                {
                    if (!mHeadAnim.enabled)
                    {
                        mHeadAnim.enabled = true;
                        mHeadAnim.namePrefix = elf_sprite_nameprefix[ElfLV];
                        mHeadAnim.Reset();
                        mHeadTrans.localScale = new Vector3(2.3f, 2.3f, 1);
                    }
                    
                    if (!mHeadAnim.isPlaying)
                    {
                        mgd.PlayHookAnim = false;
                        mHeadAnim.enabled = false;
                        SetElfSprite((int)elf_sprite_state.Rising);
                        mHeadTrans.localScale = new Vector3(2f, 2f, 1);
                    }
                }
                else
                {
                    mHeadAnim.enabled = false;
                    mHeadTrans.localScale = new Vector3(2f, 2f, 1);
                }
            }
            else
            {
                // During the dive the hook climbs toward DownPos at the normal down speed and is
                // clamped there. toPos.y still holds the current Y, since only x was changed
                // above.
                if (toPos.y < DownPos)
                {
                    toPos = mTrans.localPosition;
                    toPos.y += GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_DOWN * Time.deltaTime;
                    if (toPos.y >= DownPos)
                    {
                        toPos.y = DownPos;
                    }
                    mTrans.localPosition = toPos;
                }
            }
            
            // World position, published for other code to read.
            HookPos = mTrans.position;
        }
        else if (mgd.State == GameState.Diving2Rising)
        {
            // While paused, the whole Update returns here, so the shield toggling at the end is
            // skipped too.
            if (mgd.IsPauseGaming)
                return;
            
            Vector3 curAcc = Input.acceleration;
            if (Vector3.Angle(mLastAcc, curAcc) > 1)
            {
                mLastAcc = curAcc;
            }
            float factor_x = mLastAcc.x;
            if (factor_x > 0.5f)
            {
                factor_x = 0.5f;
            }
            else if (factor_x < -0.5f)
            {
                factor_x = -0.5f;
            }

            Vector3 toPos = mTrans.localPosition;
            toPos.x = GameDefine.CAMERA_HALF_WIDTH * factor_x * 2;
            // Only x is smoothed here; y is handled separately below.
            toPos.x = Mathf.Lerp(mTrans.localPosition.x, toPos.x, 0.2f);

            // Within 10 units of UpPos, the head turns 20 degrees per frame. Starting from 0, z
            // reads 340, 320, 300, 280; 280 is within 20 of 270, so sub-state 5 begins and z is
            // set to 90.
            if (Mathf.Abs(toPos.y - UpPos) <= 10)
            {
                if (mSubState == 4)
                {
                    mHead.transform.localEulerAngles += new Vector3(0, 0, -20);
                    if (Mathf.Abs(mHead.transform.localEulerAngles.z - 270) < 20)
                    {
                        mSubState = 5;
					
                        SetElfSprite((int)elf_sprite_state.Rising);
                        mHead.transform.localEulerAngles = new Vector3(0, 0, 90);
                    }
                }
                else if (mSubState == 5)
                {
                    // From 90, z goes 70, 50, 30, 10. At 10 the turn ends: z is zeroed, the
                    // sub-state becomes 6 and the shared state switches to Rising.
                    mHead.transform.localEulerAngles += new Vector3(0, 0, -20);
                    if (Mathf.Abs(mHead.transform.localEulerAngles.z) < 20)
                    {
                        mSubState = 6;
                        mHead.transform.localEulerAngles = new Vector3(0, 0, 0);
                        mgd.State = GameState.Rising;
                    }
                }
            }
            else
            {
                // Farther away, y eases toward UpPos by a fraction of the gap each frame. Inside
                // this branch the State test always holds, so the fraction used is 0.05.
                float factor = 0.02f;

                if (mgd.ReviveCount > 1 || mgd.State == GameState.Diving2Rising || GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameUp)
                {
                    factor = 0.05f;
                }

                toPos.y = UpPos;
                toPos.y = Mathf.Lerp(mTrans.localPosition.y, toPos.y, factor);
            }
            mTrans.localPosition = toPos;
            // Share of the way from DownPos toward UpPos: at y -25 it gives 575 / 1150 = 0.5, and
            // at UpPos it gives 1.
            MiniGameRiviveCountDown.Progress = (Mathf.Abs(toPos.y - DownPos) / (DownPos - UpPos)); 
            HookPos = mTrans.position;
        }
        else if (mgd.State == GameState.Flying)
        {
            // Once the flight begins, the head, its collider and the line are hidden, once.
            if (mSubState == 7)
            {
                mHeadSprite.enabled = false;
                mHeadCol.enabled = false;
                mLine.GetComponent<UISprite>().alpha = 0;
                mSubState = 8;
            }
        }
        else if (mgd.State == GameState.Result)
        {
            // reset returns the sub-state to 0, so the next StartBefore repeats the setup.
            if (mSubState != 0)
            {
                reset();
            }
        }
        
        // Shields show while diving or starting, or just after. Two or more protects show the high
        // shield, plus the low one from ProtectLV 6. One shows only the low shield, zero hides
        // both, and a negative count leaves them as they were. Diving2Rising keeps what is
        // showing, and every other state hides both.
        if (mgd.State == GameState.Diving || mgd.State == GameState.Starting || mgd.LastState == GameState.Diving
            || mgd.LastState == GameState.Starting)
        {
			if(MiniGameSkillManager.Instance.ProtectCount >= 2)
			{
				if (MiniGameSkillManager.Instance.ProtectLV >= 6)
                {
                    ProtectL.SetActive(true);
                    ProtectH.SetActive(true);
                }
                else
                {
                    ProtectL.SetActive(false);
                    ProtectH.SetActive(true);
                }
			}
            else if (MiniGameSkillManager.Instance.ProtectCount == 1)
			{
				ProtectL.SetActive(true);
                ProtectH.SetActive(false);
			}
			else if (MiniGameSkillManager.Instance.ProtectCount == 0)
			{
                ProtectL.SetActive(false);
                ProtectH.SetActive(false);
			}
		}
        else if (mgd.State == GameState.Diving2Rising)
        {

        }
        else
        {
            ProtectL.SetActive(false);
            ProtectH.SetActive(false);
        }       
    }
    
    /// <summary>
    /// Picks the name by ElfLV row and state column, then resizes the sprite to its native size.
    /// </summary>
    public void SetElfSprite(int index)
    {
        mHeadSprite.spriteName = elf_sprite_name[ElfLV, index];
        mHeadSprite.MakePixelPerfect();
    }
    
	private static int AS_MAX = 10;
    private static AudioSource[] sAS = new AudioSource[AS_MAX];

	/// <summary>
	/// Adds ten AudioSources that don't play on wake, and copies the inspector protect clips into
	/// static fields so that static callers can play them.
	/// </summary>
	private static void InitAS(GameObject go)
    {
        for (int i = 0; i < AS_MAX; i++)
        {
            sAS[i] = go.AddComponent<AudioSource>();
            sAS[i].playOnAwake = false;
        }
        
        GameHook obj = go.GetComponent<GameHook>();
        sProtectLS = obj.ProtectLS;
		sProtectHS = obj.ProtectHS;
    }

    /// <summary>
    /// Returns on a null clip or when sound is off; otherwise plays on the first idle source. When
    /// all ten sources are busy, the sound is dropped.
    /// </summary>
    public static void PlayItemSoundEff(AudioClip ac)
    {
        if (ac == null)
        {
            return;
        }
        
        if (DataManager.Instance.HasSound)
        {
	        for (int i = 0; i < AS_MAX; i++)
	        {
	            if (sAS[i].isPlaying)
	                continue;
	
	            sAS[i].PlayOneShot(ac);
	            break;
	        }
		}
    }

    /// <summary>
    /// Level 1 plays the low protect clip, any higher level plays the high one, and zero or less
    /// plays nothing.
    /// </summary>
    public static void PlayProtectSound(int lv)
    {
        if (lv == 1)
        {
            PlayItemSoundEff(sProtectLS);
        }
        else if (lv > 1)
        {
            PlayItemSoundEff(sProtectHS);
        }
    }

    /// <summary>
    /// Set in Start; the static Reset and PlayHurt do nothing until then.
    /// </summary>
    static GameHook mInstance;
    public static void Reset()
    {
        if (mInstance != null)
        {
            mInstance.reset();
        }
    }
    
    /// <summary>
    /// Unlike the StartBefore setup, this deactivates the line; StartBefore activates it again with
    /// zero alpha.
    /// </summary>
    void reset()
    {
        mHeadSprite.enabled = false;
        SetElfSprite((int)elf_sprite_state.Stand);
        mHeadCol.enabled = false;
        mLine.SetActive(false);
		mTrans.localPosition = StartPos;
        mSubState = 0;
    }

    TweenColor mHurt;
    
    public static void PlayHurt()
    {
        if (mInstance != null)
        {
            mInstance.playHurt();
        }
    }
    
    /// <summary>
    /// Restarts the head's color tween from its beginning, if the head has one.
    /// </summary>
    void playHurt()
    {
        if (mHurt != null)
        {
            mHurt.Reset();
            mHurt.Play();
        }
    }
}
