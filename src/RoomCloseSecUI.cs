/*
 * Hides the secondary room UI and clears RoomOpenSecUI's opening flag, except during the
 * RoomItemDetail tutorial step.
 */
using UnityEngine;

public class RoomCloseSecUI : MonoBehaviour {
    public GameObject SecUIGO;

    public void CloseSecUI()
    {
        if(GameRunTimeEnv.tutorialStep == TutorialStep.RoomItemDetail)
        {
            return;
        }
        SecUIGO.SetActive(false);

        RoomOpenSecUI.RoomSecUIOpening = false;
    }
}
