/*
 * Keeps two columns of background sprites, one at each side edge of the camera, scrolling without
 * end while the player dives or rises. Start instantiates BG_ITEM six times, gives each a random
 * sprite and stacks each column downward from BG_ITEM_START_POSY with random gaps. Each frame,
 * Update compares the items with the visible band taken from ScenePos. Any item that has left that
 * band is moved to the other end of its column, and first/last indices act as a ring for each
 * column. A Ready state sets the reset flag, so the next Start state lays both columns out again.
 */
using UnityEngine;
public class UpdateDOWNFgPic : MonoBehaviour {
   

    //迈步变化背景的Transform
    public Transform ScenePos;
    //生成的 子物体 
    public GameObject BG_ITEM;
    //子图片
    private static string[] SPRITE_NAME = { "IS_1", "IS_2" };
    //子图片数目
    private static int SPRITE_MAX = SPRITE_NAME.Length;
    //创建背景子物体数目
    private static int BG_ITEM_MAX = 6;
    //两个生成的子物体间隔
    private static int BG_ITEM_SPACE_MIN = 200;
    //最大间隔
    private static int BG_ITEM_SPACE_MAX = 300;
    //起始值
    private static float BG_ITEM_START_POSY = -GameDefine.GAME_DIVING_START_Y;

    //挑战数据类
    private MiniGameData mgd;
    //实例化需要
    private GameObject[] mBGItemPicPool;
    //设置背景子物体的子背景
    private UISprite[] mBGItemSprites;
    //第一个左项 ID
    private int firstLeftItemID;
    //左项ID
    private int lastLeftItemID;
    //右项ID
    private int firstRightItemID;
    //最后一个右项ID
    private int lastRightItemID;

    /// <summary>
    /// Cached in Start and used as the parent of every pooled item, so all positions below are
    /// local to this object.
    /// </summary>
    private Transform mTrans;
    //标识位 逻辑重置
    private bool reset=false;

    /// <summary>
    /// Builds the pool once; Update later only moves and re-skins these objects and never
    /// instantiates more.
    /// </summary>
    void Start()
    {
        mTrans = transform;
        //挑战数据类
        mgd = MiniGameData.Instance;

        //初始化
        firstLeftItemID = 0;
        // The left column uses indices 0 to BG_ITEM_MAX / 2 - 1 and the right column the rest,
        // which is 0–2 and 3–5 with six items. In each column, first is the top item and last is
        // the bottom item.
        lastLeftItemID = BG_ITEM_MAX / 2 - 1;
        firstRightItemID = BG_ITEM_MAX / 2;
        //最后一个右项ID
        lastRightItemID = BG_ITEM_MAX - 1;

        //初始化装有背景物件的容器
        mBGItemPicPool = new GameObject[BG_ITEM_MAX];
        mBGItemSprites = new UISprite[BG_ITEM_MAX];


        //height
        //找到它的位置
        float posy = BG_ITEM_START_POSY;
        //布局 左边
        for (int i = 0; i < BG_ITEM_MAX / 2; i++)
        {
            //创建子物体
            mBGItemPicPool[i] = Object.Instantiate(BG_ITEM) as GameObject;
            mBGItemPicPool[i].transform.parent = mTrans;
            //得到子物体的发光图片
            mBGItemSprites[i] = mBGItemPicPool[i].GetComponentInChildren<UISprite>();
            //指派发光子图片
            mBGItemSprites[i].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
            //调整背景图片比例不变形
            mBGItemSprites[i].MakePixelPerfect();

            // The first item moves down by its full height, so its top edge sits half a height
            // below the start line. Later items move down by half of each neighbour's height plus
            // a gap. Example: heights 100 and 120 with a gap of 250 put item 0 at start−100 and
            // item 1 at start−100−60−50−250 = start−460.
            if (i == 0)
            {
                //和前一个子物体交叉不重合................
                posy -= mBGItemSprites[i].height;
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so each gap is 200 to
                // 299. Heights are ints, so odd halves round down.
                posy -= mBGItemSprites[i].height / 2 + mBGItemSprites[i - 1].height / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
            }

            //添加数值
            Vector3 pos = mBGItemPicPool[i].transform.localPosition;
            pos.x = -GameDefine.CAMERA_HALF_WIDTH;
            pos.y = posy;
            pos.z = 0;
            mBGItemPicPool[i].transform.localPosition = pos;
            // Only the left column gets this rotation, and the reset path in Update moves items
            // without touching their rotation.
            mBGItemPicPool[i].transform.localRotation = new Quaternion(0f, 2 * 90f, 0f, 0f);
        }

        //height
        //找到它的位置
        posy = BG_ITEM_START_POSY;
        //布局 右边
        for (int i = BG_ITEM_MAX / 2; i < BG_ITEM_MAX; i++)
        {
            //创建子物体
            mBGItemPicPool[i] = Object.Instantiate(BG_ITEM) as GameObject;
            mBGItemPicPool[i].transform.parent = mTrans;
            //得到子物体的发光图片
            mBGItemSprites[i] = mBGItemPicPool[i].GetComponentInChildren<UISprite>();
            //指派发光子图片
            mBGItemSprites[i].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
            //调整背景图片比例不变形
            mBGItemSprites[i].MakePixelPerfect();

            // posy was reset to the start line, so the right column is laid out independently and
            // begins level with the left. Its top item is index BG_ITEM_MAX / 2.
            if (i == BG_ITEM_MAX / 2)
            {
                //和前一个子物体交叉不重合................
                posy -= mBGItemSprites[i].height;
            }
            else
            {
                posy -= mBGItemSprites[i].height / 2 + mBGItemSprites[i - 1].height / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
            }
            Vector3 pos = mBGItemPicPool[i].transform.localPosition;
            pos.x = GameDefine.CAMERA_HALF_WIDTH;
            pos.y = posy;
            pos.z = 0;
            mBGItemPicPool[i].transform.localPosition = pos;
        }
    }

