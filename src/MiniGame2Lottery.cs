/*
 * Switches the app to the lottery, or sets the mini-game to Ready.
 */
using UnityEngine;

public class MiniGame2Lottery : MonoBehaviour
{
    public void GotoLottery()
    {

        GameRunTimeEnv.Instance.SetGameState(GAME_STATE.LOTTERY);  
    }
    public void PlayGame()
    {
        MiniGameData.Instance.State = GameState.Ready;
    }
}
