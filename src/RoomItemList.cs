/*
 * Matches a room's item objects to the room's current item states: it enables owned items, records
 * their ids and marks new ones with a flag prefab. Each instance adds itself to AllRoomItemList on
 * Start. UpdateItemState compares each item object's name with the sprite name of each state. On
 * first entry new items are queued and flagged one at a time through AddItemListNewFlag. The
 * container, if set, is shown when its own item exists, and it is flagged when any item was queued
 * as new.
 */
using UnityEngine;

public class RoomItemList : MonoBehaviour {

	public static System.Collections.Generic.List<RoomItemList> AllRoomItemList = 
		new System.Collections.Generic.List<RoomItemList>();

	/// <summary>
	/// The flag prefabs are loaded once and shared by all instances.
	/// </summary>
	static GameObject newItemRoom = null;
	static GameObject newStarRoom = null;

    public GameObject ItemListContainer;
    public GameObject[] ItemList;
	/// <summary>
	/// Items waiting for their new flag, taken from the front by AddItemListNewFlag.
	/// </summary>
	BetterList<GameObject> newItemList = new BetterList<GameObject>();

	void Start()
	{
		if (newItemRoom == null) {
			newItemRoom = ScenePrefabList.Instance.GetSceneGOPrefab ("new_item_room");
		}

		if (newStarRoom == null) {
			newStarRoom = ScenePrefabList.Instance.GetSceneGOPrefab ("new_star_room");
		}

		AllRoomItemList.Add (this);

		for (int i = 0; i < ItemList.Length; i++) 
		{
			RoomItem ri = ItemList [i].GetComponent<RoomItem> ();
			ri.Init ();
		}
	}

	void Update(){
		//测试代码
		for (int i = 0; i < ItemList.Length; i++) {
			if (ItemList [i] == null) {
				Debug.LogError("RoomItemList : ItemList[" + i +"] == null");
			}
		}
	}

	/// <summary>
	/// Updates the state of the item.
    /// 当刚进入房间时，调用此函数
	/// </summary>
	/// <param name="bInit">If set to <c>true</c> newly load(调用函数 GetComponent<RoomItemList>.UpdateItemState)
	/// 实际的效果是，走到房间Start的时候，有新道具，延后0.5秒播放一遍新道具方框效果</param>
	public void UpdateItemState(bool bInit)
	{
        SAItem[] itemsState = DataManager.Instance.GetRoomInfoNow().itemsState;
		if (itemsState == null) {
			Debug.LogError("RoomItemList Error : UpdateItemState itemstate == null");
			return;
		}
        
        bool bAddNewFlag = false;
        for (int i = 0; i < ItemList.Length; i++)
        {
            // bFind stays false unless a matching state marks the item as existing, and in that
            // case SetEnable(false) disables the item.
            bool bFind = false;         
            for (int j = 0; j < itemsState.Length; j++)
            {
				int iTempItemID = itemsState[j].id;
				SItem itemDataTemp = DataManager.Instance.GetItemData(iTempItemID);
				string strNameTemp = itemDataTemp.spriteInfo.spriteName;
                // An item object pairs with the first state whose item sprite name equals the
                // object's name.
                if (strNameTemp.CompareTo(ItemList[i].name) == 0)
                {
                    if (itemsState[j].exist == true)
                    {
                        bFind = true;
                        if (itemsState[j].isNew)//如果是新道具
                        {
                            // Outside init a new item only loses any flag, so flags appear only on
                            // first entry.
                            if (bInit)	//初始化
                            {
								newItemList.Add(ItemList[i]);

								bAddNewFlag = true;
                            }
                            else
                            {
                                RemoveNewItemFlag(ItemList[i]);
                            }
                        }
                        else
                        {
                            RemoveNewItemFlag(ItemList[i]);
                        }
                    }
					// The id is recorded even when the matched state says the item does not exist.
					ItemList[i].GetComponent<RoomItem>().ItemID = itemsState[j].id;
                    break;
                }
            }
			ItemList[i].GetComponent<RoomItem>().SetEnable(bFind);
        }

		if (ItemListContainer != null) {
			bool bAddContainerFlag = false;
			for (int j = 0; j < itemsState.Length; j++)
			{
				int iTempItemID = itemsState[j].id;
				SItem itemDataTemp = DataManager.Instance.GetItemData(iTempItemID);
				string strNameTemp = itemDataTemp.spriteInfo.spriteName;
				// The container is matched by its own name in the same way, and it is hidden when
				// no state matches.
				if (strNameTemp.CompareTo(ItemListContainer.name) == 0)
				{
					bAddContainerFlag = itemsState[j].exist;
					break;
				}
			}
            ItemListContainer.SetActive(bAddContainerFlag);

			if (bAddContainerFlag) {
				// bAddNewFlag is set only on init, so outside init the container loses its flag.
				if (bAddNewFlag) {
					AddNewItemFlag(ItemListContainer);
				}
				else{
					RemoveNewItemFlag(ItemListContainer);
				}
			}
		}

		// Starts draining the queue through Invoke instead of within this call.
		Invoke("AddItemListNewFlag",0);
	}

	void AddItemListNewFlag()
	{
		// Each call flags the front item and schedules itself 0.5 s later until the queue is
		// empty; with three new items, flags appear at about 0, 0.5 and 1.0 s.
		if (newItemList.size > 0) {
			GameObject go = newItemList[0];
			AddNewItemFlag(go);
			newItemList.RemoveAt(0);
			Invoke("AddItemListNewFlag",0.5f);
		}
	}

	void AddNewItemFlag(GameObject go)
	{
		// Clearing first keeps a repeated call from stacking a second flag.
		RemoveNewItemFlag(go);
		
		RoomItem ri = go.GetComponent<RoomItem>();
		GameObject itemEnable = ri.GetItemEnable();
		go.animation.Stop();
		
		GameObject new_flag_go = Object.Instantiate(newItemRoom) as GameObject;
		// The flag is parented under the item's enabled child and placed at its origin at unit
		// scale.
		new_flag_go.transform.parent = itemEnable.transform;
		new_flag_go.transform.localPosition = Vector3.zero;
		new_flag_go.transform.localScale = Vector3.one;
		new_flag_go.SetActive(true);
		go.SetActive(true);
		
		ri.SetEnable(true);
	}

	public static void RemoveNewItemFlag(GameObject item){
		RoomItem ri = item.GetComponent<RoomItem>();
		GameObject itemEnable = ri.GetItemEnable();
		for (int n = 0; n < itemEnable.transform.childCount; ++n) 
		{
			Transform ct = itemEnable.transform.GetChild(n);
			// Only children tagged RoomNewFlag are destroyed; other children stay.
			if (ct.tag.CompareTo("RoomNewFlag") == 0) {
				Object.Destroy(ct.gameObject);
			}
		}
	}

}
