/*
 * Keeps the first instance in a static field, so the static PlayStartAnimation plays that
 * instance's default clip forward and then sets the state to Starting. That instance's Start must
 * run before the static call.
 */
using UnityEngine;

public class MiniGamePlayStartAnimation : MonoBehaviour
{
	private static MiniGamePlayStartAnimation mInstance;
	private MiniGameData mgd;
	private Animation mAnim;

	void Start()
	{
		if (mInstance == null)
		{
			mInstance = this;
		}
		mgd = MiniGameData.Instance;
		mAnim = animation;
	}

	public static void PlayStartAnimation()
	{
		var ac = ActiveAnimation.Play(mInstance.mAnim, mInstance.mAnim.clip.name, AnimationOrTween.Direction.Forward);
		// The third argument registers the callback as one-shot, so repeated plays do not stack
		// callbacks.
		EventDelegate.Add(ac.onFinished, mInstance.OnFinished, true);
	}
	
	private void OnFinished()
	{
		mgd.State = GameState.Starting;
	}
}
