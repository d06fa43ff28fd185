/*
 * Drives a score-buff pickup. While a dive, rise or start phase runs unpaused, the item patrols
 * left and right between fixed bounds. When it is close to the hook on screen, it is pulled toward
 * the hook. A trigger contact with a collider named Head during a dive or rise adds five minutes
 * to the score-buff timer through MiniGameSkillManager, sends one buff request to the server, and
 * asks MiniGameData to destroy the item. Start caches references and hides the object. SetSpeed
 * gives the item its speed and facing; without it mSpeed stays 0 and the item does not patrol.
 */
using UnityEngine;
public class MiniGameScoreBuffItem : MonoBehaviour
{
    /// <summary>
    /// Horizontal bounds in local units, 30 inside each camera half-width; crossing one clamps the
    /// item there and turns it around.
    /// </summary>
    private static float MoveLeftMax = -GameDefine.CAMERA_HALF_WIDTH + 30.0f;
    private static float MoveRightMax = GameDefine.CAMERA_HALF_WIDTH - 30.0f;
    /// <summary>
    /// Speed range in local units per second, sampled by SetSpeed.
    /// </summary>
    private static float SPEED_MIN = 380.0f;
    private static float SPEED_MAX = 460.0f;
    private GameObject mGO;
    private Transform mTrans;
    private MiniGameData mgd;
    private float mSpeed;
    /// <summary>
    /// Set by Start; until then Update does nothing.
    /// </summary>
    private bool mInit;
    /// <summary>
    /// True while the item is inside the hook's pull radius; the horizontal patrol is skipped while
    /// it is being pulled.
    /// </summary>
    private bool mPulling;
    private Camera myCam;

    void Start()
    {
        mGO = gameObject;
        mTrans = transform;
        mgd = MiniGameData.Instance;
        mInit = true;
        mGO.SetActive(false);
        myCam = GameObject.Find("GameCamera").GetComponent<Camera>();
    }

    /// <summary>
    /// Limits the server buff request to one per item instance, even if several Head contacts reach
    /// it.
    /// </summary>
    private bool buffRequestSent = false;

    void Update()
    {
        if (mInit)
        {
            if (mgd.State == GameState.Diving || mgd.State == GameState.Diving2Rising
                || mgd.State == GameState.Rising || mgd.State == GameState.Starting)
            {
                if (mgd.IsPauseGaming)
                {
                    return;
                }

                // A gravity-free Rigidbody is added on the first active frame to give the object a
                // physics body for trigger contacts without making it fall; later frames find it
                // and skip this.
                if (!mGO.rigidbody)
                {
                    Rigidbody rigidb = mGO.AddComponent("Rigidbody") as Rigidbody;
                    rigidb.useGravity = false;
                }

                if (!mPulling)
                {
                    Vector3 pos = mTrans.localPosition;
                    pos.x += mSpeed * Time.deltaTime;
                    // Clamp at the bound, reverse the speed and turn 180 degrees about y so the
                    // item faces its new direction.
                    if (pos.x < MoveLeftMax)
                    {
                        pos.x = MoveLeftMax;
                        mSpeed *= -1;
                        mTrans.localEulerAngles += new Vector3(0, 180, 0);
                    }
                    else if (pos.x > MoveRightMax)
                    {
                        pos.x = MoveRightMax;
                        mSpeed *= -1;
                        mTrans.localEulerAngles += new Vector3(0, 180, 0);
                    }
                    mTrans.localPosition = pos;
                }
                Vector3 screenHookPos = myCam.WorldToScreenPoint(GameHook.HookPos);
                Vector3 screenItemPos = myCam.WorldToScreenPoint(mTrans.position);
                // Pull radius is 500 screen pixels for a 1280-pixel-wide camera and scales with
                // width: at 640 pixels it is 250.
                if ((screenItemPos - screenHookPos).magnitude < 500.0f * myCam.pixelWidth / 1280f)
                {
                    // Moves 20% of the remaining gap toward the hook each frame, so the approach
                    // slows as it nears.
                    mTrans.position = Vector3.Lerp(mTrans.position, GameHook.HookPos, 0.2f);
                    mPulling = true;
                }
                else
                {
                    mPulling = false;
                }
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Only a collider named "Head" counts; other contacts are ignored.
        if (col.name.CompareTo("Head") == 0)
        {
            switch (mgd.State)
            {
                case GameState.Diving:
                case GameState.Diving2Rising:
                case GameState.Rising:
                    {
                        // Adds 5 minutes to the level score-buff timer and none to the paid one.
                        MiniGameSkillManager.Instance.AddScoreBuffTime(5.0f, 0);
                        if (!buffRequestSent)
                        {
                            UNetPkg.IBuff.AddBuffTime(DataManager.Instance.GetSkillID(MiniGameSkillManager.ServerSkillType[MiniGameSkillManager.Skill_ScoreBuff], MiniGameSkillManager.Instance.GetSkillLV(MiniGameSkillManager.Skill_ScoreBuff))
                                , new UNetPkg.NET_FINISH_CALL_BACK_HANDLER(IBuffHandler.AddBuffTimeHandler));
                            buffRequestSent = true;
                        }

                        break;
                    }
            }
            // The item is removed on any Head contact, including during Starting, when no buff is
            // given.
            mgd.DestroyItem(mGO);
        }
    }

    public void SetSpeed()
    {
        // The int overload of Random.Range excludes its maximum, so the sign test sees -1 or 0 and
        // each direction is equally likely; for example, 420 becomes -420 half the time.
        mSpeed = UnityEngine.Random.Range(SPEED_MIN, SPEED_MAX);
        mSpeed *= UnityEngine.Random.Range(-1, 1) < 0 ? -1 : 1;
        if (mSpeed < 0)
            transform.localEulerAngles = new Vector3(0, 180, 0);
        else
            transform.localEulerAngles = new Vector3(0, 0, 0);
        Debug.Log("ScoreBuffItem Speed = " + mSpeed);
    }
}
