/*
 * Opens the assigned SecUI panel when this object is clicked and sets the static RoomSecUIOpening
 * flag. The click is ignored in the Room2Lottery tutorial step. In the RoomItemDetail step, the
 * tutorial mask is cleared first when the arrow is in its box.
 */
using UnityEngine;

public class RoomOpenSecUI : MonoBehaviour
{
    public GameObject SecUI;

    public static bool RoomSecUIOpening = false;

    private void OnClick()
    {
        if (SecUI)
        {
            if (GameRunTimeEnv.tutorialStep == TutorialStep.Room2Lottery)
            {
                return;
            }
            if (GameRunTimeEnv.tutorialStep == TutorialStep.RoomItemDetail && Step5_MaskArrow.InBox)
            {
                Step5_MaskArrow.mInstance.SetMask(false);
            }
            SecUI.SetActive(true);
            RoomSecUIOpening = true;
        }
    }
}
