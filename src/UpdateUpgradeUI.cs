using UnityEngine;
using UNetPkg;

/// <summary>
/// The mini-game's skill upgrade panel (Panel_Game_Upgread): the selected skill, a local index
/// below MiniGameSkillManager.Skill_Upgrade_Count, and its upgrade paid with fever points.
/// </summary>
public class UpdateUpgradeUI : MonoBehaviour
{
    private int mSelectID = 0;
    private int mSkillID;
    private int mCost;
    private bool mStarted = false;

    void Start()
    {
        mStarted = true;
        UpdateDisplays();
    }

    void OnEnable()
    {
        // On the first show the displays below are not awake yet: Start refreshes them.
        if (mStarted)
        {
            UpdateDisplays();
        }
    }

    public int GetSelectID()
    {
        return mSelectID;
    }

    /// <summary>
    /// Wired to each skill button with its local skill index.
    /// </summary>
    public void SelectSkill(int id)
    {
        mSelectID = id;
        UpdateDisplays();
    }

    /// <summary>
    /// Upgrades the selected skill to its next level at the cost DisplayCostSkillPoint shows. At level
    /// 7 or with too few points nothing is sent, as that display disables the button then.
    /// </summary>
    public void ConfirmUpgrade()
    {
        int lv = MiniGameSkillManager.Instance.GetSkillLV(mSelectID);
        if (lv >= 7)
        {
            return;
        }
        // The request carries the skill.xml id of the current level; the next level's row is id+1.
        mSkillID = DataManager.Instance.GetSkillID(MiniGameSkillManager.ServerSkillType[mSelectID], lv);
        mCost = DataManager.Instance.GetSkillData(mSkillID + 1).upgrade_consume_fever;
        if (DataManager.Instance.GetMyGameData().feverRemain / GameDefine.Fever2SkillPoint < mCost)
        {
            return;
        }
        NetWaitingUI.Instance.StartWait(SendUpgrade, UpgradeResult);
    }

    void SendUpgrade()
    {
        IBuff.BuffUpgrade(mSkillID, IBuffHandler.BuffUpgradeHandler);
    }

    void UpgradeResult(bool b, object param)
    {
        if (b)
        {
            PlayerGameData pgd = DataManager.Instance.GetMyGameData();
            pgd.feverRemain -= mCost * GameDefine.Fever2SkillPoint;
            DataManager.Instance.SetMyGameData(pgd);
            MiniGameSkillManager.Instance.UpgradeSkill(mSelectID);
            UpdateDisplays();
        }
    }

    void UpdateDisplays()
    {
        DisplayCostSkillPoint.UpdateCostPoint();
        DisplaySkillNameDesc.UpdateDisplay();
        DisplaySkillPoint.UpdateSkillPoints();
    }
}
