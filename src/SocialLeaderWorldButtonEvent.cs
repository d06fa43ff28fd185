/*
 * Fills one world leaderboard row with a name, value, rank number and medal icon, and lets the
 * player visit that user's room. Start finds the child widgets by name, and SetListDetail calls
 * Start when the row is filled first. Unlike the friend row, it has no delete action and does not
 * log an analytics event on a visit.
 */
using System;
using UnityEngine;

public class SocialLeaderWorldButtonEvent : MonoBehaviour
{
    private bool mInit;

    private RotationNum mRankText;
    private UILabel mNameText;
    private RotationNum mNum;
    private UISprite mRankIcon;

    private int mUserID = -1;

    private void Start()
    {
        Transform myTransform = transform;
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
    /// Ranks 1 to 3 map to the Gold, Silver and Copper icons; any other rank shows Normal.
    /// </summary>
    public void SetListDetail(int userid, int rank, string name,int v)
    {
        if (!mInit)
        {
            Start();
        }
        mUserID = userid;
        mNameText.text = name;
        mNum.SetNumDirectly(v);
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
    }

    /// <summary>
    /// Your own UID needs no request, so the result handler runs directly with success.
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

    public void SendFriendItemList()
    {
        UNetPkg.IAccount.GotoFriendHouse(mUserID, IAccountHandler.GotoFriendHouseHandler);
    }

    /// <summary>
    /// Loads your own data into the current room info when the row is your own. Then, for any
    /// successful visit, it switches to the ROOM state.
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
        }
    }
}
