/*
 * Plays the normal or the rare clip each time the object is enabled and stops playback when it is
 * disabled. A static flag set through SetLotteryRareSound picks the clip for every instance, and
 * nothing plays while DataManager reports sound off.
 */
using UnityEngine;

public class LotteryRareSound : MonoBehaviour {

    public AudioClip NormalAudio;
    public AudioClip RareAudio;

    static bool UseRareAudio = false;
    AudioSource mAS;

    bool mInit = false;
	// Use this for initialization
	void Start () {
        if (audio)
        { mAS = audio; }
        else
        { mAS = gameObject.AddComponent<AudioSource>(); }

        mInit = true;
	}

    void OnEnable()
    {
        // OnEnable runs before Start, so the source is set up here on first use.
        if (!mInit)
        {
            Start();
        }
        if (DataManager.Instance.HasSound)
        {
            if (UseRareAudio)
            { mAS.PlayOneShot(RareAudio); }
            else
            { mAS.PlayOneShot(NormalAudio); }
        }
    }

    void OnDisable()
    {
        if (!mInit)
        {
            Start();
        }
        mAS.Stop();
    }

    public static void SetLotteryRareSound(bool useRare)
    {
        UseRareAudio = useRare;
    }
}
