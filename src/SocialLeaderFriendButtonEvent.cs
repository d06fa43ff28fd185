/*
 * Fills one friend leaderboard row: name, score, rank number and a medal icon. It also handles
 * visiting that friend's room and deleting the friend. Network actions go through
 * NetWaitingUI.StartWait, which takes a send method and a result callback. Start finds the child
 * widgets by name and the UIGrid on the parent. SetListDetail calls Start itself when needed, so a
 * row can be filled right after it is created.
 */
using System;
using UnityEngine;

public class SocialLeaderFriendButtonEvent : MonoBehaviour
{
    public GameObject HomeButton;
    public GameObject DeleteButton;
    private bool mInit;

    private RotationNum mRankText;
    private UILabel mNameText;
    private RotationNum mNum;
    private UISprite mRankIcon;
    private UIGrid mGrid;

    private int mUserID = -1;

    private UpdateFriendScrollList mList;

    private void Start()
    {
        Transform myTransform = transform;
        mGrid = myTransform.parent.GetComponent<UIGrid>();
        for (int i = 0; i < myTransform.childCount; i++)
        {
            Transform child = myTransform.GetChild(i);
            if (child.name.CompareTo("Ranking") == 0)
            {
                mRankText = child.GetComponent<RotationNum>();
            }
            else if (child.name.CompareTo("NameLabel") == 0)
            {
                mNameText = child.GetComponent<UILabel>();
            }
            else if (child.name.CompareTo("RotateNum") == 0)
            {
                mNum = child.GetComponent<RotationNum>();
            }
            else if (child.name.CompareTo("RankIcon") == 0)
            {
                mRankIcon = child.GetComponent<UISprite>();
            }
        }
        mInit = true;
    }

    /// <summary>
    /// Ranks 1, 2 and 3 get the Gold, Silver and Copper icons; every other rank, including 0 or
    /// negative values, gets Normal.
    /// </summary>
    public void SetListDetail(int id,string name, int rank, int score,UpdateFriendScrollList list)
    {
        if (!mInit)
        {
            Start();
        }
        mUserID = id;
        mNameText.text = name;
        mNum.SetNumDirectly(score);
        mRankText.SetNumDirectly(rank);
        if (rank == 1)
        {
            mRankIcon.spriteName = "Gold";
        }
        else if (rank == 2)
        {
            mRankIcon.spriteName = "Silver";
        }
        else if (rank == 3)
        {
            mRankIcon.spriteName = "Copper";
        }
        else
        {
            mRankIcon.spriteName = "Normal";
        }
        // The player's own row has its home and delete buttons hidden; this method does not
        // re-show them for other IDs.
        if (id == UNetPkg.NetThread.Instance.UID)
        {
            HomeButton.SetActive(false);
            DeleteButton.SetActive(false);
        }
        mList = list;
    }

    /// <summary>
    /// Visiting your own room skips the request and calls the result handler directly with success.
    /// </summary>
    public void GotoHouse()
    {
        if (mUserID == UNetPkg.NetThread.Instance.UID)
        {
            FriendItemListResult(true, null);
        }
        else
        {
            NetWaitingUI.Instance.StartWait(SendFriendItemList, FriendItemListResult);
        }
    }

    /// <summary>
    /// Passes this row to the confirm dialog.
    /// </summary>
    public void DeleteFriendConfirm()
    {
        DeleteFriendConfirmUI.Display(true, this);
    }

    public void DeleteFriend()
    {
        NetWaitingUI.Instance.StartWait(SendDeleteFriend, DeleteFriendResult);
    }

    public void SendFriendItemList()
    {
        UNetPkg.IAccount.GotoFriendHouse(mUserID, IAccountHandler.GotoFriendHouseHandler);
    }

    /// <summary>
    /// For your own room, your data is loaded into the current room info before the state switches
    /// to ROOM. For a friend, only the state is switched here.
    /// </summary>
    public void FriendItemListResult(bool b, object param)
    {
        if (b)
        {
            if (mUserID == UNetPkg.NetThread.Instance.UID)
            {
                DataManager.Instance.SetRoomInfoNow(DataManager.Instance.GetMyGameData(),false);
            }
            GameRunTimeEnv.Instance.SetGameState(GAME_STATE.ROOM);
            TalkingDataManager.OnEvent("访问好友房间");
        }
    }


    public void SendDeleteFriend()
    {
        UNetPkg.IFriend.RemoveFriend(mUserID, IFriendHandler.RemoveFriendHandler);
    }

    /// <summary>
    /// On success, the row is hidden and the grid is marked for repositioning. The list is then
    /// refreshed with a new network wait, and the confirm dialog is closed.
    /// </summary>
    public void DeleteFriendResult(bool b, object param)
    {
        if (b)
        {
            gameObject.SetActive(false);
            mGrid.repositionNow = true;
            NetWaitingUI.Instance.StartWait(mList.SendRefreshList, mList.RefreshListResult);
            DeleteFriendConfirmUI.Display(false,null);
        }
    }
}
