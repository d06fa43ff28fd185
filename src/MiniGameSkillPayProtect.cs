/// <summary>
/// A timed paid skill with no levels that grants one protection; MiniGameSkillManager counts it
/// only while the timer runs.
/// </summary>
public class MiniGameSkillPayProtect : MiniGameSkillBase
{
    private static int mProtectMax = 1;
    public MiniGameSkillPayProtect(double timeremain)
        : base(timeremain)
    {
    }

    public override bool Upgrade()
    {
        UnityEngine.Debug.Log("MiniGameSkillPayProtect don't need Upgrade.");
        return false;
    }
    
    public int ProtectMax
    {
        get { return mProtectMax; }
    }
}
