/*
 * Handles OK on the no-money notice: it sets the game state to GAME_LOAD for a points shortfall,
 * otherwise to IAP, then hides Root.
 */
using UnityEngine;

public class LotteryNoMoneyOKButton : MonoBehaviour {

    public GameObject Root;
    public void Callback()
    {
        if (UpdateLotteryNoMoney.IsPoint)
        {
            GameRunTimeEnv.Instance.SetGameState(GAME_STATE.GAME_LOAD);
        }
        else
        {
            GameRunTimeEnv.Instance.SetGameState(GAME_STATE.IAP);
        }
        if (Root) Root.SetActive(false);
    }
}
