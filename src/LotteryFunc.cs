/*
 * Runs a lottery draw. StartLottery checks the selected box's cost against the player's funds,
 * then starts a NetWaitingUI wait that calls SendLotteryFunc and passes the reply to
 * LotteryFuncResult. On success, LotteryFunction shows the drawn item and updates the local player
 * data: cost, item count, skill levels, result type and fever. LotteryFunction is static and
 * relies on two statics: mInstance, set by the last component to be enabled, and mItem, set by
 * SetLotteryItem. Both must be set before it runs. Boxes 1 and 3 cost 50 money; box 2 costs 200
 * points.
 */
using UnityEngine;
using UNetPkg;

public class LotteryFunc : MonoBehaviour {
    public GameObject LotteryItem;
    public GameObject LotteryReadyGO;
    public GameObject LotteryResultGO;

    /// <summary>
    /// LotteryFunction reaches the scene objects only through this last-enabled component.
    /// </summary>
    static LotteryFunc mInstance;
    /// <summary>
    /// Holds the drawn item with its new skill ids, levels and values, which LotteryFunction
    /// compares against the stored item state.
    /// </summary>
    static SAItem mItem;

    static string Postcard = "Postcard_";
    static string StagePhoto = "Stage_photo_";

    private void OnEnable()
    {
        mInstance = this;

    }

