/*
 * On click during the Lottery tutorial step, hides the lottery tutorial panel; at any other step
 * it does nothing.
 */
using UnityEngine;

public class Step4_LotteryButton : MonoBehaviour {
    

    void OnClick()
    {
        if (GameRunTimeEnv.tutorialStep == TutorialStep.Lottery)
        {
            TutorialUIManager.SetDisplay(TutorialUIManager.UI_Lottery, false);
        }
    }
}
