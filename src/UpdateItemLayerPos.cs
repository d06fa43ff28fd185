using UnityEngine;

/// <summary>
/// Moves the item layer through a run and turns the run at its ends: the start sprint down to
/// DistanceStart, the dive down to DistanceMax, the rise back to the layer's start and the flight
/// of the caught items until none is left. Items are shown while on screen (in the layer's space
/// the screen spans -y - CAMERA_HALF_HEIGHT to -y + CAMERA_HALF_HEIGHT), hidden above it while
/// diving and destroyed below it while rising.
/// </summary>
public class UpdateItemLayerPos : MonoBehaviour
{
    private MiniGameData mgd;

    private Transform mTrans;
    private Transform mSenderTrans;

    private GameObject mLockedGO;
    private float lastAccTime = 0;

    private int mFlyState = 0;
    private bool mStartBeforeSeen = false;

    // Launch directions of the caught items, in degrees (90 is straight up).
    private static float FlyAngleMin = 60f;
    private static float FlyAngleMax = 120f;

    private static UpdateItemLayerPos mInstance;
    // Use this for initialization
    private void Start()
    {
        if (!mTrans)
        {
            mTrans = transform;
        }
        if (mgd == null)
        {
            mgd = MiniGameData.Instance;
        }
        // The caught items fly off from the hook, a sibling of this layer: its local position is
        // theirs once this layer is back at zero.
        mSenderTrans = GameObject.Find("GameHook").transform;

        mInstance = this;
    }

    // Update is called once per frame
    private void Update()
    {
        switch (mgd.State)
        {
            case GameState.StartBefore:
                // StartBefore stays one frame, so every script sees it (GameHook places the head
                // then); on the next the run starts.
                if (mStartBeforeSeen)
                {
                    mStartBeforeSeen = false;
                    MiniGameStartFunc.StartGame();
                }
                else
                {
                    mStartBeforeSeen = true;
                }
                break;
            case GameState.Starting:
                UpdateFastPos();
                break;
            case GameState.Diving:
            case GameState.Diving2Rising:
            case GameState.Rising:
                UpdateGamingPos();
                break;
            case GameState.Flying:
                UpdateFlyPos();
                break;
        }
    }

    /// <summary>
    /// The start sprint: three times the diving speed, easing to it over the last 5 units before
    /// DistanceStart, where the dive begins.
    /// </summary>
    private void UpdateFastPos()
    {
        float s = GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_DOWN;
        float extraSpeed = 0;
        if (MiniGameSkillManager.Instance.DistanceNow >= (MiniGameSkillManager.Instance.DistanceStart - 5f))
        {
            extraSpeed = Mathf.Lerp(0, GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_DOWN * 3.0f,
                 (MiniGameSkillManager.Instance.DistanceStart - MiniGameSkillManager.Instance.DistanceNow) / 5f);
        }
        else
        {
            extraSpeed = GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_DOWN * 3.0f;
        }

        MoveDown(s + extraSpeed);

        if (MiniGameSkillManager.Instance.DistanceNow >= MiniGameSkillManager.Instance.DistanceStart)
        {
            mgd.State = GameState.Diving;
        }
    }

    private void UpdateGamingPos()
    {
        if (mgd.IsPauseGaming)
        {
            return;
        }

        if (mgd.State == GameState.Rising)
        {
            UpdateRisingPos();
            return;
        }

        float s = 0.0f;
        float extraSpeed = 0;

        // Diving2Rising holds the layer while the hook turns.
        if (mgd.State == GameState.Diving)
        {
            s = GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_DOWN;
        }

        if (MiniGameSkillManager.Instance.IsAccing && mgd.State == GameState.Diving)
        {
            // Near the end of energy the boost fades out over half a second.
            if (MiniGameSkillManager.Instance.EnergyNearlyEnd)
            {
                lastAccTime += Time.deltaTime * 2;
                extraSpeed = Mathf.Lerp(GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_DOWN * GameDefine.GAME_SPRINT_FACTOR, 0, lastAccTime);
            }
            else
            {
                extraSpeed = GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_DOWN * GameDefine.GAME_SPRINT_FACTOR;
                lastAccTime = 0;
            }
        }

        MoveDown(s + extraSpeed);

        // Past the depth limit the dive ends (DistanceNow is then above DistanceMax, so no revive
        // is offered).
        if (mgd.State == GameState.Diving && MiniGameSkillManager.Instance.DistanceNow > MiniGameSkillManager.Instance.DistanceMax)
        {
            mgd.State = GameState.Diving2Rising;
        }
    }

