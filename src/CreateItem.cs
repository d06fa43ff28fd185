/*
 * Spawns the collectible objects of a mini-game run under its own transform and registers each one
 * with MiniGameData. CreateGameItems walks the scene segment table and places items per segment,
 * choosing count, item id, position, move type and speed at random within each segment's
 * configured ranges. It then places one item of id 21 via CreateNK and scatters extra buff, energy
 * and gem pickups every 200 distance units. Awake must run first, since it loads the prefabs by
 * name from ScenePrefabList and publishes the static Instance.
 */
using System;
using UnityEngine;
using StateGame;

public class CreateItem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static CreateItem Instance;

    /// <summary>
    /// Passed to each MiniGameItem through SetItemData; spawned objects themselves are parented to
    /// this object's transform.
    /// </summary>
    public Transform Parent;
    Transform mTrans;
    MiniGameData mgd;
    /// <summary>
    /// Effect prefab attached, inactive, as a child of every item made by CreateGameItem.
    /// </summary>
    GameObject mEff;
    GameObject mEnergy;
    GameObject mProtect;
    GameObject mScoreBuff;
    GameObject mGemItem;
    
    void Awake ()
    {
        if(mTrans == null)
        {
            mTrans = transform;
        }

        if (mgd == null)
        {
            mgd = MiniGameData.Instance;
        }

        // Prefab lookups happen once here; the extra-item creators instantiate these cached
        // references.
        mEff = ScenePrefabList.Instance.GetSceneGOPrefab("Bding");
        mEnergy = ScenePrefabList.Instance.GetSceneGOPrefab("AccBuff");
        mProtect = ScenePrefabList.Instance.GetSceneGOPrefab("ProtectBuff");
        mScoreBuff = ScenePrefabList.Instance.GetSceneGOPrefab("ScoreBuff");
        mGemItem = ScenePrefabList.Instance.GetSceneGOPrefab("GemItem");
        
        Instance = this;
    }
	
    /// <summary>
    /// Entry point: fills every scene segment, then adds the id 21 item and the extra pickups.
    /// </summary>
    public void CreateGameItems()
    {
        SGameScene[] data = mgd.mGameSceneData;

        for(int i=0; i<data.Length; ++i)
        {
            CreateGameItems(data[i]);
        }

        //create noko
        SGameItem itemdata = DataManager.Instance.GetMGItemData(21);
        // The id 21 item is set up with no movement and zero speed.
        GameObject pfb = ScenePrefabList.Instance.GetSceneGOPrefab(itemdata.prefabName);
        GameObject go = CreateNK(pfb);
        MiniGameItem mgItem = go.GetComponent<MiniGameItem>();
        mgItem.SetItemData(itemdata, MGItemMoveType.None, 0, Parent);

        //创造额外道具
        CreateExternalItems();
    }

    /// <summary>
    /// Places the items of one segment between its startPos and endPos, in scene distance units
    /// that are later scaled to local y.
    /// </summary>
    void CreateGameItems(SGameScene data)
    {
        float startPos = data.startPos;
        float endPos = data.endPos;

        // Segments that end beyond the run's maximum distance are skipped entirely.
        if (endPos > MiniGameSkillManager.Instance.DistanceMax)
        {
            return;
        }

        // The integer Random.Range excludes its upper bound, so num lies in numMin..numMax-1, or
        // equals numMin when both are equal.
        int num = UnityEngine.Random.Range(data.numMin, data.numMax);
        // The segment is split into num equal slots and posY starts at the first slot's center;
        // e.g. start 100, end 200, num 4 gives gap 25 and posY 112.5.
        float everyPosGap = (endPos - startPos) / num;
        float posY = startPos + everyPosGap / 2f;
        float posX = 0;

        // Left and Right start at the camera edge; None leaves x to be chosen per item.
        switch(data.rankPos)
        {
            case MGItemRankPos.Left:
                posX = -GameDefine.CAMERA_HALF_WIDTH;
                break;
            
            case MGItemRankPos.Right:
                posX = GameDefine.CAMERA_HALF_WIDTH;
                break;
        }

        for(int i=0; i<num; ++i)
        {
            // With rank type None each slot is kept only with probability rate; a skipped slot
            // does not advance posY.
            if(data.rankType == MGItemRankType.None)
            {
                float ran = UnityEngine.Random.Range(0, 1000) / 1000f;
                if(ran > data.rate)
                {
                    continue;
                }
            }

            // itemid[0] is the default when there is one id or when no threshold matches.
            int id = data.itemid[0];

            if(data.itemid.Length > 1)
            {
                float ran = UnityEngine.Random.Range(0, 1000) / 1000f;
                // itemrate holds cumulative thresholds: with {0.3, 1.0} and a roll of 0.5, the
                // second id is chosen.
                for(int j=0; j<data.itemrate.Length; ++j)
                {
                    if(ran <= data.itemrate[j])
                    {
                        id = data.itemid[j];
                        break;
                    }
                }
            }

            SGameItem itemdata = DataManager.Instance.GetMGItemData(id);

            GameObject pfb = ScenePrefabList.Instance.GetSceneGOPrefab(itemdata.prefabName);

            // Id 21 items are placed by CreateNK and activated, without item data or posY advance.
            if(id == 21)
            {
                GameObject cho = CreateNK(pfb);
                cho.SetActive(true);
            }
            else
            {
                Transform tr = pfb.transform;
                UISprite sprite = null;

                // The item's width and height come from its child named Food, which must have a
                // UISprite.
                for (int j = 0; j < tr.childCount; j++)
                {
                    Transform child = tr.GetChild(j);
                    if (child.name.CompareTo("Food") == 0)
                    {
                        sprite = child.GetComponent<UISprite>();
                        break;
                    }
                }

                int width = sprite.width;
                int height = sprite.height;

                switch(data.rankPos)
                {
                    case MGItemRankPos.None:
                        posX = UnityEngine.Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
                        break;

                    // Left and Right step x inward by each item's width, so a row moves away from
                    // the edge item by item.
                    case MGItemRankPos.Left:
                        posX += width;
                        break;

                    case MGItemRankPos.Right:
                        posX -= width;
                        break;
                }
                
                float nextPosY = posY;

                if (data.rankType == MGItemRankType.None)
                {
                    // A single item lands anywhere in the segment; otherwise it jitters up to one
                    // gap around its slot center.
                    if (num == 1)
                    {
                        nextPosY = UnityEngine.Random.Range(startPos, endPos);
                    }
                    else
                    {
                        float maxGap = everyPosGap;
                        nextPosY += UnityEngine.Random.Range(-maxGap, maxGap);
                        // A jitter below zero falls back to the first slot center; one below
                        // startPos is redrawn inside the first gap.
                        if(nextPosY < 0)
                        {
                            nextPosY = startPos + everyPosGap / 2f;
                        }
                        else if(nextPosY < startPos)
                        {
                            nextPosY = startPos + UnityEngine.Random.Range(0, maxGap);
                        }
                    }
                }
                
                // Scene distance becomes local y by scaling with GAME_SCENE_LENGTH_FACTOR_Y,
                // offsetting by GAME_DIVING_START_Y and negating, so greater distance is lower on
                // screen.
                GameObject go = CreateGameItem(pfb, posX, -nextPosY * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y - GameDefine.GAME_DIVING_START_Y);
                if(go == null)
                {
                    continue;
                }

                MiniGameItem mgItem = go.GetComponent<MiniGameItem>();
                
                MGItemMoveType moveType = MGItemMoveType.None;
                float ranMoveRate = UnityEngine.Random.Range(0, 1000) / 1000f;
                // moveTypeRate uses the same cumulative-threshold rule as itemrate; with no match
                // the item does not move.
                for (int j = 0; j < data.moveType.Length; ++j)
                {
                    if (ranMoveRate <= data.moveTypeRate[j])
                    {
                        moveType = data.moveType[j];
                        break;
                    }
                }

                float speed = UnityEngine.Random.Range(data.speedMin, data.speedMax);
                // The integer range 0..1 yields 0 or 1, giving the speed a random sign with even
                // odds.
                speed *= UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;

                mgItem.SetItemData(itemdata, moveType, speed, Parent);

                // Down and Up advance posY by the sprite height converted back to scene units;
                // None advances by one slot.
                switch(data.rankType)
                {
                    case MGItemRankType.Down:
                        posY += (height / GameDefine.GAME_SCENE_LENGTH_FACTOR_Y);
                        break;

                    case MGItemRankType.Up:
                        posY -= (height / GameDefine.GAME_SCENE_LENGTH_FACTOR_Y);
                        break;

                    case MGItemRankType.None:
                        posY += everyPosGap;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a null prefab; otherwise the new object is parented to this transform at
    /// unit scale and registered with MiniGameData.
    /// </summary>
    GameObject CreateGameItem(GameObject item, float posX, float posY)
    {
        if(item == null)
        {
            return null;
        }

        Vector3 pos = Vector3.zero;
        pos.x = posX;
        pos.y = posY;
        
        GameObject go = Instantiate(item) as GameObject;
        go.transform.parent = mTrans;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;

        mgd.AddItem(go);

        // Each item gets its own copy of the effect, centered on it and left inactive.
        GameObject aboveEff = Instantiate(mEff) as GameObject;
        aboveEff.transform.parent = go.transform;
        aboveEff.transform.localPosition = Vector3.zero;
        aboveEff.transform.localScale = Vector3.one;

        aboveEff.SetActive(false);
        
        return go;
    }

    /// <summary>
    /// Places the item at x 0 and the fixed local y passed here, through the same path as other
    /// items.
    /// </summary>
    GameObject CreateNK(GameObject item)
    {
        return CreateGameItem(item, 0, -176543f);
    }

    /// <summary>
    /// Walks distances 200, 400, ... while at least 1 unit short of DistanceMax; e.g. DistanceMax
    /// 1000 gives 200, 400, 600 and 800.
    /// </summary>
    void CreateExternalItems()
    {
        for(int posY=200; MiniGameSkillManager.Instance.DistanceMax-posY > 1f; posY+=200)
        {
            // One roll chooses at most one buff per step: below 0.08 score buff, 0.08 to 0.28
            // energy, 0.28 to 0.4 protect, otherwise none.
            float possibility = UnityEngine.Random.Range(0f, 1000f) / 1000.0f;
            
            if (possibility < 0.08f)
            {
                // Without the score buff skill, or without protect level, those bands yield an
                // energy item instead.
                if(MiniGameSkillManager.Instance.GetSkillLV(MiniGameSkillManager.Skill_ScoreBuff) > 0)
                {
                    CreateScoreBuffItem(posY);
                }
                else
                {
                    CreateEnergyItem(posY);
                }
            }
            else if (possibility < 0.28f)
            {
                CreateEnergyItem(posY);
            }
            else if (possibility < 0.4f)
            {
                if(MiniGameSkillManager.Instance.ProtectLV > 0)
                {
                    CreateProtectItem(posY);
                }
                else
                {
                    CreateEnergyItem(posY);
                }
            }
            
            // A separate roll adds a gem with chance 0.11, independent of the buff roll.
            possibility = UnityEngine.Random.Range(0f, 100f) / 100f;
            
            if (possibility < 0.11f)
            {
                CreateGemItem(posY);
            }
        }
    }

    /// <summary>
    /// The four extra-item creators share one layout: random x across the camera width and y from
    /// posY scaled and offset by GAME_START_START_Y, then negated.
    /// </summary>
    void CreateEnergyItem(float posY)
    {
        Vector3 pos = Vector3.zero;
        pos.x = UnityEngine.Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
        pos.y = -(posY * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y + GameDefine.GAME_START_START_Y);

        GameObject go = Instantiate(mEnergy) as GameObject;
        go.transform.parent = mTrans;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;

        mgd.AddItem(go);

        MiniGameEnergyItem mgItem = go.GetComponent<MiniGameEnergyItem>();
        // Each extra item initialises its own speed after being positioned.
        mgItem.SetSpeed();
    }

    void CreateProtectItem(float posY)
    {
        Vector3 pos = Vector3.zero;
        pos.x = UnityEngine.Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
        pos.y = -(posY * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y + GameDefine.GAME_START_START_Y);

        GameObject go = Instantiate(mProtect) as GameObject;
        go.transform.parent = mTrans;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;

        mgd.AddItem(go);

        MiniGameProtectItem mgItem = go.GetComponent<MiniGameProtectItem>();
        mgItem.SetSpeed();
    }

    void CreateScoreBuffItem(float posY)
    {
        Vector3 pos = Vector3.zero;
        pos.x = UnityEngine.Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
        pos.y = -(posY * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y + GameDefine.GAME_START_START_Y);

        GameObject go = Instantiate(mScoreBuff) as GameObject;
        go.transform.parent = mTrans;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;

        mgd.AddItem(go);

        MiniGameScoreBuffItem mgItem = go.GetComponent<MiniGameScoreBuffItem>();
        mgItem.SetSpeed();
    }

    void CreateGemItem(float posY)
    {
        Vector3 pos = Vector3.zero;
        pos.x = UnityEngine.Random.Range(-GameDefine.CAMERA_HALF_WIDTH, GameDefine.CAMERA_HALF_WIDTH);
        pos.y = -(posY * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y + GameDefine.GAME_START_START_Y);

        GameObject go = Instantiate(mGemItem) as GameObject;
        go.transform.parent = mTrans;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;

        mgd.AddItem(go);

        MiniGameGemItem mgItem = go.GetComponent<MiniGameGemItem>();
        mgItem.SetSpeed();
    }
}
