/// <summary>
/// Maps the protection skill's level, 0 to 7, to the protections a run starts with and to
/// GameHook.ElfLV. The constructor and Upgrade both write the shared static GameHook.ElfLV, so the
/// last protect skill built or upgraded decides it. MiniGameSkillManager counts these protections
/// only while the inherited timer runs.
/// </summary>
public class MiniGameSkillProtect : MiniGameSkillBase
{
    public MiniGameSkillProtect(int lv, double timeremain)
        : base(timeremain)
    {
        mLV = lv;
        ResetSkill(lv);
    }

    private int mProtectMax;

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
            // Level 5 gives 2 protections and ElfLV 3; level 7 gives 3 and ElfLV 4.
            switch (lv)
            {
                case 0:
                    mProtectMax = 0;
                    GameHook.ElfLV = 0;
                    break;
                case 1:
                    mProtectMax = 1;
                    GameHook.ElfLV = 0;
                    break;
                case 2:
                    mProtectMax = 1;
                    GameHook.ElfLV = 1;
                    break;
                case 3:
                    mProtectMax = 2;
                    GameHook.ElfLV = 1;
                    break;
                case 4:
                    mProtectMax = 2;
                    GameHook.ElfLV = 2;
                    break;
                case 5:
                    mProtectMax = 2;
                    GameHook.ElfLV = 3;
                    break;
                case 6:
                    mProtectMax = 3;
                    GameHook.ElfLV = 3;
                    break;
                case 7:
                    mProtectMax = 3;
                    GameHook.ElfLV = 4;
                    break;
            }
        }
        else
        {
            // Levels above 7 only log, leaving the count and ElfLV as they were.
            UnityEngine.Debug.Log("ResetSkillProtect Error : LV=" + lv + " > 7"); 
        }
    }
    private int mLV;
    public int LV
    {
        get { return mLV; }
    }
    public int ProtectMax
    {
        get { return mProtectMax; }
    }
}
