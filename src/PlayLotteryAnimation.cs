/*
 * Each time it is enabled, replays this object's animation from the start, has the fever rotation
 * counter update when it finishes, and plays the sound once if sound is on.
 */
using UnityEngine;

public class PlayLotteryAnimation : MonoBehaviour {
    public UpdateRotateFever RotateNum;
    public AudioClip Sound;
    private Animation anim;
    private AudioSource mAS;
    void OnEnable()
    {
        if (anim == null)
        {
            anim = this.animation;
        }
        ActiveAnimation aa = ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);
        aa.Reset();
        EventDelegate.Add(aa.onFinished, RotateNum.SetRotateNum);

        // The AudioSource is created on the first enable and reused afterwards.
        if (mAS == null)
        {
            mAS = this.gameObject.AddComponent<AudioSource>();
            mAS.playOnAwake = false;
        }

        if(DataManager.Instance.HasSound)
        {
            mAS.Stop();
            mAS.PlayOneShot(Sound);
        }
    }
}
