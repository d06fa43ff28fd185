/*
 * Drives the end-of-game result panel as a chain of steps, each started when the previous step's
 * count or tween finishes. OnEnable runs the one-time setup in Start, clears the shown score,
 * marks which collected items exist and starts counting up to the base score. Later steps pop in
 * the items, apply their summed buff multiplier, show active score-buff skills and apply the skill
 * multiplier. Then the chain stores a new best score, flies the candy and awards levelScore / 40
 * points. CalculateScore computes that final score without animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateGameResult : MonoBehaviour {

    //当前挑战分数动态显示的UI 
    public RotationNum LevelScore;
    //挑战中挑战过的最大分数
    public UILabel MaxScore;
    //玩家当前获得、使用、的道具、药物
    public Transform GotItemsRoot;
    //提升得分
    public Transform ScoreBuff;
    //提升得分需用道具
    public Transform ScoreBuffPay;
    //转换为糖果
    public Transform FlyCandy;
    //音效
    public AudioClip HighScore, GoldNormal, GoldExtern;

    //挑战数据类
    private MiniGameData mgd;
    //容器：收集道具
    private GameObject[] gotItems;
    //存放道具图片
    private UISprite[] gotItemsSprite;
    //道具开启动画
    private TweenScale[] gotItemsTweenScale;
    //未得道具
    private GameObject[] gotItemsNone;
    //new小标签
    private GameObject[] gotItemNew;
    //道具数量
    private GameObject[] gotItemNum;
    //页面飞出动画
    private TweenPosition[] gotItemNumTweenPosition;

    //以下初始化略麻烦
    private UIPlayAnimation ScoreBuffPA;
    private UIPlayAnimation ScoreBuffPayPA;
    private GameObject ScoreBuffNum;
    private GameObject ScoreBuffPayNum;
    private TweenPosition FlyCandyTP;
    private TweenAlpha FlyCandyTA;
    //播放声音
    private AudioSource mAS;
    /// <summary>
    /// Guards Start, which both Unity and OnEnable call. The arrays, lookups and added AudioSource
    /// must be set up only once.
    /// </summary>
    private bool init = false;

	void Start () {
        if (init == false)
        {
            //挑战数据类
            mgd = MiniGameData.Instance;

            //赋初值
            gotItems = new GameObject[GotItemsRoot.childCount];
            gotItemNew=new GameObject[GotItemsRoot.childCount];
            gotItemsNone = new GameObject[GotItemsRoot.childCount];
            gotItemNum = new GameObject[GotItemsRoot.childCount];
            gotItemsSprite = new UISprite[GotItemsRoot.childCount];
            gotItemsTweenScale = new TweenScale[GotItemsRoot.childCount];
            gotItemNumTweenPosition = new TweenPosition[GotItemsRoot.childCount];

            List<Transform> list = new List<Transform>();
            for (int i = 0; i < GotItemsRoot.childCount; i++)
            {
                list.Add(GotItemsRoot.GetChild(i));
            }
            // Orders children by the integer before the first underscore in their names, so 2_x
            // comes before 10_y. Each child name must have such a numeric prefix, or the parse
            // fails.
            list.Sort(delegate(Transform a, Transform b)
            {
                char split = '_';
                int i = int.Parse(a.name.Substring(0,a.name.IndexOf(split)));
                int j = int.Parse(b.name.Substring(0,b.name.IndexOf(split)));
                return i-j;
            });
            Transform[] sorted=list.ToArray();
            list.Clear();
            list = null;
            for (int i = 0; i < sorted.Length; i++)
            {
                // Sorted slot i is paired with mgd.ResultGotItem[i] in the later steps, so the
                // name prefixes set that pairing.
                gotItems[i] = sorted[i].gameObject;
                gotItemsTweenScale[i] = gotItems[i].GetComponent<TweenScale>();
                gotItemsTweenScale[i].enabled = false;
                gotItemsSprite[i] = gotItems[i].GetComponent<UISprite>();
                gotItemsSprite[i].enabled = false;
                for (int j = 0; j < sorted[i].childCount; j++)
                {
                    Transform child = sorted[i].GetChild(j);
                    // Children are matched by exact name. A slot missing one of these children
                    // leaves its entry null.
                    if (child.name.CompareTo("Number")==0)
                    {
                        gotItemNum[i] = child.gameObject;
                        gotItemNum[i].SetActive(false);
                        gotItemNumTweenPosition[i] = child.GetComponent<TweenPosition>();
                    }
                    else if (child.name.CompareTo("new")==0)
                    {
                        gotItemNew[i] = child.gameObject;
                        gotItemNew[i].SetActive(false);
                    }
                    else if (child.name.CompareTo("Sprite")==0)
                    {
                        gotItemsNone[i] = child.gameObject;
                    }
                }
            }
            ScoreBuffPA = ScoreBuff.GetComponent<UIPlayAnimation>();
            ScoreBuffPayPA = ScoreBuffPay.GetComponent<UIPlayAnimation>();
            for (int i = 0; i < ScoreBuff.childCount; i++)
            {
                if (ScoreBuff.GetChild(i).name.CompareTo("Number")==0)
                {
                    ScoreBuffNum = ScoreBuff.GetChild(i).gameObject;
                    ScoreBuffNum.SetActive(false);
                    break;
                }
            }

            for (int i = 0; i < ScoreBuffPay.childCount; i++)
            {
                if (ScoreBuffPay.GetChild(i).name.CompareTo("Number")==0)
                {
                    ScoreBuffPayNum = ScoreBuffPay.GetChild(i).gameObject;
                    ScoreBuffPayNum.SetActive(false);
                    break;
                }
            }
            // The candy tweens are read from FlyCandy's first child only.
            FlyCandyTP = FlyCandy.GetChild(0).GetComponent<TweenPosition>();
            FlyCandyTA = FlyCandy.GetChild(0).GetComponent<TweenAlpha>();
            PlayerGameData pgd = DataManager.Instance.GetMyGameData();
            MaxScore.text = string.Empty + pgd.maxGameScore;
            // Added at runtime rather than expected on the object; playOnAwake is off so it stays
            // silent until a step plays a clip.
            mAS = gameObject.AddComponent<AudioSource>();
            mAS.playOnAwake = false;
            init = true;
        }
	}
	
    /// <summary>
    /// Each time the panel is shown, the chain restarts from step 1. Start is called first because
    /// Unity runs OnEnable before Start, and the steps need the arrays.
    /// </summary>
    private void OnEnable()
    {
        Start();
        LevelScore.SetNumDirectly(0);
        //矫正
        FlyCandy.gameObject.SetActive(false);
        UpdateNewGotItem();
        UpdateStep1();
    }

    /// <summary>
    /// The result of SetNumRotationEff gates the looped sound. When it returns false, no sound
    /// starts, but step 2 still stops mAS.
    /// </summary>
    public void UpdateStep1()
    {
        // Each counting step sets onFinished to the next step (2, 4 or 6), which is how the chain
        // moves past the score count.
        bool b = LevelScore.SetNumRotationEff(mgd.levelScore);
        //加分
        LevelScore.onFinished = UpdateStep2;
        if(b && DataManager.Instance.HasSound)
        {
            mAS.clip=GoldNormal;
            mAS.loop = true;
            mAS.Play();
        }
    }
    
    public void UpdateStep2()
    {
        mAS.Stop();
        // d staggers the item pop-ins by 0.1 s each. For example, three existing items start at 0,
        // 0.1 and 0.2.
        float d = 0;
        TweenScale ts=null;
        MiniGameData.ResultBuffItem[] items = mgd.ResultGotItem;
        for (int i = 0; i < gotItems.Length; i++)
        {
            if (items[i].isexist)
            {
                gotItemNum[i].SetActive(true);
                ts = gotItemsTweenScale[i];
                ts.delay = d;
                ts.Reset();
                ts.Play(true);
                if (gotItemNumTweenPosition[i])
                {
                    gotItemNumTweenPosition[i].Reset();
                    gotItemNumTweenPosition[i].Play(true);
                    Transform tf = gotItemNumTweenPosition[i].transform;
                    for (int j = 0; j < tf.childCount; j++)
                    {
                        TweenAlpha tmp = tf.GetChild(j).GetComponent<TweenAlpha>();
                        tmp.Reset();
                        tmp.Play(true);
                    }
                }
                d += 0.1f;
            }
        }
        // ts ends as the last started tween, which has the longest delay, so step 3 waits for it.
        // With no items, step 3 runs at once. The true flag makes the handler one-shot, so
        // reopening the panel does not pile up step-3 calls.
        if (ts == null)
        {
            UpdateStep3();
        }
        else
        {
            EventDelegate.Add(ts.onFinished, UpdateStep3, true);
        }
    }

    public void UpdateStep3()
    {
        MiniGameData.ResultBuffItem[] items = mgd.ResultGotItem;
        // Item buffs add together. For example, items worth 0.2 and 0.3 give 1.5, so 200 becomes
        // 300.
        float multip = 1.0f;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].isexist)
            {
                multip += items[i].buffvalue;
            }
        }
        mgd.levelScore = Mathf.RoundToInt(mgd.levelScore * multip);
        bool b = LevelScore.SetNumRotationEff(mgd.levelScore);
        //加分
        LevelScore.onFinished = UpdateStep4;
        if (b&& DataManager.Instance.HasSound)
        {
            mAS.clip = GoldExtern;
            mAS.loop = true;
            mAS.Play();
        }
    }

    /// <summary>
    /// Each branch waits on its own panel's TweenPosition; with both, on ScoreBuffPay's.
    /// </summary>
    public void UpdateStep4()
    {
        mAS.Stop();
        TweenPosition tp=null;
        if (MiniGameSkillManager.Instance.IsSkillEffect(MiniGameSkillManager.SkillType.ScoreBuff))
        {
            ScoreBuffNum.SetActive(true);
            ScoreBuffPA.Play(true);
            tp = ScoreBuff.GetComponent<TweenPosition>();
        }
        if (MiniGameSkillManager.Instance.IsSkillEffect(MiniGameSkillManager.SkillType.ScoreBuffPay))
        {
            ScoreBuffPayPA.Play(true);
            ScoreBuffPayNum.SetActive(true);
            tp = ScoreBuffPay.GetComponent<TweenPosition>();
        }
        if (tp == null)
        {
            UpdateStep5();
        }
        else
        {
            EventDelegate.Add(tp.onFinished, UpdateStep5, true);
        }
    }

    public void UpdateStep5()
    {
        //获取加倍值
        float multip = 1 + MiniGameSkillManager.Instance.ScoreBuff;
        // A ScoreBuff of zero or less skips the recount and goes straight to step 6. For example,
        // a ScoreBuff of 0.5 turns 300 into 450.
        if (multip > 1)
        {
            mgd.levelScore = Mathf.RoundToInt(mgd.levelScore * multip);
            bool b = LevelScore.SetNumRotationEff(mgd.levelScore);
            //加分
            LevelScore.onFinished = UpdateStep6;
            if (b && DataManager.Instance.HasSound)
            {
                mAS.clip = GoldExtern;
                mAS.loop = true;
                mAS.Play();
            }
        }
        else
        {
            UpdateStep6();
        }
    }

    public void UpdateStep6()
    {
        mAS.Stop();
        PlayerGameData pgd = DataManager.Instance.GetMyGameData();
        // The best score is saved only when beaten, but MaxScore is refreshed either way.
        if (pgd.maxGameScore < mgd.levelScore)
        {
            pgd.maxGameScore = mgd.levelScore;
            DataManager.Instance.SetMyGameData(pgd);

            if (DataManager.Instance.HasSound)
            {
                mAS.PlayOneShot(HighScore);
            }
        }
        MaxScore.text = string.Empty + pgd.maxGameScore;

        // Candy is one per 40 points by integer division, so 450 gives 11. Scores under 40 skip
        // the fly animation and add 0.
        if (mgd.levelScore / 40 > 0)
        {
            FlyCandy.gameObject.SetActive(true);
            FlyCandyTP.Reset();
            FlyCandyTP.Play(true);
            FlyCandyTA.Reset();
            FlyCandyTA.Play(true);
            EventDelegate.Add(FlyCandyTP.onFinished, UpdateStep7, true);
        }
        else
        {
            UpdateStep7();
        }
    }

    public void UpdateStep7()
    {
        FlyCandy.gameObject.SetActive(false);
        mgd.AddPoint(mgd.levelScore / 40);
        if (GameRunTimeEnv.tutorialStep == TutorialStep.IntroOver)
        {
            MiniGameTech.Instance.DisplayIntroOver(true);
        }
    }

    /// <summary>
    /// Called before the count starts to set each slot's look. An existing item shows its sprite,
    /// hides the empty marker and number (step 2 shows the number) and shows new only when flagged.
    /// An absent item shows only the empty marker.
    /// </summary>
    public void UpdateNewGotItem()
    {
        MiniGameData.ResultBuffItem[] items=mgd.ResultGotItem;
        for (int i = 0; i < gotItems.Length; i++)
        {
            if (items[i].isexist)
            {
                gotItemsSprite[i].enabled = true;
                gotItemsNone[i].SetActive(false);
                gotItemNum[i].SetActive(false);
                if (items[i].isnew)
                {
                    gotItemNew[i].SetActive(true);
                }
                else
                {
                    gotItemNew[i].SetActive(false);
                }
            }
            else
            {
                gotItemsSprite[i].enabled = false;
                gotItemsTweenScale[i].enabled = false;
                gotItemNum[i].SetActive(false);
                gotItemsNone[i].SetActive(true);
                gotItemNew[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Repeats the multipliers of steps 3 and 5 without animation and without changing levelScore.
    /// It rounds after each multiplier, as the steps do. For example, 200 with item sum 1.5 and
    /// ScoreBuff 0.5 gives 300, then 450.
    /// </summary>
    public static int CalculateScore()
    {
        MiniGameData.ResultBuffItem[] items = MiniGameData.Instance.ResultGotItem;
        int score = MiniGameData.Instance.levelScore;
        // A score of zero or less returns 0 without any multiplier.
        if (score > 0)
        {
            //获取道具加倍值
            float multip =1.0f;
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].isexist)
                {
                    multip += items[i].buffvalue;
                }
            }

            score = Mathf.RoundToInt(score * multip);

            //获取技能类型加倍值
            multip = 1 + MiniGameSkillManager.Instance.ScoreBuff;

            score = Mathf.RoundToInt(score * multip);

            return score;
        }
        return 0;
    }
}
