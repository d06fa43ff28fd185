/*
 * Switches the global game state from a UI element, either on a click or through EventCallBack
 * depending on TriggerType. Before switching, each route records a menu event for the room,
 * friends, game-load and lottery targets. For the room target it also sets the current room from
 * the player's own data.
 */
using UnityEngine;

public class ChangeGameState : MonoBehaviour
{

    public ChangeStateTriggerType TriggerType = ChangeStateTriggerType.Click;
    public GAME_STATE NextState = GAME_STATE.NONE;

    /// <summary>
    /// Cached in Start, so both triggers rely on Start having run first.
    /// </summary>
    GameRunTimeEnv grte;

    // Use this for initialization
    void Start()
    {
        grte = GameRunTimeEnv.Instance;
    }

    /// <summary>
    /// Acts only when TriggerType is Click. Otherwise it logs a warning and leaves the state
    /// unchanged, because EventCallBack handles the other type.
    /// </summary>
    void OnClick()
    {
        if (TriggerType == ChangeStateTriggerType.Click)
        {
            //统计
            if (NextState == GAME_STATE.ROOM)
            {
                TalkingDataManager.OnEvent("点击主菜单:房间");
                // The room state is entered with the player's own data as the current room, and
                // this is set before the state changes.
                DataManager.Instance.SetRoomInfoNow(DataManager.Instance.GetMyGameData(), false);
            }
            else if (NextState == GAME_STATE.FRIENDS)
            {
                TalkingDataManager.OnEvent("点击主菜单:好友");
            }
            else if (NextState == GAME_STATE.GAME_LOAD)
            {
                TalkingDataManager.OnEvent("点击主菜单:游戏");
            }
            else if (NextState == GAME_STATE.LOTTERY)
            {
                TalkingDataManager.OnEvent("点击主菜单:礼盒");
            }

            grte.SetGameState(NextState);
        }
        else
        {
            Debug.LogWarning("??? Use EventCallBack to Change Game State ???");
        }
    }

    /// <summary>
    /// Does the same as OnClick for the EventCallBack type, and silently does nothing for any other
    /// type.
    /// </summary>
    public void EventCallBack()
    {
        if(TriggerType == ChangeStateTriggerType.EventCallBack)
        {
            //统计
            if (NextState == GAME_STATE.ROOM)
            {
                TalkingDataManager.OnEvent("点击主菜单:房间");
                DataManager.Instance.SetRoomInfoNow(DataManager.Instance.GetMyGameData(), false);
            }
            else if (NextState == GAME_STATE.FRIENDS)
            {
                TalkingDataManager.OnEvent("点击主菜单:好友");
            }
            else if (NextState == GAME_STATE.GAME_LOAD)
            {
                TalkingDataManager.OnEvent("点击主菜单:游戏");
            }
            else if (NextState == GAME_STATE.LOTTERY)
            {
                TalkingDataManager.OnEvent("点击主菜单:礼盒");
            }

            grte.SetGameState(NextState);
        }
        
    }
}
