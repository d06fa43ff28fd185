/*
 * Searches for a player by the numeric ID typed into a UIInput. The ID is parsed on submit and
 * again on search. Searching for your own UID shows your local data without a request. Other IDs
 * go through NetWaitingUI with FindFriend as the request and FindFriendResult as the callback. A
 * failed search shows StateLabel, which Update hides after three seconds.
 */
using System;
using UnityEngine;

public class SocialInviteFriendSearchButton : MonoBehaviour
{
    public UIInput InputScript;
    public GameObject StateLabel;
    /// <summary>
    /// Holds -1 when there is no valid ID, and SearchFriend does nothing in that case.
    /// </summary>
    private int SearchID = -1;
    
    private float mDisplayStateTime = 0;

    private void Start()
    {
        if (InputScript != null)
        {
            EventDelegate.Add(InputScript.onSubmit, SetSearchID);
        }
    }

    private void Update()
    {
        if (mDisplayStateTime <= 0)
        {
            // The activeSelf check avoids calling SetActive on every frame once the label is
            // hidden.
            if (StateLabel.activeSelf)
            {
                StateLabel.SetActive(false);
            }
        }
        else
        {
            mDisplayStateTime -= Time.deltaTime;
        }
    }


    public void SearchFriend()
    {
        SetSearchID();
        if (SearchID != -1)
        {
            if (SearchID == UNetPkg.NetThread.Instance.UID)
            {
                FriendSearchDetail.SetDisplay(true, DataManager.Instance.GetMyGameData(), true);
            }
            else
            {
                NetWaitingUI.Instance.StartWait(FindFriend, FindFriendResult);
            }
        }
        else
        {
            Debug.Log("SocialInviteFriendButton SearchFriend : SearchID == -1");
        }
    }

    public void SetSearchID()
    {
        // Reads the label text and strips every "|" character, so "1024|" becomes "1024".
        string str = InputScript.label.text;
        str = str.Replace("|", string.Empty);

        int id = -1;
        try
        {
            // Substring(0, Length) returns the whole string. Any exception from parsing is caught
            // and leaves SearchID at -1.
            id = Utils.ParseString2Int(str.Substring(0, str.Length));
        }
        catch
        {
            id = -1;
            Debug.Log("SocialInviteFriendButton SetSearchID : Utils.ParseString2Int(" + str + ") Error");
        }
        SearchID = id;
    }


    public void FindFriend()
    {
        UNetPkg.IFriend.FindFriend(SearchID, IFriendHandler.FindFriendHandler);
    }

    public void FindFriendResult(bool b, object param)
    {
        if (b)
        {
            TalkingDataManager.OnEvent("查找好友");
        }
        else
        {
            StateLabel.SetActive(true);
            // The state label stays visible for three seconds, counted down in Update.
            mDisplayStateTime = 3;
        }
    }
}
