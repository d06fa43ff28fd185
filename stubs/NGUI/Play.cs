// Part of the stand-in for the NGUI UI plugin: ActiveAnimation, UIPlayAnimation and UIPlayTween, which play an
// Animation or tweens and fire onFinished when they end.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Added to the animation's object by Play; fires onFinished in the first Update in which the animation no
/// longer plays, then disables itself.
/// </summary>
public class ActiveAnimation : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private Animation mAnim;

    public static ActiveAnimation Play(Animation anim, Direction playDirection)
    {
        return Play(anim, null, playDirection);
    }

    /// <summary>
    /// Plays the clip (the default clip when clipName is empty). The engine's clips have no timeline, so
    /// both directions play the same way.
    /// </summary>
    public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection)
    {
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null)
        {
            aa = anim.gameObject.AddComponent<ActiveAnimation>();
        }
        aa.mAnim = anim;
        if (string.IsNullOrEmpty(clipName))
        {
            anim.Play();
        }
        else
        {
            anim.Play(clipName);
        }
        aa.enabled = true;
        return aa;
    }

    /// <summary>
    /// Rewinds the clip to its start; the engine's clips have no timeline, so there is nothing to move.
    /// </summary>
    public void Reset()
    {
    }

    void Update()
    {
        if (mAnim != null && mAnim.isPlaying)
        {
            return;
        }
        enabled = false;
        EventDelegate.Execute(onFinished);
    }
}

/// <summary>
/// Plays the first Animation on this object or its children when the object is clicked or Play is
/// called, and fires onFinished when it ends; with no animation it fires at once.
/// </summary>
public class UIPlayAnimation : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    void OnClick()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        Animation anim = GetComponentInChildren<Animation>();
        if (anim == null)
        {
            EventDelegate.Execute(onFinished);
            return;
        }
        ActiveAnimation aa = ActiveAnimation.Play(anim, forward ? Direction.Forward : Direction.Reverse);
        EventDelegate.Add(aa.onFinished, OnAnimationFinished, true);
    }

    private void OnAnimationFinished()
    {
        EventDelegate.Execute(onFinished);
    }
}

/// <summary>
/// Plays every tween on tweenTarget (this object when unset) in the given direction and fires onFinished once
/// all of them have finished; with no tween it fires at once.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private int mRunning;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = go.GetComponents<UITweener>();
        mRunning = tweens.Length;
        if (mRunning == 0)
        {
            EventDelegate.Execute(onFinished);
            return;
        }
        for (int i = 0; i < tweens.Length; ++i)
        {
            EventDelegate.Add(tweens[i].onFinished, OnTweenFinished, true);
            tweens[i].Play(forward);
        }
    }

    private void OnTweenFinished()
    {
        if (--mRunning == 0)
        {
            EventDelegate.Execute(onFinished);
        }
    }
}
