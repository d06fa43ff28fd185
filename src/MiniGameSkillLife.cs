/*
 * Counts lives and regains one each time the inherited timer runs out, up to five. UseLife spends
 * a life, AddLife refunds or grants them, and Elapse turns expired periods into lives.
 */
using System;

public class MiniGameSkillLife : MiniGameSkillBase
{
    public MiniGameSkillLife(int life, double timeremain) : base(timeremain)
    {
        mLife = life;
    }

    public override bool Upgrade()
    {
        UnityEngine.Debug.Log("MiniGameSkillLife don't need upgrade");
        return false;
    }

    public override void Elapse(double time)
    {
        // Every full period in the time given regains a life, up to five.
        while (mLife < 5)
        {
            // Seconds left before this step; subtracting them from time carries any overflow into
            // the next period. With 10 seconds left and 25 elapsed, a life is gained and 15
            // seconds go into the fresh period.
            double left = TimeRemain.Subtract(GameDefine.DT_ZERO).TotalSeconds;
            base.Elapse(time);
            time -= left;
            if (TimeRemain.CompareTo(GameDefine.DT_ZERO) == 0)
            {
                mLife++;
                if (mLife < 5)
                {
                    TimeRemain = GameDefine.DT_LIFE_RECOVER;
                }
                UnityEngine.Debug.Log("MiniGameSkillLife : life++");
            }
            else
            {
                break;
            }
        }
    }

    public bool UseLife()
    {
        if (mLife > 0)
        {
            mLife--;
            // Only the drop from five starts a new period; below five the running timer keeps
            // counting.
            if (mLife == 4)
            {
                TimeRemain = GameDefine.DT_LIFE_RECOVER;
            }
            return true;
        }
        return false;
    }

    public void AddLife(int n)
    {
        mLife += n;
        if (mLife >= 5)
        {
            TimeRemain = GameDefine.DT_ZERO;
        }
    }

    public int Life
    {
        get { return mLife; }
    }

    private int mLife;
}
