/*
 * Drives a two-state music or sound toggle with NGUI tweens. It reads and writes
 * DataManager.Instance.HasMusic when isMusicButton is set and HasSound otherwise. OnEnable applies
 * the saved value at once through SetOnOff. A click plays the background and knob tweens. IsOn
 * flips and is saved only in OnFinished. mPlaying blocks further clicks until then.
 */
using UnityEngine;

public class SettingSwitch : MonoBehaviour
{
    public TweenAlpha BG_ON;
    public TweenAlpha BG_OFF;
    public TweenPosition Button;
    public bool IsOn;
    public bool isMusicButton;

    /// <summary>
    /// 是否正在过渡状态
    /// </summary>
    private bool mPlaying;
    private UISprite mSpriteOn;
    private UISprite mSpriteOff;

    /// <summary>
    /// mPlaying is cleared here, so a tween cut off by disabling the object cannot leave the switch
    /// locked.
    /// </summary>
    private void OnEnable()
    {
        mPlaying = false;
        if (isMusicButton)
        {
            SetOnOff(DataManager.Instance.HasMusic);
        }
        else
        {
            SetOnOff(DataManager.Instance.HasSound);
        }
        if (mSpriteOn == null)
        {
            mSpriteOn = BG_ON.gameObject.GetComponent<UISprite>();
        }
        if (mSpriteOff == null)
        {
            mSpriteOff = BG_OFF.gameObject.GetComponent<UISprite>();
        }
    }

    private void OnClick()
    {
        if (mPlaying)
        {
            return;
        }
        // The tweens are reset and played with the pre-click IsOn value as the direction; IsOn
        // itself changes in OnFinished.
        BG_ON.Reset(IsOn);
        BG_ON.Play(IsOn);

        BG_OFF.Reset(IsOn);
        BG_OFF.Play(IsOn);

        Button.Reset(IsOn);
        Button.Play(IsOn);

        // The true argument registers OnFinished as a one-shot callback, so repeated clicks do not
        // pile up handlers.
        EventDelegate.Add(Button.onFinished, OnFinished, true);
        mPlaying = true;
    }

    public void OnFinished()
    {
        mPlaying = false;
        IsOn = !IsOn;
        if (isMusicButton)
        {
            DataManager.Instance.HasMusic = IsOn;
        }
        else
        {
            DataManager.Instance.HasSound = IsOn;
        }
    }

    /// <summary>
    /// Sets the state without animation: resets the tweens, sets the sprite alphas directly (on
    /// 1/0, off 0/1) and writes the value back to DataManager. Both branches use the same alpha
    /// logic and differ only in the flag they save.
    /// </summary>
    public void SetOnOff(bool ison)
    {
        BG_ON.Reset(ison);

        BG_OFF.Reset(ison);

        Button.Reset(ison);

        IsOn = ison;
        if (mSpriteOn == null)
        {
            mSpriteOn = BG_ON.gameObject.GetComponent<UISprite>();
        }
        if (mSpriteOff == null)
        {
            mSpriteOff = BG_OFF.gameObject.GetComponent<UISprite>();
        }
        if (isMusicButton)
        {
            DataManager.Instance.HasMusic = IsOn;
            if (IsOn)
            {
                mSpriteOn.alpha = 1;
                mSpriteOff.alpha = 0;
            }
            else
            {
                mSpriteOn.alpha = 0;
                mSpriteOff.alpha = 1;
            }
        }
        else
        {
            DataManager.Instance.HasSound = IsOn;
            if (IsOn)
            {
                mSpriteOn.alpha = 1;
                mSpriteOff.alpha = 0;
            }
            else
            {
                mSpriteOn.alpha = 0;
                mSpriteOff.alpha = 1;
            }
        }
    }
}
