/*
 * On click, records an event, hides the first room-to-lottery tutorial panel, then shows and
 * animates the gift.
 */
using UnityEngine;

public class Step3_1Button : MonoBehaviour {
    void OnClick()
    {
        TalkingDataManager.OnEvent("教学2");
        TutorialUIManager.SetDisplay(TutorialUIManager.UI_Room2Lottery1, false);
        Step3_Gift.SetEnable(true);
        Step3_Gift.PlayAnim();
    }
}
