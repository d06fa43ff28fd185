/// <summary>
/// Holds the angel skill's rate for levels 0 to 7, read from a fixed table; each Upgrade raises the
/// level by one. MiniGameSkillManager adds item bonuses to RateMax.
/// </summary>
public class MiniGameSkillAngel : MiniGameSkillBase
{
    public MiniGameSkillAngel(int lv, double timeremain)
        : base(timeremain)
    {
        mLV = lv;
        ResetSkill(lv);
    }

    /// <summary>
    /// Index is the level: level 3 gives 0.34.
    /// </summary>
    private static float[] AngelData = new float[] { 0, 0.15f, 0.25f, 0.34f, 0.43f, 0.52f, 0.61f, 0.70f };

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
            mRate = AngelData[lv];
        }
        else
        {
            UnityEngine.Debug.Log("ResetSkillAngel Error : LV=" + lv + " > 7");
        }
    }

    private float mRate;
    private int mLV;
    public int LV
    {
        get { return mLV; }
    }
    public float RateMax
    {
        get { return mRate; }
    }
}
