/*
 * On click, records an event, then shows the lottery button with its intro animation and replaces
 * the second room-to-lottery tutorial panel with the third.
 */
using UnityEngine;

public class Step3_2Button : MonoBehaviour {
    void OnClick()
    {
        TalkingDataManager.OnEvent("教学3");
        PlayOtherAnim();
    }

    public void PlayOtherAnim()
    {
        Step3_LotteryButton.SetEnable(true);
        Step3_LotteryButton.PlayAnim(true);
        TutorialUIManager.SetDisplay(TutorialUIManager.UI_Room2Lottery2, false);
        TutorialUIManager.SetDisplay(TutorialUIManager.UI_Room2Lottery3, true);
    }
}