    void Update()
    {
        // reset is only set during Ready, so this relayout runs once, on the first Start-state
        // frame after a Ready. It reuses the pooled objects.
        if (mgd.State == GameState.Start)
        {
            if (reset)
            {
                //生成背景的先出 左边
                firstLeftItemID = 0;
                // The indices must return to their Start values because the loops below put index
                // 0 and BG_ITEM_MAX / 2 back at the top.
                lastLeftItemID = BG_ITEM_MAX / 2 - 1;
                firstRightItemID = BG_ITEM_MAX / 2;
                lastRightItemID = BG_ITEM_MAX - 1;

                //height
                //找到它的位置
                float posy = BG_ITEM_START_POSY;
                //布局 左边
                for (int i = 0; i < BG_ITEM_MAX / 2; i++)
                {
                    //指派发光子图片
                    mBGItemSprites[i].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
                    //调整背景图片比例不变形
                    mBGItemSprites[i].MakePixelPerfect();

                    if (i == 0)
                    {
                        //和前一个子物体交叉不重合................
                        posy -= mBGItemSprites[i].height;
                    }
                    else
                    {
                        posy -= mBGItemSprites[i].height / 2 + mBGItemSprites[i - 1].height / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
                    }

                    //添加数值
                    Vector3 pos = mBGItemPicPool[i].transform.localPosition;
                    pos.x = -GameDefine.CAMERA_HALF_WIDTH;
                    pos.y = posy;
                    pos.z = 0;
                    mBGItemPicPool[i].transform.localPosition = pos;
                }

                //height
                //找到它的位置
                posy = BG_ITEM_START_POSY;
                //布局 右边
                for (int i = BG_ITEM_MAX / 2; i < BG_ITEM_MAX; i++)
                {
                    //指派发光子图片
                    mBGItemSprites[i].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
                    //调整背景图片比例不变形
                    mBGItemSprites[i].MakePixelPerfect();

                    if (i == BG_ITEM_MAX / 2)
                    {
                        //和前一个子物体交叉不重合................
                        posy -= mBGItemSprites[i].height;
                    }
                    else
                    {
                        posy -= mBGItemSprites[i].height / 2 + mBGItemSprites[i - 1].height / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
                    }

                    //添加数值
                    Vector3 pos = mBGItemPicPool[i].transform.localPosition;
                    pos.x = GameDefine.CAMERA_HALF_WIDTH;
                    pos.y = posy;
                    pos.z = 0;
                    mBGItemPicPool[i].transform.localPosition = pos;
                }

                // Cleared so the layout is not redone on every frame while the state stays Start.
                reset = false;
            }

        }

        //从这里开始。。。是否需要 进入迈步状态  玩家 迈步状态与GameState一样
        if (mgd.State == GameState.Starting || mgd.State == GameState.Diving
            || mgd.State == GameState.Rising || mgd.State == GameState.Diving2Rising)
        {
            //当前世界位置
            float maxY = -ScenePos.localPosition.y + GameDefine.CAMERA_HALF_HEIGHT;
            // The visible band in item coordinates is the negated ScenePos y plus or minus
            // CAMERA_HALF_HEIGHT. For example, ScenePos at y 1500 gives a band centred on -1500.
            float minY = -ScenePos.localPosition.y - GameDefine.CAMERA_HALF_HEIGHT;

            // While moving down, the top item of each column is checked against the upper edge. In
            // Rising, the bottom item is checked against the lower edge instead.
            if (mgd.State == GameState.Starting || mgd.State == GameState.Diving
                || mgd.State == GameState.Diving2Rising)
            {

                // The top item is recycled once its bottom edge (centre minus half height) is at
                // or above maxY, which means it is fully above the view.
                if (mBGItemPicPool[firstLeftItemID].transform.localPosition.y - mBGItemSprites[firstLeftItemID].height / 2 >= maxY)
                {
                    //指派发光子图片
                    mBGItemSprites[firstLeftItemID].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
                    //调整背景图片比例不变形
                    mBGItemSprites[firstLeftItemID].MakePixelPerfect();
                    //添加范围内 改变 背景1，2  UI 图片
                    Vector3 pos = mBGItemPicPool[firstLeftItemID].transform.localPosition;
                    // The new sprite is applied before this line, so its new height is used. The
                    // item lands below the current bottom item with a fresh gap of 200–299.
                    pos.y = mBGItemPicPool[lastLeftItemID].transform.localPosition.y - mBGItemSprites[lastLeftItemID].height / 2 - mBGItemSprites[firstLeftItemID].height / 2 - Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
                    mBGItemPicPool[firstLeftItemID].transform.localPosition = pos;

                    // Both indices advance and wrap within 0 to BG_ITEM_MAX / 2 - 1. For example,
                    // first 0 and last 2 become first 1 and last 0, because item 0 is now the
                    // bottom.
                    if (++firstLeftItemID >= BG_ITEM_MAX / 2)
                    {
                        firstLeftItemID = 0;
                    }

                    if (++lastLeftItemID >= BG_ITEM_MAX / 2)
                    {
                        lastLeftItemID = 0;
                    }
                }

                // The same recycling for the right column, with indices in BG_ITEM_MAX / 2 to
                // BG_ITEM_MAX - 1.
                if (mBGItemPicPool[firstRightItemID].transform.localPosition.y - mBGItemSprites[firstRightItemID].height / 2 >= maxY)
                {
                    //指派发光子图片
                    mBGItemSprites[firstRightItemID].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
                    //调整背景图片比例不变形
                    mBGItemSprites[firstRightItemID].MakePixelPerfect();

                    Vector3 pos = mBGItemPicPool[firstRightItemID].transform.localPosition;
                    pos.y = mBGItemPicPool[lastRightItemID].transform.localPosition.y - mBGItemSprites[lastRightItemID].height / 2 - mBGItemSprites[firstRightItemID].height / 2 - Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
                    mBGItemPicPool[firstRightItemID].transform.localPosition = pos;

                    //调整图片列表
                    if (++firstRightItemID >= BG_ITEM_MAX)
                    {
                        // The right column wraps back to BG_ITEM_MAX / 2, not to 0, so it never
                        // touches left-column items.
                        firstRightItemID = BG_ITEM_MAX / 2;
                    }

                    if (++lastRightItemID >= BG_ITEM_MAX)
                    {
                        lastRightItemID = BG_ITEM_MAX / 2;
                    }

                }
            }
            else
            {
                //左边处理
                if (mBGItemPicPool[lastLeftItemID].transform.localPosition.y + mBGItemSprites[lastLeftItemID].height / 2 <= minY)
                {
                    // Rising case, mirroring the downward one: once the bottom item's top edge is
                    // at or below minY, it is moved above the current top item.
                    bool aboveStart = false;
                    //指派发光子图片
                    mBGItemSprites[lastLeftItemID].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
                    //调整背景图片比例不变形
                    mBGItemSprites[lastLeftItemID].MakePixelPerfect();

                    Vector3 pos = mBGItemPicPool[lastLeftItemID].transform.localPosition;
                    pos.y = mBGItemPicPool[firstLeftItemID].transform.localPosition.y + mBGItemSprites[firstLeftItemID].height / 2 + mBGItemSprites[lastLeftItemID].height / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);

                    //背景范围变化
                    if (pos.y >= BG_ITEM_START_POSY)
                    {
                        // A target at or above BG_ITEM_START_POSY blocks the move, so no item is
                        // placed above the start line. The sprite has already been re-rolled at
                        // this point.
                        aboveStart = true;
                    }


                    if (aboveStart == false)
                    {
                        mBGItemPicPool[lastLeftItemID].transform.localPosition = pos;

                        //调整子图列表
                        if (--firstLeftItemID < 0)
                        {
                            // The indices step back with wrap. For example, first 1 and last 0
                            // become first 0 and last 2, since the old bottom item is now the top.
                            firstLeftItemID = BG_ITEM_MAX / 2 - 1;
                        }

                        if (--lastLeftItemID < 0)
                        {
                            lastLeftItemID = BG_ITEM_MAX / 2 - 1;
                        }
                    }
                }

                //右边处理
                if (mBGItemPicPool[lastRightItemID].transform.localPosition.y + mBGItemSprites[lastRightItemID].height / 2 <= minY)
                {
                    bool aboveStart = false;
                    //指派发光子图片
                    mBGItemSprites[lastRightItemID].spriteName = SPRITE_NAME[Random.Range(0, SPRITE_MAX)];
                    //调整背景图片比例不变形
                    mBGItemSprites[lastRightItemID].MakePixelPerfect();

                    Vector3 pos = mBGItemPicPool[lastRightItemID].transform.localPosition;
                    pos.y = mBGItemPicPool[firstRightItemID].transform.localPosition.y + mBGItemSprites[firstRightItemID].height / 2 + mBGItemSprites[lastRightItemID].height / 2 + Random.Range(BG_ITEM_SPACE_MIN, BG_ITEM_SPACE_MAX);
                    if (pos.y >= BG_ITEM_START_POSY)
                    {
                        aboveStart = true;
                    }


                    if (aboveStart == false)
                    {

                        mBGItemPicPool[lastRightItemID].transform.localPosition = pos;

                        // The right column wraps to BG_ITEM_MAX - 1 when an index drops below
                        // BG_ITEM_MAX / 2.
                        if (--firstRightItemID < BG_ITEM_MAX / 2)
                        {
                            firstRightItemID = BG_ITEM_MAX - 1;
                        }

                        if (--lastRightItemID < BG_ITEM_MAX / 2)
                        {
                            lastRightItemID = BG_ITEM_MAX - 1;
                        }
                    }
                }
            }
        }
        else if (mgd.State == GameState.Ready)
        {
            // Only sets the flag; the relayout itself waits for the next frame whose state is
            // Start.
            reset = true;
        }

    }
}
