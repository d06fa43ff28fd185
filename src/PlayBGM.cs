/*
 * Puts one looping music source behind static Play and Stop calls; the first instance to wake
 * registers itself. Play switches tracks by index, does nothing if that track is already playing,
 * and stays silent while DataManager reports music off.
 */
using UnityEngine;

public class PlayBGM : MonoBehaviour {

    public AudioClip[] BGMs;

    AudioSource mAS;
    int mPlayingID = -1;

    static PlayBGM mInstance;

	void Awake () {
        if (mInstance == null)
        {
            if (mAS == null)
            {
                mAS = gameObject.AddComponent<AudioSource>();
                mAS.loop = true;
            }
            mInstance = this;
        }
	}

    void play(int index)
    {
        if (index >= BGMs.Length)
            return;

        if (mPlayingID == index)
            return;

        mAS.Stop();
        // The ID is cleared before the music check, so a later Play with the same index starts the
        // track again once music is back on.
        mPlayingID = -1;

        if (DataManager.Instance.HasMusic == false)
            return;

        mAS.clip = BGMs[index];
        mAS.Play();
        mPlayingID = index;
    }

    static public void Play(int index)
    {
        if (mInstance!=null)
        {
            mInstance.play(index);
        }
    }

    static public void Stop()
    {
        if (mInstance != null)
        {
            mInstance.mAS.Stop();
            mInstance.mPlayingID = -1;
        }
    }
}
