/*
 * Shows at most one of five result badges, chosen by the static type field, which other code sets
 * before this object is enabled. All five are hidden first, so None or any unlisted value leaves
 * none visible.
 */
using UnityEngine;

public class DisplayLotteryItemSkill : MonoBehaviour {
	//新收集
	public GameObject NewCollection;
	//新技能
	public GameObject NewSkill;
	//完美
	public GameObject Perfect;
	//技能满级
	public GameObject SkillMax;
	//技能等级提升
	public GameObject SkillUp;
	
	/// <summary>
	/// Because the field is static, one value is shared by every instance.
	/// </summary>
	public static LotteryItemSkill type = LotteryItemSkill.None;
	
	void Start () {
		NewCollection.SetActive( false );
		NewSkill.SetActive( false );
		Perfect.SetActive( false );
		SkillMax.SetActive( false );
		SkillUp.SetActive( false );
		
		switch ( type )
		{
		case LotteryItemSkill.NewCollection: NewCollection.SetActive(true);  break;
		case LotteryItemSkill.NewSkill: NewSkill.SetActive(true); break;
		case LotteryItemSkill.Perfect: Perfect.SetActive(true); break;
		case LotteryItemSkill.SkillMax: SkillMax.SetActive(true); break;
		case LotteryItemSkill.SkillUp: SkillUp.SetActive(true); break;
		}
	}//Start
	
	/// <summary>
	/// Start is rerun on every enable so the badge follows the latest type. On the first activation
	/// Unity also calls Start itself, which repeats the same work.
	/// </summary>
	void OnEnable()
	{
		Start();
	}//OnEnable
}//class end
