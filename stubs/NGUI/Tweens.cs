// Part of the stand-in for the NGUI UI plugin: UITweener and the stock tweens. A tween runs in Update on the
// engine's Time.deltaTime, over `duration` seconds after `delay`, forward (factor 0 to 1) or back (1 to 0).
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public AnimationCurve animationCurve = new AnimationCurve();
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private int mDirection = 1;
    private bool mDelayStarted;
    private float mDelayLeft;

    public Direction direction
    {
        get { return mDirection < 0 ? Direction.Reverse : Direction.Forward; }
    }

    public void Play()
    {
        Play(true);
    }

    /// <summary>
    /// Runs from the current point towards the end of that direction; `enabled` stays true while it runs.
    /// </summary>
    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    public void Reset()
    {
        Reset(mDirection > 0);
    }

    /// <summary>
    /// Rewinds to the start of a play in that direction (0 forward, 1 back), shows that value at once and
    /// makes the next play wait its delay again. It does not start or stop the tween.
    /// </summary>
    public void Reset(bool forward)
    {
        mDirection = forward ? 1 : -1;
        mDelayStarted = false;
        mFactor = forward ? 0f : 1f;
        Sample(mFactor, false);
    }

    /// <summary>
    /// At the end of a play the end value is applied, the tween disables itself and onFinished fires.
    /// </summary>
    void Update()
    {
        float dt = Time.deltaTime;
        if (!mDelayStarted)
        {
            mDelayStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f)
            {
                return;
            }
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }

        if (duration > 0f)
        {
            mFactor += mDirection * dt / duration;
        }
        else
        {
            mFactor = mDirection > 0 ? 1f : 0f;
        }

        if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
        {
            mFactor = mDirection > 0 ? 1f : 0f;
            mDelayStarted = false;
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    private void Sample(float factor, bool isFinished)
    {
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

/// <summary>
/// Moves the object's localPosition.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Fades the alpha of the widget on the same object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIWidget mWidget;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mWidget == null)
        {
            mWidget = GetComponent<UIWidget>();
        }
        if (mWidget != null)
        {
            mWidget.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}

/// <summary>
/// Scales the object's localScale.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Tints the widget on the same object.
/// </summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private UIWidget mWidget;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mWidget == null)
        {
            mWidget = GetComponent<UIWidget>();
        }
        if (mWidget != null)
        {
            mWidget.color = Color.Lerp(from, to, factor);
        }
    }
}

/// <summary>
/// Turns the object's localEulerAngles.
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Moves the object between two other transforms: world position and localScale.
/// </summary>
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (from != null && to != null)
        {
            transform.position = Vector3.Lerp(from.position, to.position, factor);
            transform.localScale = Vector3.Lerp(from.localScale, to.localScale, factor);
        }
    }
}
