/*
 * Refreshes the upgrade button for the skill selected in UpdateUpgradeUI: cost label, enabled
 * state and the level-up versus max-level sprites. The static UpdateCostPoint works on the
 * instance stored in Awake, so it can be called only after that Awake has run.
 */
using UnityEngine;
using StateGame;

public class DisplayCostSkillPoint : MonoBehaviour
{
    public UpdateUpgradeUI UpdateUpgradeUIScript;
    public UILabel CostPoints;
    UnityEngine.BoxCollider mButton;

    public UISprite LvUpSprite;
    public UISprite MaxLvSprite;
    public UISprite ButtonBG;

    static DisplayCostSkillPoint mInstance;

    void Awake()
    {
        mInstance = this;
        mButton = transform.GetComponent<UnityEngine.BoxCollider>();
    }
    
    public static void UpdateCostPoint()
    {
        int selectID = mInstance.UpdateUpgradeUIScript.GetSelectID();
        int serverID = MiniGameSkillManager.ServerSkillType[selectID];
        // Levels below 7 show the next level's cost; 7 and above show the max-level state.
        int lv = MiniGameSkillManager.Instance.GetSkillLV(selectID);
        if(lv < 7)
        {
            int skillID = DataManager.Instance.GetSkillID(serverID, lv);
            // The next level's record is read from the id one past the current level's skill id.
            SKill skill = DataManager.Instance.GetSkillData(skillID+1);
            PlayerGameData pgd = DataManager.Instance.GetMyGameData();
            // Integer division: feverRemain 250 with Fever2SkillPoint 100 gives 2 points.
            int points = pgd.feverRemain / GameDefine.Fever2SkillPoint;

            // The collider is disabled and the background greyed when points fall short, so the
            // button cannot be clicked.
            if (points >= skill.upgrade_consume_fever)
            {
                mInstance.mButton.enabled = true;
                mInstance.ButtonBG.color = Color.white;
            }
            else
            {
                mInstance.mButton.enabled = false;
                mInstance.ButtonBG.color = Color.gray;
            }
            mInstance.CostPoints.enabled = true;
            mInstance.CostPoints.text = skill.upgrade_consume_fever.ToString();
            mInstance.LvUpSprite.enabled = true;
            mInstance.MaxLvSprite.enabled = false;
        }
        else if (lv >= 7)
        {
            mInstance.mButton.enabled = false;
            mInstance.ButtonBG.color = Color.gray;
            mInstance.CostPoints.enabled = false;
            mInstance.LvUpSprite.enabled = false;
            mInstance.MaxLvSprite.enabled = true;
        }
    }
}
