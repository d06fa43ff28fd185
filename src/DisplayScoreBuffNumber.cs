/*
 * Restarts the position tween whenever enabled and, when ModifyNum is set, shows the current score
 * buff percentage as two digit sprites.
 */
using UnityEngine;
using StateGame;

public class DisplayScoreBuffNumber : MonoBehaviour
{
    public UISprite _10;
    public UISprite _01;
    public bool ModifyNum = true;

    TweenPosition mTP;

    void OnEnable()
    {
        if (mTP == null)
        {
            mTP = this.GetComponent<TweenPosition>();
        }

        mTP.Reset();
        mTP.Play();
        
        if(ModifyNum)
        {
            int skilllevel = MiniGameSkillManager.Instance.GetSkillLV(MiniGameSkillManager.Skill_ScoreBuff);
            // ScoreBuffData is indexed directly by skill level; a value of 0.25 gives percent 25.
            int percent = Mathf.RoundToInt(MiniGameSkillScoreBuff.ScoreBuffData[skilllevel] * 100);

            int ten = percent / 10;
            int one = percent % 10;

            // Sprite names are the digit followed by "_5", so 25 shows "2_5" and "5_5".
            _10.spriteName = ten.ToString() + "_5";
            _01.spriteName = one.ToString() + "_5";
        }
    }
}
