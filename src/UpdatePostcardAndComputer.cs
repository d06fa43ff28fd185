/*
 * Keeps a row of tag sprites in step with the child a UICenterOnChild has centered. The centered
 * child's tag shows ItemTagName_Now and every other tag shows ItemTagName_Other. Start caches both
 * child lists and hooks UpdateDragItemUI to onFinished, and OnEnable reruns Start so the tags are
 * reset each time the object is shown. Tag i is matched to drag child i by index, so the tag root
 * needs at least as many children as the drag root.
 */
using UnityEngine;

public class UpdatePostcardAndComputer : MonoBehaviour
{
	public UICenterOnChild	DragCenterScript;
	public Transform		DragItemTagsRoot;
	
	private UISprite[]		itemTags;
	private GameObject[]	dragItem;
	private string 			ItemTagName_Now = "z_2";
	private string 			ItemTagName_Other = "z_1";
	
	// Use this for initialization
	void Start ()
	{
		if (DragCenterScript == null)
		{
			Debug.LogError("Update Upgrade UI Scritp Err: DragCenterScript = null.");
			return;
		}
		if (DragItemTagsRoot == null)
		{
			Debug.LogError("Update Upgrade UI Scritp Err: DragItemTagsRoot = null.");
			return;
		}
		
		DragCenterScript.onFinished = UpdateDragItemUI;
		
		itemTags = new UISprite[DragItemTagsRoot.childCount];
		for (int i = 0; i < itemTags.Length; ++i)
		{
			itemTags[i] = DragItemTagsRoot.GetChild(i).GetComponent<UISprite>();
		}
		
		dragItem = new GameObject[DragCenterScript.transform.childCount];
		for (int i = 0; i < dragItem.Length; ++i)
		{
			dragItem[i] = DragCenterScript.transform.GetChild(i).gameObject;
			
			if (DragCenterScript.centeredObject == dragItem[i])
			{
				itemTags[i].spriteName = ItemTagName_Now;
			}
			else
			{
				itemTags[i].spriteName = ItemTagName_Other;
			}
			// Before anything is centered, the first tag is marked as current.
			if (DragCenterScript.centeredObject == null && i == 0)
				itemTags[i].spriteName = ItemTagName_Now;
		}
	}
	void OnEnable()
	{
		Start();
	}
	
	
	public void UpdateDragItemUI()
	{
		for (int i = 0; i < dragItem.Length; ++i)
		{
			if (DragCenterScript.centeredObject == dragItem[i])
			{
				itemTags[i].spriteName = ItemTagName_Now;
			}
			else
			{
				itemTags[i].spriteName = ItemTagName_Other;
			}
		}
	}
}
