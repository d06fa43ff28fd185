/*
 * Snaps a dragged panel back to x = 0, moving both its transform and its clip range so the content
 * and the clipping stay aligned. The reset runs on click when UseOnclick is set, or through
 * Resetboxposition, which takes an ActiveAnimation.
 */
using UnityEngine;

public class ResetBoxPosition : MonoBehaviour {
	private bool bInit = false;
	public bool UseOnclick = true;
	public GameObject DragPanel;
	private Transform mTrans;
	private UIPanel mPanel;
	private UIPlayAnimation uibpa;

	void Start()
	{
		if (!UseOnclick)
		{
			uibpa = this.gameObject.GetComponent<UIPlayAnimation>();
		}
	}

	void OnClick()
	{
		if (UseOnclick)
		{
			// While bInit is false, the transform and panel are fetched from DragPanel before they
			// are used.
			if (!bInit)
			{
				mTrans = DragPanel.transform;
				mPanel = DragPanel.GetComponent<UIPanel>();
			}
			Vector3 pos = mTrans.localPosition;
			pos.x = 0;
			mTrans.localPosition = pos;
			
			Vector4 vec = mPanel.clipRange;
			vec.x = 0;
			mPanel.clipRange = vec;
		}
	}

	void Resetboxposition(ActiveAnimation anim)
	{
		if (!bInit)
		{
			mTrans = DragPanel.transform;
			mPanel = DragPanel.GetComponent<UIPanel>();
		}
		Vector3 pos = mTrans.localPosition;
		pos.x = 0;
		mTrans.localPosition = pos;
		
		Vector4 vec = mPanel.clipRange;
		vec.x = 0;
		mPanel.clipRange = vec;
	}
}
