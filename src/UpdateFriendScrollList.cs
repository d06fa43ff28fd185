/*
 * Fills the scroll grids for one of four social pages chosen by Type. The static Refresh flags,
 * one per page in enum order, are shared by every instance and mark pages that need rebuilding;
 * UpdateRefreshListTime sets all four back to true each time its countdown runs out. World and
 * Friend pages request data through NetWaitingUI with SendRefreshList and rebuild in
 * RefreshListResult on success. Invite and Message pages rebuild straight from DataManager lists.
 * Each rebuild empties its grids, creates one prefab copy per entry, and asks the UIGrid to
 * reposition.
 */
using UnityEngine;

public class UpdateFriendScrollList : MonoBehaviour
{
    public enum FriendScrollListType
    {
        World,
        Friend,
        Invite,
        Message
    }
    public Transform GridTrans0;
    public Transform GridTrans1;

    public FriendScrollListType Type;

	private static string FriendInviteDragItem = "FriendInviteDragItem";
	private static string SocialLBFDragItem = "SocialLBFDragItem";
	private static string SocialLBWDragItem = "SocialLBWDragItem";
	private static string SocialTrendFriendDragItem = "SocialTrendFriendDragItem";

    /// <summary>
    /// Indices follow FriendScrollListType order: 0 World, 1 Friend, 2 Invite, 3 Message.
    /// </summary>
    public static bool[] Refresh = new bool[4] { true, true, true, true };

    public static float RefreshListTimeMax = 120;
    public static float RefreshListTime = RefreshListTimeMax;


    void OnEnable()
    {
        switch (Type)
        {
            case FriendScrollListType.World:
                // The flag is cleared as soon as the request starts. If the request fails, this
                // page is not requested again until the timer sets the flag back. Each case also
                // reports a page event through TalkingDataManager.
                if (Refresh[0])
                {
                    NetWaitingUI.Instance.StartWait(SendRefreshList, RefreshListResult);
                    Refresh[0] = false;
                }
                TalkingDataManager.OnEvent("世界排名页");
                break;
            case FriendScrollListType.Friend:
                if (Refresh[1])
                {
                    NetWaitingUI.Instance.StartWait(SendRefreshList, RefreshListResult);
                    Refresh[1] = false;
                }

                TalkingDataManager.OnEvent("好友排名页");
                break;
            case FriendScrollListType.Invite:
                    // Invite and Message check their own Refresh flags inside their build methods.
                    CreateInviteRank();

                TalkingDataManager.OnEvent("查找好友页");
                break;
            case FriendScrollListType.Message:
                    CreateMessageRank();

                TalkingDataManager.OnEvent("好友动态页");   
                break;
        }
    }

    void OnDisable()
    {
        // After leaving the invite page, FriendHasApplication follows whether any pending friend
        // requests remain.
        if (Type == FriendScrollListType.Invite)
        {
            BetterList<PlayerGameData> verifyFriendList = DataManager.Instance.GetVerifyFriendList();
            if (verifyFriendList.size == 0)
            {
                GameRunTimeEnv.Instance.FriendHasApplication = false;
            }
            else
            {
                GameRunTimeEnv.Instance.FriendHasApplication = true;
            }
        }
    }

