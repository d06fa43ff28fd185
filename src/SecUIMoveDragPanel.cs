/*
 * When enabled, looks for the room item whose state is marked new and, if the drag panel is
 * active, springs the panel so that item's parent sits at the clip centre. The UICenterOnChild on
 * the panel's first child is turned off while the spring runs and turned back on by the spring's
 * finish callbacks. Its drag-finished hook is pointed at onFinished, which hides the tutorial
 * detail UI during the RoomItemDetail step.
 */
using UnityEngine;

public class SecUIMoveDragPanel : MonoBehaviour
{
    public RoomItemList roomItemList;
    public UIDraggablePanel DragPanel;
    private UICenterOnChild mDragCenterScript;
    private float springStrength;
	void OnEnable(){
		if(mDragCenterScript == null)
		{
			mDragCenterScript = DragPanel.transform.GetChild(0).GetComponent<UICenterOnChild>();
			springStrength = mDragCenterScript.springStrength;
		}
		mDragCenterScript.onDragFinishedExtern = onFinished;
        GameObject go = null;
        var state = DataManager.Instance.GetRoomInfoNow().itemsState;
        // A UI item is matched to a state entry by comparing its object name with the entry's
        // sprite name, stopping at the first match. If several matches are new, the last one in
        // ItemList order wins.
        for (int i = 0; i < roomItemList.ItemList.Length; i++)
        {
            for (int j = 0; j < state.Length; j++)
            {
                int key = state[j].id;
                SItem itemData = DataManager.Instance.GetItemData(key);
                string name = itemData.spriteInfo.spriteName;
                if (name.CompareTo(roomItemList.ItemList[i].name) == 0)
                {
                    if (state[j].isNew)
                    {
                        go = roomItemList.ItemList[i];
                    }
                    break;
                }
            }
        }

		if (go != null && DragPanel.gameObject.activeSelf)
        {
			mDragCenterScript.enabled = false;
            Move(go.transform.parent.gameObject);
        }
	}


    void Move(GameObject go)
    {
        Vector4 clipOffset = DragPanel.panel.clipRange;

        Transform dpTrans = DragPanel.panel.cachedTransform;
        Vector3 center = dpTrans.localPosition;
        // The clip centre is the panel position shifted by the clip offset, converted to world
        // space so it can be compared with the item's world position.
        center.x += clipOffset.x;
        center.y += clipOffset.y;
        center = dpTrans.parent.TransformPoint(center);

        Vector3 offset1 = dpTrans.InverseTransformPoint(go.transform.position);
        Vector3 offset2 = dpTrans.InverseTransformPoint(center);
        Vector3 offset = offset1 - offset2;

        // Axes with zero drag scale are not moved, so the spring only travels along axes the panel
        // can scroll.
        if (DragPanel.scale.x == 0f) offset.x = 0f;
        if (DragPanel.scale.y == 0f) offset.y = 0f;
        if (DragPanel.scale.z == 0f) offset.z = 0f;

        SpringPanel sp = SpringPanel.Begin(DragPanel.gameObject,
            (dpTrans.localPosition - offset), springStrength);

        //注意OnFinished是按顺序执行的，不是同步的
		sp.onFinished = EnableCenterScript;
        sp.onFinished += mDragCenterScript.UpdateCenteredObject;
        sp.onFinished += mDragCenterScript.onFinished;
    }

	public void EnableCenterScript(){
		mDragCenterScript.enabled = true;
	}

	public void onFinished()
	{
		if (GameRunTimeEnv.tutorialStep == TutorialStep.RoomItemDetail)
		{
			TutorialUIManager.SetDisplay(TutorialUIManager.UI_Detail, false);
		}
	}
}
