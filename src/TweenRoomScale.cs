/*
 * NGUI tween that drives the room's scale factor and a cover sprite's alpha together. Each update
 * interpolates both between their start and end values, has RoomScale reapply scale and position,
 * and, unless the cover is ignored, hides the cover at the end of a forward run and shows it
 * otherwise. SetTweenValue should be called before playing, since every range defaults to 1 to 1
 * and changes nothing.
 */
using UnityEngine;

public class TweenRoomScale : UITweener
{
    private float mScaleFrom = 1.0f, mScaleTo = 1.0f;
    private float mAlphaFrom = 1.0f, mAlphaTo = 1.0f;

    public GameObject Cover;
    private bool mIgnoreCover;

    private Transform mTrans;
    private RoomScale mRS;
    private UISprite mCoverSprite;
	// Use this for initialization
    void Awake()
    {
        mRS = GetComponent<RoomScale>();
        mCoverSprite = Cover.GetComponent<UISprite>();
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Example: with scale running from 1 to 2 and a factor of 0.5, the room scale factor
        // becomes 1.5.
        mRS.ScaleFactor = Mathf.Lerp(mScaleFrom, mScaleTo, factor);
        mRS.UpdateRoomScaleAndPos(Vector2.zero);

        mCoverSprite.alpha = Mathf.Lerp(mAlphaFrom, mAlphaTo, factor);

        if (!mIgnoreCover)
        {
            // Any update other than the last one of a forward run turns the cover back on, so a
            // reverse run keeps it visible.
            if (isFinished && direction == AnimationOrTween.Direction.Forward)
            {
                Cover.SetActive(false);
            }
            else if (!Cover.activeSelf)
            {
                Cover.SetActive(true);
            }
        }
    }

    public void SetTweenValue(float scalefrom, float scaleto, float alphafrom, float alphato, bool ignoreCover)
    {
        mScaleFrom = scalefrom;
        mScaleTo = scaleto;
        mAlphaFrom = alphafrom;
        mAlphaTo = alphato;
        mIgnoreCover = ignoreCover;
    }
}