    void CreateWorldRank()
    {
        GameObject ori = ScenePrefabList.Instance.GetSceneGOPrefab(SocialLBWDragItem);
        if (GridTrans0 != null)
        {
            // DestroyImmediate shrinks childCount at once. With the deferred Destroy this while
            // loop would never end.
            while (GridTrans0.childCount > 0)
            {
                DestroyImmediate(GridTrans0.GetChild(0).gameObject);
            }
        }

        if (GridTrans1 != null)
        {
            while (GridTrans1.childCount > 0)
            {
                DestroyImmediate(GridTrans1.GetChild(0).gameObject);
            }
        }

        BetterList<RankGameScore> RankGameScoreList = DataManager.Instance.GetWorldRankGameScoreList();
        for (int i = 0; i < RankGameScoreList.size; i++)
        {
            RankGameScore temp = RankGameScoreList[i];
            GameObject go = Instantiate(ori) as GameObject;
            // A three-digit index suffix (7 becomes "007") keeps name order equal to list order
            // for the first 1000 entries.
            go.name += i.ToString("D3");
            go.transform.parent = GridTrans0;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            SocialLeaderWorldButtonEvent slwbEvent = go.GetComponent<SocialLeaderWorldButtonEvent>();
            slwbEvent.SetListDetail(temp.id, temp.rank, temp.name, temp.score);
        }

        // The same prefab is used for both lists: score rows go into GridTrans0 and fever rows
        // into GridTrans1.
        BetterList<RankFever> RankFeverList = DataManager.Instance.GetWorldRankFeverList();
        for (int i = 0; i < RankFeverList.size; i++)
        {
            RankFever temp = RankFeverList[i];
            GameObject go = Instantiate(ori) as GameObject;
            go.name += i.ToString("D3");
            go.transform.parent = GridTrans1;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            SocialLeaderWorldButtonEvent slwbEvent = go.GetComponent<SocialLeaderWorldButtonEvent>();
            slwbEvent.SetListDetail(temp.id, temp.rank, temp.name, temp.fever);
        }

        if (GridTrans0)
        {
            GridTrans0.GetComponent<UIGrid>().repositionNow = true;
        }
        if (GridTrans1)
        {
            GridTrans1.GetComponent<UIGrid>().repositionNow = true;
        }

        Refresh[0] = false;
    }
    void CreateFriendRank()
    {
        GameObject ori = ScenePrefabList.Instance.GetSceneGOPrefab(SocialLBFDragItem);
        if (GridTrans0 != null)
        {
            while (GridTrans0.childCount > 0)
            {
                DestroyImmediate(GridTrans0.GetChild(0).gameObject);
            }
        }

        if (GridTrans1 != null)
        {
            while (GridTrans1.childCount > 0)
            {
                DestroyImmediate(GridTrans1.GetChild(0).gameObject);
            }
        }

        BetterList<RankGameScore> RankGameScoreList = DataManager.Instance.GetFriendRankGameScoreList();
        for (int i = 0; i < RankGameScoreList.size; i++)
        {
            RankGameScore temp = RankGameScoreList[i];
            GameObject go = Instantiate(ori) as GameObject;
            go.name += i.ToString("D3");
            go.transform.parent = GridTrans0;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            SocialLeaderFriendButtonEvent slfbEvent = go.GetComponent<SocialLeaderFriendButtonEvent>();
            // Friend rows take name before rank, unlike world rows, and also receive this
            // component.
            slfbEvent.SetListDetail(temp.id, temp.name, temp.rank, temp.score, this);
        }

        BetterList<RankFever> RankFeverList = DataManager.Instance.GetFriendRankFeverList();
        for (int i = 0; i < RankFeverList.size; i++)
        {
            RankFever temp = RankFeverList[i];
            GameObject go = Instantiate(ori) as GameObject;
            go.name += i.ToString("D3");
            go.transform.parent = GridTrans1;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            SocialLeaderFriendButtonEvent slfbEvent = go.GetComponent<SocialLeaderFriendButtonEvent>();
            slfbEvent.SetListDetail(temp.id, temp.name, temp.rank, temp.fever, this);
        }

        if (GridTrans0)
        {
            GridTrans0.GetComponent<UIGrid>().repositionNow = true;
        }
        if (GridTrans1)
        {
            GridTrans1.GetComponent<UIGrid>().repositionNow = true;
        }

        Refresh[1] = false;
    }
    void CreateInviteRank()
    {
        // Only GridTrans0 is filled here; GridTrans1 is just repositioned.
        if (Refresh[2])
        {
            BetterList<PlayerGameData> vfList = DataManager.Instance.GetVerifyFriendList();

            GameObject ori = ScenePrefabList.Instance.GetSceneGOPrefab(FriendInviteDragItem);
            if (GridTrans0 != null)
            {
                while (GridTrans0.childCount > 0)
                {
                    DestroyImmediate(GridTrans0.GetChild(0).gameObject);
                }
            }

            for (int i = 0; i < vfList.size; i++)
            {
                PlayerGameData temp = vfList[i];
                GameObject go = Instantiate(ori) as GameObject;
                go.name += i.ToString("D3");
                go.transform.parent = GridTrans0;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                SocialInviteFriendButtonEvent sifbEvent = go.GetComponent<SocialInviteFriendButtonEvent>();
                sifbEvent.SetListDetail(temp);
            }

            if (GridTrans0)
            {
                GridTrans0.GetComponent<UIGrid>().repositionNow = true;
            }

            if (GridTrans1)
            {
                GridTrans1.GetComponent<UIGrid>().repositionNow = true;
            }

            Refresh[2] = false;
        }
    }
    void CreateMessageRank()
    {
        if (Refresh[3])
        {
			System.Collections.ArrayList messageList = DataManager.Instance.GetFriendMessageList();

			GameObject ori = ScenePrefabList.Instance.GetSceneGOPrefab(SocialTrendFriendDragItem);
            if (GridTrans0 != null)
            {
                while (GridTrans0.childCount > 0)
                {
                    DestroyImmediate(GridTrans0.GetChild(0).gameObject);
                }
            }

            for (int i = 0; i < messageList.Count; i++)
            {
                // Every entry must be a FriendMessage, or this cast throws.
                FriendMessage temp = (FriendMessage)messageList[i];
                GameObject go = Instantiate(ori) as GameObject;
                go.name += i.ToString("D3");
                go.transform.parent = GridTrans0;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                SocialTrentFriendButtonEvent stfbEvent = go.GetComponent<SocialTrentFriendButtonEvent>();
                stfbEvent.SetListDetail(temp);
            }

            if (GridTrans0)
            {
                GridTrans0.GetComponent<UIGrid>().repositionNow = true;
            }

            if (GridTrans1)
            {
                GridTrans1.GetComponent<UIGrid>().repositionNow = true;
            }

            // Rebuilding the list also clears the pending-message flag.
            GameRunTimeEnv.Instance.FriendHasMessage = false;
            Refresh[3] = false;
        }
    }

