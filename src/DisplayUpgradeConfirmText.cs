/*
 * On enable, activates only the SkillText entry whose index equals the selected skill id; every
 * other entry is deactivated.
 */
using UnityEngine;
using StateGame;

public class DisplayUpgradeConfirmText : MonoBehaviour
{
    public UpdateUpgradeUI UpdateUpgradeUIScript;
    public GameObject[] SkillText;

    void OnEnable()
    {
        int selectID = UpdateUpgradeUIScript.GetSelectID();
        // A selected id outside the array leaves every entry inactive.
        for (int i = 0; i < SkillText.Length; i++)
        {
            if (i == selectID)
                SkillText[i].SetActive(true);
            else
                SkillText[i].SetActive(false);
        }
    }
}
