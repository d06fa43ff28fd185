/*
 * Shows one friend message row with the message text. Tapping it can visit the sender's room or
 * remove the message. Both actions run through NetWaitingUI.StartWait, which takes a send method
 * and a result callback. Start finds the "DetailLabel" child, stopping at the first match, and the
 * parent UIGrid.
 */
using System;
using UnityEngine;

public class SocialTrentFriendButtonEvent : MonoBehaviour
{

    private FriendMessage mData;
    private UILabel mDetailText;
    private bool mInit;

    private GameObject mGO;
    private UIGrid mParentGrid;

    void Start()
    {
        Transform tran = transform;
        for (int i = 0; i < tran.childCount; i++)
        {
            Transform child = tran.GetChild(i);
            if (child.name.CompareTo("DetailLabel") == 0)
            {
                mDetailText = child.GetComponent<UILabel>();
                break;
            }
        }
        mGO = gameObject;
        mParentGrid = tran.parent.GetComponent<UIGrid>();
        mInit = true;
    }

    public void SetListDetail(FriendMessage data)
    {
        if (!mInit)
        {
            Start();
        }
        mData = data;
        mDetailText.text = mData.text;
    }

    public void GotoHouse()
    {
        NetWaitingUI.Instance.StartWait(SendGotoFriendHouse, GotoFriendHouseResult);
    }

    public void DeleteMessage()
    {
        NetWaitingUI.Instance.StartWait(SendDeleteMessage, DeleteMessageResult);
    }

    public void SendGotoFriendHouse()
    {
        UNetPkg.IAccount.GotoFriendHouse(mData.userid, IAccountHandler.GotoFriendHouseHandler);
    }

    public void GotoFriendHouseResult(bool b, object param)
    {
        if (b)
        {
            GameRunTimeEnv.Instance.SetGameState(GAME_STATE.ROOM);
        }
    }

    /// <summary>
    /// Sends no request; it ends the NetWaitingUI wait with true.
    /// </summary>
    public void SendDeleteMessage()
    {
        NetWaitingUI.Instance.EndWait(true);
    }

    /// <summary>
    /// On success, the row is deactivated before the grid is repositioned, then removed from
    /// DataManager's message list and destroyed at once.
    /// </summary>
    public void DeleteMessageResult(bool b, object param)
    {
        if (b)
        {
            mGO.SetActive(false);
            mParentGrid.Reposition();
            DataManager.Instance.RemoveFromFriendMessageList(mData);
            GameObject.DestroyImmediate(mGO);
        }
    }
}
