/*
 * Handles a click on a litter object to clean a room, either the player's own or a friend's,
 * through a server request. Init must run first to store the room owner's ID and this object. For
 * the player's own room, OnClick updates the local room first, then hands SendCleanRoom and
 * CleanRoomResult to NetWaitingUI. On success the result applies any prize to the player's game
 * data and destroys the litter; on failure the local change to the player's own room is reverted.
 */
using UnityEngine;

public class CleanRoomLitter : MonoBehaviour {
    /// <summary>
    /// Reward boxed in the result's param; type is cast to CleanRoomPrize.IconType, and values of 0
    /// or below grant nothing.
    /// </summary>
    public struct Prize
    {
        public int type;
        public int num;
    }

    private int mUserID;
    private GameObject mGO;
    public void Init(int user)
    {
        mUserID = user;
        mGO = gameObject;
    }

    void OnClick()
    {
        bool bRet = true;
        if (mUserID == UNetPkg.NetThread.Instance.UID)
        {
            // A false return from the local cleanup cancels the server request.
            bRet = UpdateCleanRoomItem.CleanMyRoom();
        }
        if (bRet)
        {
            NetWaitingUI.Instance.StartWait(SendCleanRoom, CleanRoomResult);
        }
    }
    public void SendCleanRoom()
    {
        UNetPkg.IAccount.CleanFriendHouse(mUserID, IAccountHandler.CleanFriendHouseHandler);
    }
    public void CleanRoomResult(bool b,object param)
    {
        if (b)
        {
            if (param != null)
            {
                Prize prize = (Prize)param;
                if (prize.type > 0)
                {
                    GameObject go = GameObject.Instantiate(ScenePrefabList.Instance.GetSceneGOPrefab("CleanRoomPrize")) as GameObject;
                    CleanRoomPrize.IconType iconType = (CleanRoomPrize.IconType)prize.type;
                    CleanRoomPrize cr = go.GetComponent<CleanRoomPrize>();
                    cr.Init(iconType, prize.num, transform.localPosition, transform.parent);
                    PlayerGameData info = DataManager.Instance.GetMyGameData();
                    switch (iconType)
                    {
                        case CleanRoomPrize.IconType.Fever:
                            info.fever += prize.num;
                            info.feverRemain += prize.num;
                            break;
                        case CleanRoomPrize.IconType.Money:
                            info.money += prize.num;
                            break;
                        case CleanRoomPrize.IconType.Point:
                            info.points += prize.num;
                            break;
                    }
                    DataManager.Instance.SetMyGameData(info);
                }
            }
            GameObject.Destroy(mGO);
            if (mUserID != UNetPkg.NetThread.Instance.UID )
            {
                TalkingDataManager.OnEvent("打扫好友房间");
            }
            else
            {
                DataManager.Instance.SetRoomInfoNow(DataManager.Instance.GetMyGameData(), false);
            }
        }
        else
        {
          if(mUserID == UNetPkg.NetThread.Instance.UID )
          {
              // Undoes the local cleanup that OnClick did before the request.
              UpdateCleanRoomItem.RevertMyRoomLitter();
          }
        }
    }
}
