/*
 * Starts the mini game from the pre-game and in-game buttons. The pre-game path spends a life,
 * asks the server to start, and refunds the life if the request fails.
 */
using UnityEngine;

public class MiniGameStartFunc : MonoBehaviour
{
    public GameObject BuyLife;

    /// <summary>
    /// 游戏中点击‘开始游戏’，根据状态判断是否开始
    /// </summary>    
    public static void StartGame()
    {
        MiniGameData.Instance.State = GameState.Start;
        MiniGamePlayStartAnimation.PlayStartAnimation();
    }
    /// <summary>
    /// 游戏前点击‘开始游戏’，判断次数后开始游戏
    /// </summary>    
    public void StartBeforeGame()
    {
        // A life is spent before the request is sent; with none left, the buy-life panel opens
        // instead.
        if (MiniGameSkillManager.Instance.UseLife())
        {
            NetWaitingUI.Instance.StartWait(SendStartGame, StartGameResult);
        }
        else
        {
            BuyLife.SetActive(true);
        }
    }

    public void SendStartGame()
    {
        UNetPkg.IMiniGame.StartMiniGame(new UNetPkg.NET_FINISH_CALL_BACK_HANDLER(IMiniGameHandler.StartMiniGameHandler));
    }

    public void StartGameResult(bool b, object param)
    {
        if (b)
        {
            TalkingDataManager.OnEvent("开始小游戏");
            MiniGameData.Instance.State = GameState.StartBefore;
        }
        else
        {
            //失败，返还生命
            MiniGameSkillManager.Instance.AddLife(1);
        }
    }
}
