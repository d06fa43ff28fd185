/*
 * Whenever enabled, plays the named clip on the target's animation in the chosen direction and
 * restarts it through Reset.
 */
using UnityEngine;

public class PlayAnimationOnEnable : MonoBehaviour {
    public GameObject animGO;
    public string ClipName;
    public AnimationOrTween.Direction direction;

    void OnEnable()
    {
        ActiveAnimation aa = ActiveAnimation.Play(animGO.animation, ClipName, direction);
        aa.Reset();
    }
}
