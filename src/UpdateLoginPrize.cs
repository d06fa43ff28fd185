/*
 * At Start, styles each login-prize slot from DataManager.LoginPrizeData and the player's
 * LoginPrizeIndex. The slot at the index gets the BG_NOW background and a running TweenRotation.
 * Each other slot gets BG_OTHER with the tween off. In each slot, a child named "State" shows the
 * claimed text before the index and the prize value from the index on, with font and colour
 * switched to match. A child named "Icon" gets its sprite and size from the prize type. Both fonts
 * are loaded once from scene prefabs.
 */
using UnityEngine;

public class UpdateLoginPrize : MonoBehaviour
{
    static string BG_NOW = "b_010_2";
    static string BG_OTHER = "b_010_1";
    static string ELEM_STATE = "State";
    static string ELEM_ICON = "Icon";

    static Color ColorBefore = new Color(0.96484375f, 0.8203125f, 0.41796875f);
    static Color ColorAfter = Color.white;

    static string FontName_loli = "loli0";
    static string FontName_93 = "BAUHS93";
    static string[] IconName = { "i_009_1", "Coin", "h_002", "d_001-big", "Gem", "d_003-2" };
    static int[,] IconScale = { { 146, 138 }, { 105, 106 }, { 98, 90 }, { 86, 85 }, { 111, 99 }, { 108, 116 } };
    public GameObject[] LoginPrize;
    private Transform mTrans;
    private DataManager dm;


    UIFont Font_loli;
    UIFont Font_93;

    void Start()
    {
        if (LoginPrize == null || LoginPrize.Length == 0)
        {
            Debug.LogError("UpdateLoginPrize : LoginPrize is null or empty");
        }

        GameObject ob = ScenePrefabList.Instance.GetSceneGOPrefab(FontName_loli);
        Font_loli = ob.GetComponent<UIFont>();
        ob = ScenePrefabList.Instance.GetSceneGOPrefab(FontName_93);
        Font_93 = ob.GetComponent<UIFont>();

        DataManager dm = DataManager.Instance;
        PlayerGameData myData = dm.GetMyGameData();
        mTrans = transform;
        SLoginPrize[] lp = dm.LoginPrizeData;
        // These checks only log. The loop still runs over LoginPrize.Length and reads lp[i], so lp
        // needs at least that many entries.
        if (lp.Length != LoginPrize.Length)
        {
            Debug.LogError("UpdateLoginPrize : real data len != ui item len.");
        }

        for (int i = 0; i < LoginPrize.Length; ++i)
        {
            UISprite us = LoginPrize[i].GetComponent<UISprite>();
            TweenRotation tr = LoginPrize[i].GetComponent<TweenRotation>();
            if (myData.LoginPrizeIndex == i)
            {
                us.spriteName = BG_NOW;
                tr.enabled = true;
            }
            else
            {
                us.spriteName = BG_OTHER;
                tr.enabled = false;
            }

            Transform trans = LoginPrize[i].transform;
            for (int j = 0; j < trans.childCount; j++)
            {
                Transform elemTr = trans.GetChild(j);
                // Children are found by exact name, so other children in a slot are skipped.
                if (elemTr.name.CompareTo(ELEM_STATE) == 0)
                {
                    UILabel ul = elemTr.GetComponent<UILabel>();
                    if (i < myData.LoginPrizeIndex)
                    {
                        ul.text = "已领取";
                        ul.color = ColorAfter;
                        ul.font = Font_loli;
                    }
                    else
                    {
                        // Timed prize types get a minutes suffix, so a value of 30 shows as
                        // "30min".
                        if (lp[i].prizeType == LoginPrizeType.GameProtector || lp[i].prizeType == LoginPrizeType.GameScoreBuff)
                        {
                            ul.text = string.Empty + lp[i].prizeValue + "min";
                        }
                        else
                        {
                            ul.text = string.Empty + lp[i].prizeValue;
                        }
                        
                        ul.color = ColorBefore;
                        ul.font = Font_93;
                    }
                }
                else if (elemTr.name.CompareTo(ELEM_ICON) == 0)
                {
                    UISprite iconSprite = elemTr.GetComponent<UISprite>();
                    // The prize type minus 10001 indexes both six-entry tables, so the type value
                    // must fall between 10001 and 10006. A value of 10002 gives index 1, which is
                    // "Coin" at 105 by 106.
                    iconSprite.spriteName = IconName[(int)lp[i].prizeType - 10001];
                    iconSprite.MakePixelPerfect();
                    iconSprite.width = IconScale[(int)lp[i].prizeType - 10001, 0];
                    iconSprite.height = IconScale[(int)lp[i].prizeType - 10001, 1];
                }
            }
        }
    }
}
