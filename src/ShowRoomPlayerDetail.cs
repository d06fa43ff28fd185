/*
 * A click opens PlayerDetail and turns off RoomCamera, except during the Room2Lottery and
 * RoomItemDetail tutorial steps.
 */
using UnityEngine;

public class ShowRoomPlayerDetail : MonoBehaviour
{
    public GameObject PlayerDetail;
    public GameObject RoomCamera;

    private void OnClick()
    {
        if (GameRunTimeEnv.tutorialStep == TutorialStep.Room2Lottery || GameRunTimeEnv.tutorialStep == TutorialStep.RoomItemDetail)
        {
            return;
        }
        PlayerDetail.SetActive(true);
        RoomCamera.SetActive(false);
    }
}