    /// <summary>
    /// Moves down at speed s (the layer goes up), never past the scene's bottom. Items coming into
    /// the screen are shown, those gone above it hidden.
    /// </summary>
    private void MoveDown(float s)
    {
        Vector3 lp = mTrans.localPosition;
        lp.y += s * Time.deltaTime;
        MiniGameSkillManager.Instance.DistanceNow = (lp.y - GameDefine.GAME_DIVING_START_Y) / GameDefine.GAME_SCENE_LENGTH_FACTOR_Y;
        if (lp.y > GameDefine.GAME_SCENE_MAX_LENGTH)
        {
            lp.y = GameDefine.GAME_SCENE_MAX_LENGTH;
        }
        mTrans.localPosition = lp;

        mgd.SetActive(-lp.y - GameDefine.CAMERA_HALF_HEIGHT, -lp.y + GameDefine.CAMERA_HALF_HEIGHT);
        if (-lp.y + GameDefine.CAMERA_HALF_HEIGHT < 0)
        {
            mgd.SetDisactive(-lp.y + GameDefine.CAMERA_HALF_HEIGHT, 0);
        }
    }

    /// <summary>
    /// Rises back to the layer's start, where the flight begins. Items coming into the screen from
    /// above are shown again, those gone below it destroyed.
    /// </summary>
    private void UpdateRisingPos()
    {
        Vector3 lp = mTrans.localPosition;
        lp.y += GameDefine.GAME_ITEM_LAYER_SPEED_NORMAL_UP * Time.deltaTime;
        if (lp.y < 0)
        {
            lp.y = 0;
        }
        MiniGameSkillManager.Instance.DistanceNow = (lp.y - GameDefine.GAME_DIVING_START_Y) / GameDefine.GAME_SCENE_LENGTH_FACTOR_Y;
        mTrans.localPosition = lp;

        mgd.SetActive(-lp.y - GameDefine.CAMERA_HALF_HEIGHT, -lp.y + GameDefine.CAMERA_HALF_HEIGHT);
        mgd.DestroyItem(-lp.y - GameDefine.CAMERA_HALF_HEIGHT);

        if (lp.y <= 0)
        {
            mgd.State = GameState.Flying;
        }
    }

    /// <summary>
    /// State 0 brings the layer back to zero, then launches the most valuable caught item still
    /// waiting from the hook, or ends the flight when none is left; state 1 follows the highest
    /// flying item, keeping it 300 units below the top of the screen, and goes back to state 0 when
    /// nothing flies any more.
    /// </summary>
    private void UpdateFlyPos()
    {
        if (mFlyState == 0)
        {
            Vector3 v = mTrans.localPosition;
            if (v.y >= 0)
            {
                v.y = 0;
                mTrans.localPosition = v;
                if (mgd.sendItem.size == 0)
                {
                    EndFlight();
                    return;
                }
                mgd.CreateFlyingItem(mSenderTrans,
                    GameDefine.GAME_FLYING_ITEM_MIN * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y,
                    GameDefine.GAME_FLYING_ITEM_MAX * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y, FlyAngleMin, FlyAngleMax);
                mFlyState = 1;
            }
            else
            {
                // Fixed step per frame, not scaled by frame time.
                v.y += GameDefine.GAME_START_START_Y / 10;
                mTrans.localPosition = v;
            }
        }
        else if (mFlyState == 1)
        {
            if (mgd.sendItem.size == 0)
            {
                mLockedGO = null;
                mFlyState = 0;
                return;
            }

            mLockedGO = null;
            bool flying = false;

            for (int i = 0; i < mgd.sendItem.size; ++i)
            {
                GameObject io = mgd.sendItem[i];
                if (io.activeSelf)
                {
                    flying = true;
                    // Negative-score items are skipped when picking the one to follow.
                    if (io.GetComponent<MiniGameItem>().Score < 0)
                    {
                        continue;
                    }

                    if (mLockedGO == null)
                    {
                        mLockedGO = io;
                    }
                    else if (mLockedGO.transform.localPosition.y < io.transform.localPosition.y)
                    {
                        mLockedGO = io;
                    }
                }
            }

            if (!flying)
            {
                mFlyState = 0;
                return;
            }

            if (mLockedGO != null)
            {
                // Never lets the item rise above that mark, nor the layer move above zero.
                Vector3 v = new Vector3(0f, (GameDefine.CAMERA_HALF_HEIGHT - 300) - mLockedGO.transform.localPosition.y, 0f);
                v = Vector3.Lerp(mTrans.localPosition, v, Time.deltaTime);
                if (v.y + mLockedGO.transform.localPosition.y > (GameDefine.CAMERA_HALF_HEIGHT - 300))
                {
                    v.y = (GameDefine.CAMERA_HALF_HEIGHT - 300) - mLockedGO.transform.localPosition.y;
                }
                else if (v.y > 0)
                {
                    v.y = 0;
                }
                mTrans.localPosition = v;
            }
        }
    }

    /// <summary>
    /// The score buffs in effect now count for this run's score.
    /// </summary>
    private void EndFlight()
    {
        MiniGameSkillManager.Instance.ResetScoreBuff();
        mgd.State = GameState.ResultBefor;
    }

    /// <summary>
    /// Safe to call before any instance starts; it just does nothing.
    /// </summary>
    public static void Reset()
    {
        if (mInstance != null)
        {
            mInstance.reset();
        }
    }

    public void reset()
    {
        mFlyState = 0;
        mLockedGO = null;
        lastAccTime = 0;
        mStartBeforeSeen = false;
        mTrans.localPosition = Vector3.zero;
    }
}
