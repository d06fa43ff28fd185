/// <summary>
/// Holds the level score buff for levels 0 to 7, read from a public table; each Upgrade raises the
/// level by one. MiniGameSkillManager.ResetScoreBuff adds it only while the timer runs.
/// </summary>
public class MiniGameSkillScoreBuff : MiniGameSkillBase
{
    public MiniGameSkillScoreBuff(int lv, double timeremain)
        : base(timeremain)
    {
        mLV = lv;
        ResetSkill(lv);
    }

    /// <summary>
    /// Index is the level: level 4 adds 0.25.
    /// </summary>
    public static float[] ScoreBuffData = new float[] { 0f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f, 0.4f };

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
            mScoreBuff = ScoreBuffData[lv];
        }
        else
        {
            UnityEngine.Debug.Log("ResetSkillEnergy Error : LV=" + lv + " > 7"); 
        }
    }

    private float mScoreBuff;
    private int mLV;
    public int LV
    {
        get { return mLV; }
    }
    public float Buff
    {
        get { return mScoreBuff; }
    }
}
