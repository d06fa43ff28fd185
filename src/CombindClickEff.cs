/*
 * Swaps the target UISprite between the normal and pressed sprite names as this object is pressed
 * and released, then resizes it to the sprite's native size times fixedscale.
 */
using UnityEngine;

public class CombindClickEff : MonoBehaviour
{
    public GameObject target;
    public string normalSprite;
    public string pressedSprite;
    public float fixedscale = 1.0f;
    private UISprite tarSprite;

    // Use this for initialization
    void Start()
    {
        tarSprite = target.GetComponent<UISprite>();
        tarSprite.spriteName = normalSprite;
    }

    void OnPress(bool pressed)
    {
        if (this.enabled && tarSprite != null)
        {
            tarSprite.spriteName = pressed ? pressedSprite : normalSprite;
            // MakePixelPerfect resets the size first, so the scaling does not build up; a 100x40
            // sprite with fixedscale 1.2 becomes 120x48, and the int cast drops any fraction.
            tarSprite.MakePixelPerfect();
            tarSprite.width = (int)(tarSprite.width * fixedscale);
            tarSprite.height = (int)(tarSprite.height * fixedscale);
        }

    }
}
