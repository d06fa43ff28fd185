/// <summary>
/// A timed paid skill with no levels that adds a fixed 0.5 score buff; MiniGameSkillManager counts
/// it only while the timer runs.
/// </summary>
public class MiniGameSkillPayScoreBuff : MiniGameSkillBase
{
    private static float mScoreBuff = 0.5f;
	public MiniGameSkillPayScoreBuff(double timeremain) : base(timeremain)
    {
    }

    public override bool Upgrade()
    {
        UnityEngine.Debug.Log("MiniGameSkillPayScoreBuff don't need Upgrade.");
        return false;
    }

    public float Buff
    {
        get { return mScoreBuff; }
    }
}
