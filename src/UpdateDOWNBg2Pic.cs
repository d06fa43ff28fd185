/*
 * Keeps a small pool of randomly sized, randomly placed background pictures in a vertical column
 * under this transform, reusing them as the scene scrolls. Start lays the pool out downward from
 * the start height. During Starting and diving, the picture that leaves the top of the view is
 * moved below the lowest one. While rising, the one that leaves the bottom is moved above the
 * highest one unless that would reach the start height. Entering Ready arms a re-layout that runs
 * at the next Start state.
 */
using UnityEngine;

public class UpdateDOWNBg2Pic : MonoBehaviour
{
    public Transform ScenePos;
    public GameObject BG_ITEM;

    private MiniGameData mgd;
    private GameObject[] mBGItemPicPool;
    private UISprite[] mBGItemSprites;
    /// <summary>
    /// Side length of each picture, kept so its edges can be derived from its center y.
    /// </summary>
    private int[] mBGItemScale;
    /// <summary>
    /// firstItemID is the topmost picture and lastItemID the lowest. Both step together, so
    /// lastItemID stays equal to (firstItemID + BG_ITEM_MAX - 1) % BG_ITEM_MAX.
    /// </summary>
    private int firstItemID;
    private int lastItemID;

    private Transform mTrans;

    /// <summary>
    /// Set on entering Ready and consumed by the next Start state, so the column is re-laid once
    /// per round.
    /// </summary>
    private bool reset = false;

    static string[] SPRITE_NAME =
    { "BG2_1", "BG2_2", "BG2_3","BG2_4" };
    static int SPRITE_MAX = SPRITE_NAME.Length;
    static int BG_ITEM_MAX = 6;
    static int BG_ITEM_SCALE_MIN = 300;
    static int BG_ITEM_SCALE_MAX = 600;
    static int BG_ITEM_SPACE_MIN = 300;
    static int BG_ITEM_SPACE_MAX = 600;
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
            // Random.Range with ints excludes the maximum, so sides and gaps both run from 300 to
            // 599.
            mBGItemScale[i] = Random.Range(BG_ITEM_SCALE_MIN, BG_ITEM_SCALE_MAX);
            mBGItemPicPool[i].GetComponentInChildren<UISprite>().width = mBGItemScale[i];
            mBGItemPicPool[i].GetComponentInChildren<UISprite>().height = mBGItemScale[i];
            if (i == 0)
            {
                // The first picture's top edge sits at the start height. Each later one is placed
                // half of its own side, half of the previous side and a random gap below the
                // previous center. Example: sides 400 then 500 with gap 350 put the centers at
                // start - 200 and start - 1000. Halves use integer division, so 401 gives 200.
                posy -= mBGItemScale[i] / 2;
            }
            else
            {
                posy -= mBGItemScale[i] / 2 + mBGItemScale[i - 1] / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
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
                        posy -= mBGItemScale[i] / 2 + mBGItemScale[i - 1] / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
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
                // When the top picture's lower edge clears the top of the band, it is given a new
                // side, image and x and is stacked below the lowest picture. At most one picture
                // moves per frame.
                if (mBGItemPicPool[firstItemID].transform.localPosition.y - mBGItemScale[firstItemID] / 2 >= maxY)
                {
                    mBGItemScale[firstItemID] = Random.Range(BG_ITEM_SCALE_MIN, BG_ITEM_SCALE_MAX);
                    mBGItemPicPool[firstItemID].GetComponentInChildren<UISprite>().width = mBGItemScale[firstItemID];
                    mBGItemPicPool[firstItemID].GetComponentInChildren<UISprite>().height = mBGItemScale[firstItemID];
                    Vector3 v = mBGItemPicPool[firstItemID].transform.localPosition;
                    v.x = Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
                    v.y = mBGItemPicPool[lastItemID].transform.localPosition.y - mBGItemScale[lastItemID] / 2 - mBGItemScale[firstItemID] / 2 - Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
                    mBGItemPicPool[firstItemID].transform.localPosition = v;
                    mBGItemSprites[firstItemID].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];

                    firstItemID = (firstItemID + 1 + BG_ITEM_MAX) % BG_ITEM_MAX;
                    lastItemID = (lastItemID + 1 + BG_ITEM_MAX) % BG_ITEM_MAX;
                }
            }
            else
            {
                // Rising mirrors this: once the lowest picture's top edge falls below the band, it
                // is stacked above the topmost one.
                if (mBGItemPicPool[lastItemID].transform.localPosition.y + mBGItemScale[lastItemID] / 2 <= minY)
                {
                    bool aboveStart = false;
                    int scaleTemp = Random.Range(BG_ITEM_SCALE_MIN, BG_ITEM_SCALE_MAX);
                    Vector3 v = mBGItemPicPool[lastItemID].transform.localPosition;
                    v.x = Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
                    v.y = mBGItemPicPool[firstItemID].transform.localPosition.y + mBGItemScale[firstItemID] / 2 + scaleTemp / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
                    // Refused when the new center would reach the start height. The check runs
                    // again each frame with a fresh random side.
                    if (v.y >= BG_ITEM_START_POSY)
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

                        // Adding BG_ITEM_MAX before % keeps the index non-negative, since C# %
                        // takes the sign of the left operand. Example: with 6 pictures, (0 - 1 +
                        // 6) % 6 = 5.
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
