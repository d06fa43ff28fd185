/*
 * Fills the name and description labels for the skill selected in UpdateUpgradeUI at its current
 * level. The static UpdateDisplay forwards to the instance set in Awake.
 */
using UnityEngine;
using StateGame;

public class DisplaySkillNameDesc : MonoBehaviour
{
    public UpdateUpgradeUI updateUpgradeUI;
    public UILabel SkillName;
    public UILabel SkillDesc;

    static DisplaySkillNameDesc mInstance;

    void Awake()
    {
        mInstance = this;
    }
    
    public static void UpdateDisplay()
    {
        mInstance.updatedisplay();
    }

    void updatedisplay()
    {
        int id = updateUpgradeUI.GetSelectID();
        int serverID = MiniGameSkillManager.ServerSkillType[id];
        int level = MiniGameSkillManager.Instance.GetSkillLV(id);
        // Unlike the cost display, this reads the current level's record, not the next one.
        int skillID = DataManager.Instance.GetSkillID(serverID, level);
        SKill skill = DataManager.Instance.GetSkillData(skillID);

        // Name and description fields are keys resolved through ExternalTextManager with table 0.
        SkillName.text = ExternalTextManager.Instance.EGetStringByStr(0, skill.name);
        SkillName.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

        SkillDesc.text = ExternalTextManager.Instance.EGetStringByStr(0, skill.desc);

        SkillName.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
    }
}
