/*
 * Lets the menu be dragged vertically and, on release, tweens it to the next open or closed
 * position; a click toggles it directly. mPlayForward alternates after each play. The menu
 * colliders stay disabled after a move until EnableMenuButton turns them back on.
 */
using UnityEngine;

public class PlayMainMenuTween : MonoBehaviour {
	public TweenPosition TweenAnim;
	public BoxCollider[] BoxCol;

	private Transform mRootTrans;
	private AnimationCurve myCurve;
	private bool isDrag = false;
	private bool mPlayForward = true;
	private UIRoot mRoot;
	private Transform mStretch;

	void Start()
	{
		mRootTrans = TweenAnim.transform;
		myCurve = TweenAnim.animationCurve;
	}

	void OnPress(bool isdown)
	{
		if (!isdown && isDrag)
		{
			isDrag = false;
			if (mPlayForward)
			{
				// Releasing after a drag tweens from where the menu was left to zero; in the other
				// direction Play(false) runs the tween backward, from the dragged position toward
				// (0,1500,0).
				TweenAnim.from = mRootTrans.localPosition;
				TweenAnim.to = Vector3.zero;
			}
			else
			{
				TweenAnim.from = new Vector3 (0, 1500, 0);
				TweenAnim.to = mRootTrans.localPosition;
			}
			TweenAnim.Play(mPlayForward);
			mPlayForward = !mPlayForward;
			SetActiveMenuButton(false);
		}
	}

	void OnClick()
	{
		TweenAnim.from = new Vector3 (0, 1500, 0);
		TweenAnim.to = Vector3.zero;
		TweenAnim.Play(mPlayForward);
		mPlayForward = !mPlayForward;
		SetActiveMenuButton(false);
	}

	void OnDrag(Vector2 delta)
	{
		if (!isDrag)
		{
			isDrag = true;
			// The UIRoot and UIStretch are looked up once per drag, at its first event.
			mRoot = NGUITools.FindInParents<UIRoot>(mRootTrans.gameObject);
			mStretch = NGUITools.FindInParents<UIStretch>(mRootTrans.gameObject).transform;
		}
		Vector3 off = Vector3.zero;
		// Converts the screen delta to local units and moves only the y axis: with
		// pixelSizeAdjustment 2 and a stretch scale of 0.5, a delta of 10 moves the menu 40 units.
		off.y = delta.y * mRoot.pixelSizeAdjustment / mStretch.localScale.x;
		mRootTrans.localPosition = mRootTrans.localPosition + off;
	}

	public void EnableMenuButton()
	{
		SetActiveMenuButton(true);
	}

	private void SetActiveMenuButton(bool b)
	{
		for (int i = 0;i < BoxCol.Length;++i)
		{
			BoxCol[i].enabled = b;
		}
	}
}
