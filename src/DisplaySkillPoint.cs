/*
 * Writes the player's available skill points, feverRemain divided by Fever2SkillPoint, to the
 * attached label.
 */
using UnityEngine;

public class DisplaySkillPoint : MonoBehaviour
{
    UILabel Points;
    Transform mTran;
    static DisplaySkillPoint mInstance;

    void Awake()
    {
        mInstance = this;
        mTran = transform;
    }

    public static void UpdateSkillPoints()
    {
        if(mInstance.Points == null)
        {
            mInstance.Points = mInstance.mTran.GetComponent<UILabel>();
        }
        PlayerGameData pgd = DataManager.Instance.GetMyGameData();
        int points = pgd.feverRemain / GameDefine.Fever2SkillPoint;
        // D3 pads to three digits, so 7 shows as "007".
        mInstance.Points.text = points.ToString("D3");
    }
}
