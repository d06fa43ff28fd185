/*
 * Frames a 300 by 300 hole at a given point by moving the root there and resizing the four side
 * sprites to reach from the hole's edges to the half-screen bounds in GameDefine. A static
 * instance set in Awake lets other code call SetPos without a reference, so SetPos only works once
 * this object has awoken. The down or up arrow is shown depending on whether the hole sits below
 * or above the centre.
 */
using UnityEngine;

public class BlackMask : MonoBehaviour {
    public UISprite centerGO;
    public UISprite leftGO;
    public UISprite rightGO;
    public UISprite upGO;
    public UISprite downGO;
    private static BlackMask mInstance;
    public GameObject ArrowDown;
    public GameObject ArrowUp;
    private Transform mTrans;

	// Use this for initialization
    void Awake()
    {
        mInstance = this;
        mTrans = this.transform;
    }

    /// <summary>
    /// Each coordinate is rounded to whole units before placing, e.g. (10.6, -3.4, 0) becomes (11,
    /// -3, 0).
    /// </summary>
    public static void SetPos(Vector3 pos)
    {
        Vector3 roundedPos = Vector3.zero;
        roundedPos.x = Mathf.RoundToInt(pos.x);
        roundedPos.y = Mathf.RoundToInt(pos.y);
        roundedPos.z = Mathf.RoundToInt(pos.z);
        mInstance.setPos(roundedPos);
    }

    public void setPos(Vector3 pos)
    {
        int width = 300;
        int height = 300;
        mTrans.localPosition = pos;
        centerGO.width = width;
        centerGO.height = height;

        Vector3 sidePos = leftGO.transform.localPosition;
        sidePos.y = -pos.y;
        leftGO.transform.localPosition = sidePos;
        // width / 2 is integer division, giving 150; if CAMERA_HALF_WIDTH were 480 and pos.x 100,
        // left width is ceil(480 + 100 - 150) = 430 and right width is ceil(480 - 250) = 230.
        leftGO.width = Mathf.CeilToInt(GameDefine.CAMERA_HALF_WIDTH + pos.x - width / 2);
        
        sidePos = rightGO.transform.localPosition;
        sidePos.y = -pos.y;
        rightGO.transform.localPosition = sidePos;
        rightGO.width = Mathf.CeilToInt(GameDefine.CAMERA_HALF_WIDTH - (pos.x + width / 2));

        upGO.width = width;
        upGO.height = Mathf.CeilToInt(GameDefine.CAMERA_HALF_HEIGHT - (pos.y - height/2));

        downGO.width = width;
        downGO.height = Mathf.CeilToInt(GameDefine.CAMERA_HALF_HEIGHT + pos.y - height / 2);

        // A y of exactly zero counts as above and shows the up arrow.
        if (pos.y < 0)
        {
            ArrowDown.SetActive(true);
            ArrowUp.SetActive(false);
        }
        else
        {
            ArrowDown.SetActive(false);
            ArrowUp.SetActive(true);
        }
    }
}
