/// <summary>
/// Outcomes for a lottery item's skill, with None last at value 5.
/// </summary>
public enum LotteryItemSkill
{
    NewCollection,
    NewSkill,
    Perfect,
    SkillMax,
    SkillUp,
    None,
}
