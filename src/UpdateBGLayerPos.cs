/*
 * Moves this transform up or down each frame according to the mini-game state, with the BG_LAYER
 * speeds from GameDefine. Starting gives a ramping fast scroll, diving gives the normal or sprint
 * speed, and rising gives the up speed. Flying pins the layer at zero, and Result eases it back
 * there. The static Reset reaches the instance whose Start ran last and puts the layer back at the
 * origin.
 */
using UnityEngine;

public class UpdateBGLayerPos : MonoBehaviour
{
    private MiniGameData mgd;

    private Transform mTrans;
    private Transform mSenderTrans;

    private GameObject mLockedGO;
    private float lastAccTime = 0;

    private int mFlyState = 0;

    /// <summary>
    /// Assigned in Start, so Reset is a no-op before any instance has started, and with several
    /// instances only the most recent one is affected.
    /// </summary>
    private static UpdateBGLayerPos mInstance;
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

        mInstance = this;
    }

    // Update is called once per frame
    private void Update()
    {
        // Any state without a case here, pauses included, leaves the position as it is.
        switch (mgd.State)
        {
            case GameState.Starting:
                UpdateFastPos();
                break;
            case GameState.Diving:
            case GameState.Diving2Rising:
            case GameState.Rising:
                UpdateGamingPos();
                break;
            case GameState.Flying:
                mTrans.localPosition = Vector3.zero;

                break;
            case GameState.Result:
                // On Result each frame removes a share of the remaining offset proportional to
                // deltaTime, so motion slows as it nears zero. Within 5 units it snaps to exactly
                // zero. Example: y = 200 at 60 fps moves 5%, to 190.
                if (Mathf.Abs(mTrans.localPosition.y) < 5f)
                {
                    mTrans.localPosition = Vector3.zero;
                }
                else
                {
                    mTrans.localPosition = Vector3.Lerp(mTrans.localPosition, Vector3.zero, Time.deltaTime*3f);
                }
                break;
        }

    }

    private void UpdateFastPos()
    {
        float s = GameDefine.GAME_BG_LAYER_SPEED_NORMAL_DOWN;
        float extraSpeed = 0;
        // In the last 5 units below DistanceStart, the extra speed grows from 0 toward three times
        // the normal down speed as DistanceNow falls. The Lerp fraction is clamped, so distances
        // above DistanceStart add nothing. Example: DistanceStart 50 and DistanceNow 47 give
        // fraction 0.6, extra 1.8x and a total of 2.8x. Past that band the full 3x is used.
        if (MiniGameSkillManager.Instance.DistanceNow >= (MiniGameSkillManager.Instance.DistanceStart - 5f))
        {
            extraSpeed = Mathf.Lerp(0, GameDefine.GAME_BG_LAYER_SPEED_NORMAL_DOWN * 3.0f,
                 (MiniGameSkillManager.Instance.DistanceStart - MiniGameSkillManager.Instance.DistanceNow) / 5f);
        }
        else
        {
            extraSpeed = GameDefine.GAME_BG_LAYER_SPEED_NORMAL_DOWN * 3.0f;
        }

        s += extraSpeed;

        Vector3 lp = mTrans.localPosition;
        // The speed is per second, so multiplying by Time.deltaTime makes the scroll independent
        // of frame rate.
        lp.y += s * Time.deltaTime;
        mTrans.localPosition = lp;
    }

    private void UpdateGamingPos()
    {
        if (mgd.IsPauseGaming)
        {
            return;
        }

        float s = 0.0f;
        float extraSpeed = 0;

        // Diving2Rising matches neither branch and is excluded from sprinting, so the speed stays
        // 0 and the layer pauses while the direction turns.
        if (mgd.State == GameState.Diving)//下潜中
        {
            s = GameDefine.GAME_BG_LAYER_SPEED_NORMAL_DOWN;
        }
        else if (mgd.State == GameState.Rising)//上浮中
        {
            s = GameDefine.GAME_BG_LAYER_SPEED_NORMAL_UP;
        }


        // Sprinting while diving adds the normal down speed times GAME_SPRINT_FACTOR. When energy
        // is nearly out, lastAccTime rises 2 per second and the extra fades to zero in half a
        // second. Full sprint resets the timer to 0.
        if (MiniGameSkillManager.Instance.IsAccing && mgd.State == GameState.Diving)
        {
            if (MiniGameSkillManager.Instance.EnergyNearlyEnd)
            {
                lastAccTime += Time.deltaTime * 2;
                extraSpeed = Mathf.Lerp(GameDefine.GAME_BG_LAYER_SPEED_NORMAL_DOWN * GameDefine.GAME_SPRINT_FACTOR, 0, lastAccTime);
            }
            else
            {
                extraSpeed = GameDefine.GAME_BG_LAYER_SPEED_NORMAL_DOWN * GameDefine.GAME_SPRINT_FACTOR;
                lastAccTime = 0;
            }
        }

        s += extraSpeed;

        Vector3 lp = mTrans.localPosition;
        lp.y += s * Time.deltaTime;
        mTrans.localPosition = lp;
    }

    private void UpdateFlyPos()
    {
        if (mFlyState == 0)
        {
            Vector3 v = mTrans.localPosition;
            if (v.y >= 0)
            {
                v.y = 0;
                mFlyState = 1;
            }
            else
            {
                v.y -= GameDefine.GAME_START_START_Y /10;
            }

            mTrans.localPosition = v;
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

            for (int i = 0; i < mgd.sendItem.size; ++i)
            {
                GameObject io = mgd.sendItem[i];
                if (io.activeSelf)
                {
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

            if (mLockedGO != null)
            {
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

    public static void Reset()
    {
        if(mInstance != null)
        {
            mInstance.reset();
        }
    }

    public void reset()
    {
        // Resets the fly-stage counter as well as the position.
        mFlyState = 0;
        mTrans.localPosition = Vector3.zero;
    }
}
