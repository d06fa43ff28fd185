/*
 * Shows ActiveIcon only when the skill of the configured type is in effect, checked each time the
 * object is enabled.
 */
using StateGame;
using UnityEngine;

public class DisplayActiveBuff : MonoBehaviour
{
    public MiniGameSkillManager.SkillType type;
    public UISprite ActiveIcon;

    void OnEnable()
    {
        if(MiniGameSkillManager.Instance.IsSkillEffect(type))
        {
            ActiveIcon.enabled = true;
        }
        else
        {
            ActiveIcon.enabled = false;
        }
    }
}
