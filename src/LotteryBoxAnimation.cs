/*
 * Drives the box animations in a centred scrolling grid: when the centring script finishes moving,
 * every child's animation is stopped and only the centred child's plays. Each grid child must hold
 * its animated object as its own first child.
 */
using UnityEngine;

public class LotteryBoxAnimation : MonoBehaviour {
    private UICenterOnChild mCenterChildScript;
    private UIDraggablePanel mDraggablePanel;
    private Transform mTrans;
    private float cellWidth;

	// Use this for initialization
    void Start()
    {
        mCenterChildScript = this.gameObject.GetComponent<UICenterOnChild>();
        // Subscribed in Start, so a centring that finishes before Start runs triggers nothing.
        mCenterChildScript.onFinished += SetBoxAnimation;
        mDraggablePanel = this.gameObject.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
        mTrans = this.transform;
        cellWidth = this.gameObject.GetComponent<UIGrid>().cellWidth;
	}

    private void SetBoxAnimation()
    {
        StopAllAnimation();
        // Unity's implicit bool test on the legacy animation component skips children that have no
        // Animation.
        if (mCenterChildScript.centeredObject.transform.GetChild(0).animation)
        {
            mCenterChildScript.centeredObject.transform.GetChild(0).animation.Play();
        }
    }

    private void StopAllAnimation()
    {
        int num = mTrans.childCount;
        for(int i=0; i<num; i++)
        {
            Transform t = mTrans.GetChild(i);
            if (t.GetChild(0).animation)
            {
                t.GetChild(0).animation.Stop();
            }
        }
    }
}
