/*
 * Pulses the sprite's alpha down and up by AlphaSpeed per frame, not scaled by time. The direction
 * flips at 1 or at float.Epsilon, and the value that crossed the bound is still written for that
 * frame.
 */
using UnityEngine;

public class TouchScreen : MonoBehaviour
{
    UISprite mSprite;
    bool bAdd;
    [Range(0f, 1f)]
    public float AlphaSpeed;
    void Start()
    {
        mSprite = this.gameObject.GetComponent<UISprite>();
        bAdd = false;
    }

    void Update()
    {
        float alpha = mSprite.alpha;
        if (bAdd)
        {
            alpha += AlphaSpeed;
            if (alpha >= 1.0f)
            {
                bAdd = false;
            }
        }
        else
        {
            alpha -= AlphaSpeed;
            if (alpha <= float.Epsilon)
            {
                bAdd = true;
            }
        }
        mSprite.alpha = alpha;
    }
}
