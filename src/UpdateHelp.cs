/*
 * Keeps a row of page indicator sprites in step with a centre-on-child drag view: the centred
 * page's indicator gets ItemTagName_Now and every other one gets ItemTagName_Other. Start checks
 * both references, collects the indicators and pages and sets the first marks. It also hooks
 * UpdateDragItemUI to the view's onFinished, so the marks refresh each time centring ends.
 */
using UnityEngine;

public class UpdateHelp : MonoBehaviour {

    public UICenterOnChild DragCenterScript;
    public Transform DragItemTagsRoot;

    private UISprite[] itemTags;
    private GameObject[] dragItem;

    private string ItemTagName_Now = "z_2";
    private string ItemTagName_Other = "z_1";

    void Start()
    {
        // Either missing reference stops setup early, which leaves the arrays null and the refresh
        // handler unregistered.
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

        //向后如果需要，导航栏自动对齐
        DragCenterScript.onFinished = UpdateDragItemUI;
        itemTags = new UISprite[DragItemTagsRoot.childCount];
        //得到导航栏svg
        for (int i = 0; i < itemTags.Length; i++)
        {
            itemTags[i] = DragItemTagsRoot.GetChild(i).GetComponent<UISprite>();
        }

        //读取页面标签
        dragItem = new GameObject[DragCenterScript.transform.childCount];

        //得到物物件 本体子物件数量 
        for (int i = 0; i < dragItem.Length; i++)
        {
            //有人拖动时当前拖动子物件 做标志 赋值为当前页面对象
            dragItem[i] = DragCenterScript.transform.GetChild(i).gameObject;
            //将被中心显示对象 svc标志显示出来，如果当前回归中心被显示的页面, 则 Directly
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

    /// <summary>
    /// 示例界面：引导游戏介绍
    /// </summary>
    public void UpdateDragItemUI()
    {
        //将当前svg标签赋予显示值
        for (int i = 0; i < dragItem.Length; i++)
        {
            // All indicators are reset on each call, so only the newly centred page stays marked.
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
