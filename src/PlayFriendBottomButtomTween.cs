/*
 * Restarts both assigned tweens from their beginning each time the object is enabled.
 */
using UnityEngine;

public class PlayFriendBottomButtomTween : MonoBehaviour {

	public UITweener NKTween;
	public UITweener BubbleTween;

	void OnEnable()
	{
		NKTween.Reset();
		BubbleTween.Reset();
		NKTween.Play();
		BubbleTween.Play();
	}
}
