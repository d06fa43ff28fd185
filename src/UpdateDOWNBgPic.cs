/*
 * Keeps a pool of large, randomly sized background pictures in a vertical column under this
 * transform and reuses them as the scene scrolls. Start stacks them downward from the start height
 * with a fixed gap. During Starting and diving, the picture that leaves the top of the view is
 * moved beneath the lowest one. While rising, the one that leaves the bottom is moved above the
 * highest one if it fits below the start height. Entering Ready arms a re-layout that runs at the
 * next Start state.
 */
using UnityEngine;

public class UpdateDOWNBgPic : MonoBehaviour
{
    public Transform ScenePos;
    public GameObject BG_ITEM;

    private MiniGameData mgd;
    private GameObject[] mBGItemPicPool;
    private UISprite[] mBGItemSprites;
    /// <summary>
    /// Side length of each picture, used to find its edges from its center y.
    /// </summary>
    private int[] mBGItemScale;
    /// <summary>
    /// firstItemID marks the topmost picture and lastItemID the lowest. They move one step
    /// together, so lastItemID stays equal to (firstItemID + BG_ITEM_MAX - 1) % BG_ITEM_MAX.
    /// </summary>
    private int firstItemID;
    private int lastItemID;

    private Transform mTrans;

    /// <summary>
    /// Raised in Ready and cleared by the next Start state, so the layout is rebuilt once per
    /// round.
    /// </summary>
    private bool reset = false;

    static string[] SPRITE_NAME =
    { "3_Food", "4_Food", "5", "6", "7", "8", "9", "10", "11", "12", "19_Food" };
    static int SPRITE_MAX = SPRITE_NAME.Length;
    static int BG_ITEM_MAX = 4;
    static int BG_ITEM_SPACE = 400;
    static int BG_ITEM_SCALE_MIN = 500;
    static int BG_ITEM_SCALE_MAX = 1200;
    static float BG_ITEM_START_POSY = -GameDefine.GAME_DIVING_START_Y;

    // Use this for initialization, 初始化图片出现的坐标
    void Start()
    {
        mTrans = transform;
        mgd = MiniGameData.Instance;
        firstItemID = 0;
        lastItemID = BG_ITEM_MAX - 1;
        mBGItemPicPool = new GameObject[BG_ITEM_MAX];
        mBGItemSprites = new UISprite[BG_ITEM_MAX];
        mBGItemScale = new int[BG_ITEM_MAX];
        float posy = BG_ITEM_START_POSY;
        for (int i = 0; i < BG_ITEM_MAX; ++i)
        {
            mBGItemPicPool[i] = Instantiate(BG_ITEM) as GameObject;
            mBGItemPicPool[i].transform.parent = mTrans;
            // Integer Random.Range excludes its maximum, so sides run from 500 to 1199.
            mBGItemScale[i] = Random.Range(BG_ITEM_SCALE_MIN, BG_ITEM_SCALE_MAX);
            mBGItemPicPool[i].GetComponentInChildren<UISprite>().width = mBGItemScale[i];
            mBGItemPicPool[i].GetComponentInChildren<UISprite>().height = mBGItemScale[i];
            if (i == 0)
            {
                // The first picture's top edge touches the start height. Each later center lies
                // half of its own side, half of the previous side and BG_ITEM_SPACE below the
                // previous center. Example: sides 600 then 800 give centers at start - 300 and
                // start - 1400. Halves use integer division, so 501 gives 250.
                posy -= mBGItemScale[i] / 2;
            }
            else
            {
                posy -= mBGItemScale[i] / 2 + mBGItemScale[i - 1] / 2 + BG_ITEM_SPACE;
            }
            Vector3 v = mBGItemPicPool[i].transform.localPosition;
            v.x = Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
            v.y = posy;
            v.z = 0;
            mBGItemPicPool[i].transform.localPosition = v;
            mBGItemSprites[i] = mBGItemPicPool[i].GetComponentInChildren<UISprite>();
            mBGItemSprites[i].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
        }

    }

