/*
 * Follows which lottery box the UICenterOnChild scroller centres on. It stores the box index in
 * DataManager and shows the matching text for three seconds. The index is the last character of
 * the centred object's name, so a box named "Box2" gives 2 and shows LotteryText2. Index 1 or 3
 * shows LotteryText1. Any other index leaves both texts and the timer as they are.
 */
using UnityEngine;

public class SetSelectedBoxIndex : MonoBehaviour
{
    public GameObject LotteryText1;
    public GameObject LotteryText2;

    private UICenterOnChild mCenterChildScript;

    private float time;

    private void Start()
    {
        mCenterChildScript = gameObject.GetComponent<UICenterOnChild>();
        // Subscribes before calling Recenter so that the first centring also sets the index.
        mCenterChildScript.onFinished += SetBoxIndex;
        mCenterChildScript.Recenter();
        LotteryText1.SetActive(false);
        LotteryText2.SetActive(false);
    }

    private void SetBoxIndex()
    {
        string boxName = mCenterChildScript.centeredObject.name;
        // Takes only the last character, so only box names ending in one digit give the indices 1
        // to 3 handled below.
        string boxIndexstr = boxName.Substring(boxName.Length - 1, 1);
        DataManager.Instance.SelectedBoxIndex = Utils.ParseString2Int(boxIndexstr);
        if (DataManager.Instance.SelectedBoxIndex==1 || DataManager.Instance.SelectedBoxIndex == 3)
        {
            LotteryText1.SetActive(true);
            LotteryText2.SetActive(false);
            time = 3;
        }
        else if (DataManager.Instance.SelectedBoxIndex == 2)
        {
            LotteryText1.SetActive(false);
            LotteryText2.SetActive(true);
            time = 3;
        }
    }

    private void Update()
    {
        // Once the timer reaches zero, both texts are hidden on every frame; above zero, it counts
        // down by frame time.
        if (time <= 0)
        {
            LotteryText1.SetActive(false);
            LotteryText2.SetActive(false);
        }
        else
        {
            time -= Time.deltaTime;
        }
    }

    private void OnEnable()
    {
        LotteryText1.SetActive(false);
        LotteryText2.SetActive(false);
    }
}
