using UnityEngine;
using StateGame;

public class DisplaySkillUpgradeTip : MonoBehaviour
{
    UISprite sprite;

    void Awake()
    {
        sprite = this.transform.GetComponent<UISprite>();
    }

    /// <summary>
    /// The tip is shown if any skill below level 7 can afford its next level. It stops at the first
    /// one found.
    /// </summary>
    void OnEnable()
    {
        PlayerGameData pgd = DataManager.Instance.GetMyGameData();
        int points = pgd.feverRemain / GameDefine.Fever2SkillPoint;
        bool setVisible = false;

        for (int i = 0; i < MiniGameSkillManager.Skill_Upgrade_Count; i++ )
        {
            int sserverID = MiniGameSkillManager.ServerSkillType[i];
            int slevel = MiniGameSkillManager.Instance.GetSkillLV(i);
            if(slevel < 7)
            {
                int sId = DataManager.Instance.GetSkillID(sserverID, slevel);
                // The next level's cost is read at id+1, as in DisplayCostSkillPoint.
                SKill sSkill = DataManager.Instance.GetSkillData(sId + 1);
                int sCpoint = sSkill.upgrade_consume_fever;
                
                if (points >= sCpoint)
                {
                    setVisible = true;
                    break;   
                }
            }
        }

        sprite.enabled = setVisible;
    }
}
