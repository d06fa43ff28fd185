/*
 * Sets up a floating prize popup with an icon and a coloured amount, restarts its position and
 * alpha tweens, and reparents it; DisableSelf destroys the whole object.
 */
using UnityEngine;

public class CleanRoomPrize : MonoBehaviour {
    /// <summary>
    /// Values start at 1, so Init subtracts 1 to index SpriteName and ValueColor; for example,
    /// Money is 3 and uses entry 2.
    /// </summary>
    public enum IconType
    {
        Fever = 1,
        Point,
        Money
    }

    public TweenPosition TP;
    public TweenAlpha TA_Icon;
    public TweenAlpha TA_Value;
    public UISprite IconSprite;
    public UILabel ValueLabel;

    static string[] SpriteName = new string[] { "i_009_1" , "tang", "Gem" };
    static Color32[] ValueColor = new Color32[]{ new Color32(254,132,132,255),//Fever
                                                    new Color32(251,210,98,255),//Point
                                                    new Color32(192,249,35,255)//Money
                                                };

    public void DisableSelf()
    {
        DestroyImmediate(this.gameObject);
    }

    public void Init(IconType type, int amount, Vector3 pos, Transform parent)
    {
        // The tweens are reset before reuse so each popup plays from its start values.
        TP.Reset();
        TA_Icon.Reset();
        TA_Value.Reset();

        IconSprite.spriteName = SpriteName[(int)type-1];
        ValueLabel.text = amount.ToString();
        ValueLabel.color = ValueColor[(int)type-1];

        this.transform.parent = parent;
        this.transform.localPosition = pos;
        // Scale is forced to one because reparenting keeps world scale and can leave a different
        // local scale.
        this.transform.localScale = Vector3.one;
    }
}
