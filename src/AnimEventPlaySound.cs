/*
 * Plays clips from a list when called, using the object's existing AudioSource or adding one in
 * Start that does not play on awake. Clips play only while DataManager reports sound on.
 */
using UnityEngine;

public class AnimEventPlaySound : MonoBehaviour {

    public AudioClip[] SoundClip;

    AudioSource mAS;
	// Use this for initialization
	void Start () {
	    if (audio)
        {
            mAS = audio;
        }
        else
        {
            mAS = gameObject.AddComponent<AudioSource>();
            mAS.playOnAwake = false;
        }
	}
	
	public void PlaySoundClip(int index)
    {
        // Any index at or past the end of the list is ignored.
        if (index >= SoundClip.Length)
            return;

        if (DataManager.Instance.HasSound)
        {
            if (mAS.isPlaying)
            {
                mAS.Stop();
            }
            mAS.PlayOneShot(SoundClip[index]);
        }
    }

    public void StopSoundClip()
    {
        mAS.Stop();
    }
}