    void Update()
    {
        if (mgd.State == GameState.Start)//游戏开始
        {
            if (reset == true)
            {
                firstItemID = 0;
                lastItemID = BG_ITEM_MAX - 1;
                float posy = BG_ITEM_START_POSY;
                for (int i = 0; i < BG_ITEM_MAX; ++i)
                {
                    mBGItemScale[i] = Random.Range(BG_ITEM_SCALE_MIN, BG_ITEM_SCALE_MAX);
                    mBGItemPicPool[i].GetComponentInChildren<UISprite>().width = mBGItemScale[i];
                    mBGItemPicPool[i].GetComponentInChildren<UISprite>().height = mBGItemScale[i];
                    if (i == 0)
                    {
                        posy -= mBGItemScale[i] / 2;
                    }
                    else
                    {
                        posy -= mBGItemScale[i] / 2 + mBGItemScale[i - 1] / 2 + BG_ITEM_SPACE;
                    }
                    Vector3 v = mBGItemPicPool[i].transform.localPosition;
                    v.x = Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
                    v.y = posy;
                    v.z = 0;
                    mBGItemPicPool[i].transform.localPosition = v;
                    mBGItemSprites[i].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
                }
                reset = false;
            }
        }
        else if (mgd.State == GameState.Starting || mgd.State == GameState.Diving || mgd.State == GameState.Rising || mgd.State == GameState.Diving2Rising)//游戏使用中
        {
            // The visible band is the negated ScenePos y plus or minus CAMERA_HALF_HEIGHT,
            // compared directly with the pictures' local y.
            float maxY = -ScenePos.localPosition.y + GameDefine.CAMERA_HALF_HEIGHT;
            float minY = -ScenePos.localPosition.y - GameDefine.CAMERA_HALF_HEIGHT;

            if (mgd.State == GameState.Starting || mgd.State == GameState.Diving || mgd.State == GameState.Diving2Rising)
            {
                // Once the top picture's lower edge is past the top of the band, it gets a new
                // side, image and x and is placed BG_ITEM_SPACE below the lowest picture. Only one
                // picture is recycled per frame.
                if (mBGItemPicPool[firstItemID].transform.localPosition.y - mBGItemScale[firstItemID] / 2 >= maxY)
                {
                    mBGItemScale[firstItemID] = Random.Range(BG_ITEM_SCALE_MIN, BG_ITEM_SCALE_MAX);
                    mBGItemPicPool[firstItemID].GetComponentInChildren<UISprite>().width = mBGItemScale[firstItemID];
                    mBGItemPicPool[firstItemID].GetComponentInChildren<UISprite>().height = mBGItemScale[firstItemID];
                    Vector3 v = mBGItemPicPool[firstItemID].transform.localPosition;
                    v.x = Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
                    v.y = mBGItemPicPool[lastItemID].transform.localPosition.y - mBGItemScale[lastItemID] / 2 - mBGItemScale[firstItemID] / 2 - BG_ITEM_SPACE;
                    mBGItemPicPool[firstItemID].transform.localPosition = v;
                    mBGItemSprites[firstItemID].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];

                    firstItemID = (firstItemID + 1 + BG_ITEM_MAX) % BG_ITEM_MAX;
                    lastItemID = (lastItemID + 1 + BG_ITEM_MAX) % BG_ITEM_MAX;
                }
            }
            else
            {
                // Rising mirrors diving: the lowest picture, once its top edge is below the band,
                // is moved above the topmost one.
                if (mBGItemPicPool[lastItemID].transform.localPosition.y + mBGItemScale[lastItemID] / 2 <= minY)
                {
                    bool aboveStart = false;
                    // A fresh random side is drawn each frame, so a refused placement may succeed
                    // on a later frame with a smaller side.
                    int scaleTemp = Random.Range(BG_ITEM_SCALE_MIN, BG_ITEM_SCALE_MAX);
                    Vector3 v = mBGItemPicPool[lastItemID].transform.localPosition;
                    v.x = Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
                    v.y = mBGItemPicPool[firstItemID].transform.localPosition.y + mBGItemScale[firstItemID] / 2 + scaleTemp / 2 + BG_ITEM_SPACE;
                    // Refused if its top edge would pass the starting height, so the column ends at
                    // the surface when rising.
                    if (v.y + scaleTemp / 2 > BG_ITEM_START_POSY)
                    {
                        aboveStart = true;
                    }
                    if (!aboveStart)
                    {
                        mBGItemScale[lastItemID] = scaleTemp;
                        mBGItemPicPool[lastItemID].GetComponentInChildren<UISprite>().width = scaleTemp;
                        mBGItemPicPool[lastItemID].GetComponentInChildren<UISprite>().height = scaleTemp;
                        mBGItemPicPool[lastItemID].transform.localPosition = v;
                        mBGItemSprites[lastItemID].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];

                        // Adding BG_ITEM_MAX before % keeps the index non-negative, because C# %
                        // keeps the sign of the left operand. Example: with 4 pictures, (0 - 1 +
                        // 4) % 4 = 3.
                        firstItemID = (firstItemID - 1 + BG_ITEM_MAX) % BG_ITEM_MAX;
                        lastItemID = (lastItemID - 1 + BG_ITEM_MAX) % BG_ITEM_MAX;
                    }
                }
            }
        }
        else if (mgd.State == GameState.Ready)
        {
            reset = true;
        }
    }

}
