/*
 * Tracks a skill's remaining duration as a DateTime offset from GameDefine.DT_ZERO, so DT_ZERO
 * itself means expired. The constructor takes milliseconds. Elapse takes seconds and counts the
 * timer down without going below zero, and IsEffect reports whether time is left. A negative
 * starting time makes the skill everlasting, which freezes the timer and keeps the skill active.
 * LockEffect can hold a running skill active after its timer ends, and subclasses supply Upgrade
 * and their level data.
 */
using System;

public abstract class MiniGameSkillBase
{
    private bool mIsEverlasting;
    private DateTime mTimeRemain;
    private bool mKeepEffect;

    public abstract bool Upgrade();

    public MiniGameSkillBase(double timeremain)
    {
        // Milliseconds: 1500 gives a 1.5-second timer, and 0 starts already expired.
        if (timeremain >= 0)
        {
            mIsEverlasting = false;
            if(timeremain == 0)
            {
                mTimeRemain = GameDefine.DT_ZERO;
            }
            else
            {
                mTimeRemain = GameDefine.DT_ZERO.AddMilliseconds(timeremain);
            }
        }
        else
        {
            //永久生效
            mIsEverlasting = true;
            mTimeRemain = GameDefine.DT_ZERO;
        }
    }
    /// <summary>
    /// 流逝时间
    /// </summary>
    /// <param name="time"></param>
    public virtual void Elapse(double time)
    {
        // Negative time is ignored rather than added to the timer.
        if (mIsEverlasting || time < 0)
        {
            return;
        }
        // An expired timer stays expired.
        if (mTimeRemain.CompareTo(GameDefine.DT_ZERO) == 0)
        {
            return;
        }
        // If more time passed than remains, the timer clamps at DT_ZERO: 3 seconds left and 5
        // elapsed gives zero.
        if (GameDefine.DT_ZERO.AddSeconds(time).CompareTo(mTimeRemain) > 0)
        {
            mTimeRemain = GameDefine.DT_ZERO;
        }
        else
        {
            mTimeRemain = mTimeRemain.AddSeconds(-time);
        }
    }
    /// <summary>
    /// 继续生效（技能用）
    /// </summary>
    public void LockEffect(bool b)
    {
        if (mIsEverlasting)
        {
            //永久生效
            return;
        }
        // The lock is taken only while time remains; calling with false, or after the timer has
        // run out, releases it.
        if (b && mTimeRemain.CompareTo(GameDefine.DT_ZERO) > 0)
        {
            mKeepEffect = true;
        }
        else
        {
            mKeepEffect = false;
        }
    }
    /// <summary>
    ///   判断是否生效
    /// </summary>
    public bool IsEffect
    {
        get 
        {
            // A held lock keeps the skill active after its timer reaches DT_ZERO, until LockEffect
            // releases it.
            if (mIsEverlasting || mKeepEffect)
            {
                //永久生效-特殊生效
                return true;
            }
            return mTimeRemain.CompareTo(GameDefine.DT_ZERO) > 0;
        }
    }
    public DateTime TimeRemain
    {
        get 
        {
            // Callers reading time see zero for everlasting skills; IsEffect tells these apart
            // from expired ones.
            if (mIsEverlasting)
            {
                //永久生效
                return GameDefine.DT_ZERO;
            }
            return mTimeRemain;
        }
        set 
        {
            if (mIsEverlasting)
            {
                //永久生效
                return;
            }
            // Values below zero are ignored; DT_ZERO clears the timer.
            if (value.CompareTo(GameDefine.DT_ZERO) >= 0)
            {
                mTimeRemain = value;
            }
        }
    }
}

/// <summary>
/// 距离技能
/// </summary>

public class MiniGameSkillDistance : MiniGameSkillBase
{
    private static float[,] DistanceData = new float[,]{
    { 0, 200}, { 0, 400}, {100, 400}, {100, 600},
    { 200, 600}, {200, 800}, { 300, 800}, { 300, 1000 }        
        };

    public MiniGameSkillDistance(int lv, double timeremain)
        : base(timeremain)
    {
        mLV = lv;
        ResetSkill(lv);
    }

    public override bool Upgrade()
    {
        if (mLV < 7)
        {
            mLV++;
            ResetSkill(mLV);
            return true;
        }
        return false;
    }

    private void ResetSkill(int lv) 
    {
        if (lv < 8)
        {
            mMin = DistanceData[lv, 0];
            mMax = DistanceData[lv, 1];
        }
        else
        {
            UnityEngine.Debug.Log("ResetSkillDistance Error : LV=" + lv + " > 7"); 
        }
    }

    private float mMax;
    private float mMin;
    private int mLV;
    public int LV
    {
        get { return mLV; }
    }
    public float Min
    {
        get { return mMin; }
    }
    public float Max
    {
        get { return mMax; }
    }
}