    public static void LotteryFunction()
    {
        // Turning the result panel off and then on runs its OnEnable handlers again, even if it
        // was already shown.
        mInstance.LotteryReadyGO.SetActive(false);
        mInstance.LotteryResultGO.SetActive(false);
        mInstance.LotteryResultGO.SetActive(true);
        int boxIndex = DataManager.Instance.SelectedBoxIndex;
        // The tutorial draw is box 3's, as SendLotteryFunc asks for it.
        if (GameRunTimeEnv.tutorialStep == TutorialStep.Lottery2Room)
            boxIndex = 3;
        // The static data for the drawn id supplies the sprite name, rarity and skill count
        // thresholds.
        SItem item = DataManager.Instance.GetItemData(mItem.id);

        // Only the first child is removed, and Destroy takes effect at the end of the frame, so
        // the old display is still a child when the new one is added.
        if (mInstance.LotteryItem.transform.childCount > 0)
        {
            Destroy(mInstance.LotteryItem.transform.GetChild(0).gameObject);
        }

        GameObject realItem = null;

        Debug.LogWarning("!!!---Lottery Display :" + item.spriteInfo.spriteName + "---!!!");
        // The display prefab is found by sprite name. If it is missing, nothing is shown, but the
        // cost and item updates below still apply.
        if (RoomItem.allItem.ContainsKey(item.spriteInfo.spriteName))
        {
            RoomItem ori = (RoomItem)RoomItem.allItem[item.spriteInfo.spriteName];
            realItem = ori.GetItemLotteryShow();
                GameObject tempRealItem = (GameObject)Object.Instantiate(realItem);
                tempRealItem.transform.parent = mInstance.LotteryItem.transform;
                tempRealItem.transform.localPosition = Vector3.zero;

                tempRealItem.transform.localScale = Vector3.one;
                tempRealItem.SetActive(true);

                LotteryRareAnimation.SetDisplayRare(item.isRare);
                LotteryRareSound.SetLotteryRareSound(item.isRare);

                if(GameRunTimeEnv.tutorialStep == TutorialStep.Lottery2Room)
                {

                    StretchChildScale scs = NGUITools.FindInParents<StretchChildScale>(ori.gameObject);
                    // The tutorial arrow targets the item's local position. Items under a
                    // StretchChildScale are shifted in y by a fixed offset and then scaled by that
                    // parent's x scale.
                    Step5_MaskArrow.ItemTransLP = ori.transform.localPosition;

                    if (scs != null)
                    {
                        Step5_MaskArrow.ItemTransLP.y += 168.2092f;
                        Step5_MaskArrow.ItemTransLP *= scs.transform.localScale.x;
                    }
                    bool flag = false;
                    // Finds the first room list entry whose name matches the sprite. The flag
                    // stops both loops at that match. InBox is only set here, never cleared.
                    for (int i = 0; i < RoomItemList.AllRoomItemList.Count; i++)
                    {
                        for (int j = 0; j < RoomItemList.AllRoomItemList[i].ItemList.Length; j++)
                        {
                            if (RoomItemList.AllRoomItemList[i].ItemList[j].name.CompareTo(item.spriteInfo.spriteName) == 0)
                            {
                                if (RoomItemList.AllRoomItemList[i].ItemListContainer)
                                {
                                    Step5_MaskArrow.InBox = true;
                                    Step5_MaskArrow.BoxTransLP =  RoomItemList.AllRoomItemList[i].ItemListContainer.transform.localPosition;
                                }
                                flag = true;
                                break;
                            }
                        }

                        if (flag)
                        {
                            break;
                        }
                    }

                }



            
        }
        else
        {
            Debug.LogError("!!!---Lottery Display :" + item.spriteInfo.spriteName + " can't be found ---!!!");
        }

        PlayerGameData userdata = DataManager.Instance.GetMyGameData();

        // Payment is deducted locally with the same costs StartLottery checked. Any other box
        // index deducts nothing.
        if (boxIndex == 1 || boxIndex == 3)
            userdata.money -= 50;
        else if(boxIndex== 2)
        {
            userdata.points -= 200;
        }

        // Only the first state entry with a matching id is updated. If none matches, the count,
        // skills and fever stay unchanged.
        for (int c = 0; c < userdata.itemsState.Length; c++)
        {
            if (userdata.itemsState[c].id == item.id)
            {
                userdata.itemsState[c].num++;

                // Later checks override earlier ones, so the result type ranks as NewCollection,
                // then NewSkill, then Perfect, then SkillMax or SkillUp, then None. For example,
                // new levels {10,10} give Perfect unless a skill threshold or first-time ownership
                // also applies.
                DisplayLotteryItemSkill.type = LotteryItemSkill.None;

                for (int sri = 0; sri < mItem.skilllv.Length; sri++)
                {
                    // The stored and new skill level arrays are indexed together, so the stored
                    // array must be at least as long as the new one. Any raised level gives
                    // SkillUp. A raise that reaches 10 gives SkillMax and stops the scan.
                    if (userdata.itemsState[c].skilllv[sri] < mItem.skilllv[sri])
                    {
                        DisplayLotteryItemSkill.type = LotteryItemSkill.SkillUp;
                        if (mItem.skilllv[sri] == 10)
                        {
                            DisplayLotteryItemSkill.type = LotteryItemSkill.SkillMax;
                            break;
                        }
                    }
                }

                bool bMax = true;
                for (int sri = 0; sri < mItem.skilllv.Length; sri++)
                {
                    if (mItem.skilllv[sri] < 10)
                    {
                        bMax = false;
                        break;
                    }
                }

                if (bMax)
                {
                    DisplayLotteryItemSkill.type = LotteryItemSkill.Perfect;
                }

                for (int sri = 0; sri < item.skill_item_id.Length; sri++)
                {
                    // If the owned count after the increment equals any skill count threshold, the
                    // result is NewSkill. For example, thresholds {3,6} and a new count of 3
                    // match.
                    if (userdata.itemsState[c].num == item.skill_item_count[sri])
                    {
                        DisplayLotteryItemSkill.type = LotteryItemSkill.NewSkill;
                        break;
                    }
                }

                // The first time an item is owned, it is flagged as new for the room and the
                // result is NewCollection.
                if (!userdata.itemsState[c].exist)
                {
                    GameRunTimeEnv.Instance.RoomHasNewItem = true;
                    userdata.itemsState[c].exist = true;
                    userdata.itemsState[c].isNew = true;
                    DisplayLotteryItemSkill.type = LotteryItemSkill.NewCollection;
                }

                userdata.itemsState[c].skillId = mItem.skillId;
                userdata.itemsState[c].skilllv = mItem.skilllv;
                userdata.itemsState[c].skillValue = mItem.skillValue;


                float prizeFever = 0;
                for (int cc = 0; cc < mItem.skillId.Length; cc++)
                {
                    // Each skill adds ten times its factor, looked up by the 1-based skill id,
                    // plus its level, and the total is multiplied by 20. For example, factor 0.5
                    // at level 3 gives (5+3)*20 = 160 fever, and feverRemain grows by the same
                    // amount.
                    prizeFever += GameDefine.ITEM_FEVER_LV_FACTOR[mItem.skillId[cc] - 1] * 10f;
                    prizeFever += mItem.skilllv[cc];
                }
                
                prizeFever *= 20f;
                userdata.fever += (int)prizeFever;
                userdata.feverRemain += (int)prizeFever;
                break;
            }
        }

        DataManager.Instance.SetMyGameData(userdata);
    }

