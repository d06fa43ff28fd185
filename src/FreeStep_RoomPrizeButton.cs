/*
 * On the first click, hides the free-room tutorial panel, moves the tutorial to the Free_End step
 * locally and uploads that step through the account network interface; later clicks do nothing.
 */
using UnityEngine;

public class FreeStep_RoomPrizeButton : MonoBehaviour
{

    private UIButton mButton;
    private bool mClicked = false;
    void OnClick()
    {
        if (!mClicked)
        {
            TutorialUIManager.SetDisplay(TutorialUIManager.UI_FreeRoom, false);
            GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.Free_End);
            UNetPkg.IAccount.UploadTutorialStep((int)TutorialStep.Free_End,
                                                new UNetPkg.NET_FINISH_CALL_BACK_HANDLER(IAccountHandler.UploadTutorialHandler));
            // The flag is per instance and is set after the upload call, so repeated clicks cannot
            // send the step again.
            mClicked = true;
        }
    }
}
