/// <summary>
/// Holds the energy skill's maximum for levels 0 to 7, read from a fixed table; Upgrade stops at
/// level 7. MiniGameSkillManager adds item energy and drains the total by frame time, so the values
/// act as seconds.
/// </summary>
public class MiniGameSkillEnergy : MiniGameSkillBase
{
    public MiniGameSkillEnergy(int lv, double timeremain)
        : base(timeremain)
    {
        mLV = lv;
        ResetSkill(lv);
    }

    /// <summary>
    /// Index is the level: level 3 gives 6.5 seconds.
    /// </summary>
    private static float[] EnergyData = new float[] { 2.5f, 3.5f, 4.5f, 6.5f, 7.5f, 8.5f, 10.5f, 11.5f };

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
            mMax = EnergyData[lv];
        }
        else
        {
            UnityEngine.Debug.Log("ResetSkillEnergy Error : LV=" + lv + " > 7");
        }
    }

    private float mMax;
    private int mLV;
    public int LV
    {
        get { return mLV; }
    }
    public float Max
    {
        get { return mMax; }
    }
}
