/*
 * Opens a confirmation object when clicked, but only if NeedClick is set. While the tutorial is on
 * the Lottery2Room step, the object hides itself each time it is enabled.
 */
using UnityEngine;
using UNetPkg;

public class LotteryConfirm : MonoBehaviour {

    public GameObject LotteryConfirmGO;
    public bool NeedClick;

    private void OnEnable()
    {
        if(GameRunTimeEnv.tutorialStep == TutorialStep.Lottery2Room)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void OpenLotteryConfirm()
    {
        if (LotteryConfirmGO)
        {
            LotteryConfirmGO.SetActive(true);
        }
    }

    void OnClick()
    {
        if (NeedClick)
        {
            OpenLotteryConfirm();
        }
       
    }
}
