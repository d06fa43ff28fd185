/*
 * On click, plays the assigned clip once if sound is enabled, adding an AudioSource the first time
 * one is needed.
 */
using UnityEngine;

public class PlayBtnSound : MonoBehaviour {

    public AudioClip SoundClip;

    private AudioSource mAS;

    void OnClick()
    {
        if (DataManager.Instance.HasSound)
        {
            if (mAS == null)
            {
                mAS = this.gameObject.AddComponent<AudioSource>();
                // playOnAwake is off so the new source stays silent until PlayOneShot.
                mAS.playOnAwake = false;
            }

            if (SoundClip != null)
            {
                mAS.PlayOneShot(SoundClip);
            }
        }
    }
}
