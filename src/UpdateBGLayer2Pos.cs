/*
 * Scrolls this transform vertically each frame by mini-game state, using the BG_LAYER2 speeds from
 * GameDefine. It runs an accelerating scroll during Starting, normal or sprint speed while diving
 * and the up speed while rising. It snaps to zero when flying and eases back to zero on the result
 * screen. The static Reset forwards to the instance whose Start ran last and returns the layer to
 * the origin.
 */
using UnityEngine;

public class UpdateBGLayer2Pos : MonoBehaviour
{
    private MiniGameData mgd;

    private Transform mTrans;
    private Transform mSenderTrans;

    private GameObject mLockedGO;
    private float lastAccTime = 0;

    private int mFlyState = 0;

    /// <summary>
    /// Set in Start, so Reset does nothing until an instance has started, and with several
    /// instances only the latest one is reset.
    /// </summary>
    private static UpdateBGLayer2Pos mInstance;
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
        // States not listed here, such as pauses, leave the position untouched.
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
                // On Result the layer covers a fixed share of its remaining offset each frame, an
                // ever-slowing approach. Within 5 units it snaps to zero so the approach ends.
                // Example: y = 100 at 60 fps moves 5% toward zero, to 95.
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
        float s = GameDefine.GAME_BG_LAYER2_SPEED_NORMAL_DOWN;
        float extraSpeed = 0;
        // Within 5 units below DistanceStart, the extra speed ramps from 0 up to three times the
        // normal down speed as the distance falls. Mathf.Lerp clamps its fraction, so a distance
        // above DistanceStart adds nothing. Example: DistanceStart 100 and DistanceNow 98 give
        // fraction 0.4, so extra is 1.2x and the total is 2.2x the normal speed. Further down, the
        // full 3x applies.
        if (MiniGameSkillManager.Instance.DistanceNow >= (MiniGameSkillManager.Instance.DistanceStart - 5f))
        {
            extraSpeed = Mathf.Lerp(0, GameDefine.GAME_BG_LAYER2_SPEED_NORMAL_DOWN * 3.0f,
                 (MiniGameSkillManager.Instance.DistanceStart - MiniGameSkillManager.Instance.DistanceNow) / 5f);
        }
        else
        {
            extraSpeed = GameDefine.GAME_BG_LAYER2_SPEED_NORMAL_DOWN * 3.0f;
        }

        s += extraSpeed;

        Vector3 lp = mTrans.localPosition;
        // Speeds are per second, and scaling by Time.deltaTime keeps the scroll independent of
        // frame rate.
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

        // In Diving2Rising neither speed is set and the sprint branch needs Diving, so s stays 0
        // and the layer holds still during the turnaround.
        if (mgd.State == GameState.Diving)//下潜中
        {
            s = GameDefine.GAME_BG_LAYER2_SPEED_NORMAL_DOWN;
        }
        else if (mgd.State == GameState.Rising)//上浮中
        {
            s = GameDefine.GAME_BG_LAYER2_SPEED_NORMAL_UP;
        }


        // Sprinting while diving adds the normal down speed times GAME_SPRINT_FACTOR. Once energy
        // is nearly gone, lastAccTime grows by 2 per second, so the extra fades linearly to zero
        // over half a second. Full sprint zeroes the timer so a later fade starts from full speed.
        if (MiniGameSkillManager.Instance.IsAccing && mgd.State == GameState.Diving)
        {
            if (MiniGameSkillManager.Instance.EnergyNearlyEnd)
            {
                lastAccTime += Time.deltaTime * 2;
                extraSpeed = Mathf.Lerp(GameDefine.GAME_BG_LAYER2_SPEED_NORMAL_DOWN * GameDefine.GAME_SPRINT_FACTOR, 0, lastAccTime);
            }
            else
            {
                extraSpeed = GameDefine.GAME_BG_LAYER2_SPEED_NORMAL_DOWN * GameDefine.GAME_SPRINT_FACTOR;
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
        // Clears the fly-stage counter together with the position.
        mFlyState = 0;
        mTrans.localPosition = Vector3.zero;
    }
}