    public void StartLottery()
    {
        PlayerGameData userdata = DataManager.Instance.GetMyGameData();
        int ibi = DataManager.Instance.SelectedBoxIndex;

        bool flag = false;

        // A box index outside 1 to 3 never passes this check, so it always shows the money version
        // of the no-money notice.
        if (ibi == 1 || ibi == 3)
        {
            if (userdata.money >= 50)
            {
                flag = true;
            }
        }
        else if (ibi == 2 && userdata.points >= 200)
        {
            flag = true;
        }
        if (!flag)
        {
            UpdateLotteryNoMoney.Display(ibi == 2);
            return;
        }

        if (GameRunTimeEnv.tutorialStep == TutorialStep.Lottery)
        {
            GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.Lottery2Room);
        }

        // The tutorial step is advanced before the request is sent, so SendLotteryFunc already
        // asks for box 3.
        NetWaitingUI.Instance.StartWait(SendLotteryFunc, LotteryFuncResult);

    }



    public void SendLotteryFunc()
    {
        int ibi = DataManager.Instance.SelectedBoxIndex;
        if (GameRunTimeEnv.tutorialStep == TutorialStep.Lottery2Room)
        {
            ibi = 3;
        }
        ILottery.Lottery(ibi, ILotteryHandler.LotteryHandler);
    }

    public static void SetLotteryItem(SAItem item)
    {
        mItem = item;
    }

    public void LotteryFuncResult(bool b,object param)
    {
        if (b)
        {
            if(GameRunTimeEnv.tutorialStep == TutorialStep.Lottery2Room)
            {
                // The delay gives the result display 5.5 seconds before the next tutorial panel
                // appears.
                Invoke("DisplayTutorialStep4_2", 5.5f);
            }

            // An analytics event is logged only for boxes 1 and 2. Box 3 draws log nothing.
            int i = DataManager.Instance.SelectedBoxIndex;
            if (i == 1)
            {
                TalkingDataManager.OnEvent("硬通扭蛋");
            }
            else if (i == 2)
            {
                TalkingDataManager.OnEvent("软通扭蛋");
            }
            
            LotteryFunction();
        }

    }

    /// <summary>
    /// Sets the depth of this transform's sprite or label, and gives each level of children one
    /// more. For example, a root at 5 gives children 6 and grandchildren 7.
    /// </summary>
    static void ModifyDepth(Transform t,int depth)
    {
        UISprite spr = t.GetComponent<UISprite>();
        if (spr) spr.depth = depth;

        UILabel lbl = t.GetComponent<UILabel>();
        if (lbl) lbl.depth = depth;

        for (int i = 0; i < t.childCount; i++)
        {
            ModifyDepth(t.GetChild(i), depth + 1);
        }
    }

    void DisplayTutorialStep4_2()
    {
        TutorialUIManager.SetDisplay(TutorialUIManager.UI_Lottery2Room, true);
    }
}
