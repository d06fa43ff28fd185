/*
 * Handles taps on an item in the room. A press adds this object to RoomScale.SelectedItemList and
 * a release removes it. A click clones the item's hidden detail model into the shared "ItemIcon"
 * holder and opens the "ItemInfo" panel. In the player's own room, the click also clears the
 * item's new state, saves the data and refreshes every room item list. The two scene objects are
 * static, so they are looked up once and shared by all instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIButtonScale))]
public class RoomItemInfo : MonoBehaviour
{
    /// <summary>
    /// Static and shared, so other code can read which item's detail is open; set from the clicked
    /// RoomItem's ItemID.
    /// </summary>
    public static int DisplayItemID = 0;

    private static GameObject ItemInfoRoot;
    private static GameObject ItemInfoIcon;
    private Transform ItemInfoIconTrans;
    private RoomItem mRoomItem;
    private GameObject mGO;

    void Start()
    {
        if (ItemInfoIcon == null)
        {
            ItemInfoIcon = SceneGOList.Instance.GetSceneGO("ItemIcon");
        }
        if (ItemInfoRoot == null)
        {
            ItemInfoRoot = SceneGOList.Instance.GetSceneGO("ItemInfo");
        }
        // Assumes the RoomItem sits two levels above this object.
        mRoomItem = transform.parent.parent.GetComponent<RoomItem>();
        ItemInfoIconTrans = ItemInfoIcon.transform;
        mGO = gameObject;
    }

    void OnPress(bool isPressed){
        // The Contains checks keep the list free of duplicates and make a release without a
        // recorded press do nothing.
        if(isPressed && !RoomScale.SelectedItemList.Contains(mGO)){
            RoomScale.SelectedItemList.Add(mGO);
        }else if(!isPressed && RoomScale.SelectedItemList.Contains(mGO)){
            RoomScale.SelectedItemList.Remove(mGO);
        }

    }

    private void OnClick()
    {
        // Ignores the click while another item click holds the lock or while the room is being
        // dragged.
        if (GameRunTimeEnv.Instance.RoomItemClickLock || GameRunTimeEnv.Instance.RoomTouchMoving)
        {
            return;
        }
        GameRunTimeEnv.Instance.RoomItemClickLock = true;
        GameRunTimeEnv.Instance.ShowItemDetail = true;
        if (ItemInfoIcon != null)
        {
            // Only the first child is destroyed, which removes the previous clone, because the
            // holder gets one clone per click.
            if (ItemInfoIconTrans.childCount > 0)
            {
                Destroy(ItemInfoIconTrans.GetChild(0).gameObject);
            }
            DisplayItemID = mRoomItem.ItemID;

            GameObject obj = Instantiate(mRoomItem.GetItemDetail()) as GameObject;
            obj.transform.parent = ItemInfoIconTrans;
            obj.transform.localPosition = Vector3.zero;

            int scale = 1;
            // Postcard and stage photo items are matched by name in their RoomItem's object. Their
            // clone is shifted down 150 units and doubled, so the scale is (2,2,2) against (1,1,1)
            // for other items.
            if (transform.parent.parent.name.IndexOf("Postcard_") != -1 || transform.parent.parent.name.IndexOf("Stage_photo_") != -1)
            {
                obj.transform.localPosition = new Vector3(0, -150, 0);
                scale = 2;
            }
            obj.transform.localScale = Vector3.one * scale;

            // The clone copies the template's inactive state from RoomItem.Start, so it has to be
            // activated here.
            obj.SetActive(true);
            ItemInfoRoot.SetActive(true);

            // 是否是新物品，设置isNew状态为false
            PlayerGameData tempData = DataManager.Instance.GetRoomInfoNow();
            // Only the player's own room changes saved data. The loop stops at the first
            // itemsState entry whose id matches.
            if (tempData.isMine)
            {
                for (int j = 0; j < tempData.itemsState.Length; j++)
                {
                    if (tempData.itemsState[j].id == mRoomItem.ItemID)
                    {
                        tempData.itemsState[j].isNew = false;
                        break;
                    }
                }
                DataManager.Instance.SetMyGameData(tempData);
                for (int j = 0; j < RoomItemList.AllRoomItemList.Count; j++)
                {
                    RoomItemList.AllRoomItemList[j].UpdateItemState(true);
                }
                RoomItemList.RemoveNewItemFlag(mRoomItem.gameObject);
            }
            // In the item detail tutorial step, the click logs an analytics event and hides the
            // detail tutorial UI.
            if (GameRunTimeEnv.tutorialStep == TutorialStep.RoomItemDetail)
            {
                TalkingDataManager.OnEvent("教学7");
                TutorialUIManager.SetDisplay(TutorialUIManager.UI_Detail, false);
            }
        }
    }
}
