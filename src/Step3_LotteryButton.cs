/*
 * Controls the tutorial lottery button through the instance set in Awake: PlayAnim(true) plays the
 * new-item clip and chains the icon clip after it, while PlayAnim(false) goes straight to the icon
 * clip.
 */
using UnityEngine;

public class Step3_LotteryButton : MonoBehaviour {
    private static Step3_LotteryButton mInstance;

    protected GameObject mGO;
    public Animation anim;

    void Awake()
    {
        mInstance = this;
        mGO = this.gameObject;
    }

    public static void SetEnable(bool b)
    {
        mInstance.mGO.SetActive(b);
    }

    public static void PlayAnim(bool start)
    {
        if (start)
        {
            ActiveAnimation AA = ActiveAnimation.Play(mInstance.anim, "RoomItemNew", AnimationOrTween.Direction.Forward);
            // One-shot, so the chained clip starts only once.
            EventDelegate.Add(AA.onFinished, mInstance.PlayNormalAnim, true);
        }
        else
        {
            mInstance.PlayNormalAnim();
        }
    }

    public void PlayNormalAnim()
    {
        ActiveAnimation AA = ActiveAnimation.Play(mInstance.anim, "Lottery_icon", AnimationOrTween.Direction.Forward);
    }
}