    public void SendRefreshList()
    {
        if (Type == FriendScrollListType.World)
        {
            // Other types send nothing, so NetWaitingUI waits on no request for them.
            UNetPkg.IRankList.GetWorldScoreRankList(IRankListHandler.GetWorldScoreRankListHandler);
        }
        else if (Type == FriendScrollListType.Friend)
        {
            UNetPkg.IRankList.GetFriendScoreRankList(IRankListHandler.GetFriendScoreRankListHandler);
        }
    }

    public void RefreshListResult(bool b, object param)
    {
        // On success the rebuild reads DataManager's rank lists; param is not used. On failure the
        // old rows stay.
        if (b)
        {
            switch (Type)
            {
                case FriendScrollListType.World:
                    CreateWorldRank();
                    break;
                case FriendScrollListType.Friend:
                    CreateFriendRank();
                    break;
            }
        }
    }

    public static void UpdateRefreshListTime(float time)
    {
        // The countdown resets on the call after it reaches zero, and that call's time is not
        // subtracted. With max 120 and calls of 1 second, the 121st call sets all four flags.
        if (RefreshListTime <= 0f)
        {
            for (int i = 0; i < 4; ++i)
            {
                Refresh[i] = true;
            }
            RefreshListTime = RefreshListTimeMax;
        }
        else
        {
            RefreshListTime -= time;
        }
    }
}
