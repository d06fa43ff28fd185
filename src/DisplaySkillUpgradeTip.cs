/*
 * Shows the tip sprite on enable when any upgradeable skill below level 7 has a next-level cost
 * the player's points can cover.
 */
using UnityEngine;
using StateGame;

public class DisplaySkillUpgradeTip : MonoBehaviour
{
    UISprite sprite;

    void Awake()
    {
        sprite = this.transform.GetComponent<UISprite>();
    }

    void OnEnable()
    {
        PlayerGameData pgd = DataManager.Instance.GetMyGameData();
        int points = pgd.feverRemain / GameDefine.Fever2SkillPoint;
        bool setVisible = false;

        for (int i = 0; i < MiniGameSkillManager.Skill_Upgrade_Count; i++ )
        {
            int serverID = MiniGameSkillManager.ServerSkillType[i];
            int level = MiniGameSkillManager.Instance.GetSkillLV(i);
            if(level < 7)
            {
                int skillID = DataManager.Instance.GetSkillID(serverID, level);
                SKill nextSkill = DataManager.Instance.GetSkillData(skillID + 1);
                
                if (points >= nextSkill.upgrade_consume_fever)
                {
                    setVisible = true;
                    // One affordable upgrade is enough, so the scan stops at the first.
                    break;   
                }
            }
        }

        sprite.enabled = setVisible;
    }
}
