/*
 * When clicked, asks the account API to leave the shown room, but only if the room is not the
 * player's own.
 */
using UnityEngine;
using UNetPkg;

public class ExitHouse : MonoBehaviour
{
    void OnClick()
    {
        PlayerGameData roomData = DataManager.Instance.GetRoomInfoNow();

        if (!roomData.isMine)
        {
            IAccount.ExitFriendHouse(roomData.id, IAccountHandler.ExitFriendHouseHandler);
        }
    }
}
