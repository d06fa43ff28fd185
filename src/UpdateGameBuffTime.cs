/// <summary>
/// 倒计时正确显示
/// 00:00 <= 60mint              x:xx sec
/// 1hour <= 60mint < 24hour     >xh
/// 24hour <= day                >xD
/// </summary>

using UnityEngine;
using System;

public class UpdateGameBuffTime : MonoBehaviour {
    //显示时间的文字
    public UILabel TimeLabel;
    //buff
    public MiniGameSkillManager.SkillType type;
    //动画
    public Animation anim;
    //播放时限
    public float PlayAnimInterval = 5f;

    private MiniGameData mgd;
    //收容内部子物体,方便显示刷新
    private GameObject[] mGameObjects;
    //动画播放时间间隔
    float mPlayInterval;
    //显示状态，真:显示
    bool mDisplay;

	void Start () {
        mgd = MiniGameData.Instance;
        //获取本物体
        Transform tran = transform;
        // The direct children are captured and hidden once here. Children added after Start are
        // not part of the show/hide toggling.
        mGameObjects = new GameObject[tran.childCount];
        //加入容器
        for (int i = 0; i < tran.childCount; i++)
        {
            mGameObjects[i] = tran.GetChild(i).gameObject;
            //不显示
            mGameObjects[i].SetActive(false);
        }
        mDisplay = false;
        // The countdown only runs while the skill is in effect, so the first play attempt comes
        // after that many seconds of effect.
        mPlayInterval = PlayAnimInterval;
	}
	
	void Update () {
        //获取技能状态是否有效果true时
        if (MiniGameSkillManager.Instance.IsSkillEffect(type))
        {
            //这不显示
            if (mDisplay == false)
            {
                //显示所有子物体
                for (int i = 0; i < mGameObjects.Length; i++)
                {
                    // Children are switched on only when the display changes from hidden to shown,
                    // not on every frame.
                    mGameObjects[i].SetActive(true);
                }
                //置真
                mDisplay = true;
            }

            string day, time;
            day = time = string.Empty;
            //找到技能时间段剩余多少时间
            TimeSpan remain = MiniGameSkillManager.Instance.GetSkillTimeRemain(type).Subtract(GameDefine.DT_ZERO);

            //显示处理
            if (remain.TotalHours >= 24)
            {
                // Whole days and hours are floored. For example, 50 hours shows >2D and 90 minutes
                // shows >1h.
                TimeLabel.text = ">" + Mathf.FloorToInt((float)remain.TotalDays).ToString() + "D";
            }
            else if (remain.TotalHours >= 1)
            {
                TimeLabel.text = ">" + Mathf.FloorToInt((float)remain.TotalHours).ToString() + "h";
            }
            else
            {
                // Under an hour, the Minutes and Seconds parts are shown as two digits each. For
                // example, 5 min 7 s shows 05:07.
                TimeLabel.text = remain.Minutes.ToString("D2") + ":" + remain.Seconds.ToString("D2");
            }

            //显示动画
            if (PlayAnimInterval > 0)
            {
                //时间循环使用
                mPlayInterval -= Time.deltaTime;
                // The animation timer runs when PlayAnimInterval is positive and restarts at it
                // each time it runs out.
                if (mPlayInterval < 0)
                {
                    //构造随机播放/回读动画
                    if (anim && !anim.isPlaying)
                    {
                        // A value from 0 to 1 split at 0.5 gives about even odds of playing each
                        // time the timer runs out while the animation is idle.
                        float random = UnityEngine.Random.Range(0f, 1000f) / 1000f;
                        if (random < 0.5f)
                        {
                            anim.Play();
                        }
                    }
                    // The timer restarts whether or not the animation played.
                    mPlayInterval = PlayAnimInterval;
                }
            }
        }
        //false则隐藏子物体
        else if (mDisplay == true)
        {
            //隐藏所有子物体
            for (int i = 0; i < mGameObjects.Length; i++)
            {
                mGameObjects[i].SetActive(false);
            }
            mDisplay = false;
        }
	}
}
