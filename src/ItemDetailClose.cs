/*
 * Closes the item detail panel. It moves the tutorial on from the item detail step, clears the
 * detail-shown and room-item click-lock flags, then hides the root.
 */
using UnityEngine;

public class ItemDetailClose : MonoBehaviour {
	public GameObject ItemDetailRoot;
	void OnClick()
    {
		if(GameRunTimeEnv.tutorialStep == TutorialStep.RoomItemDetail)
        {
			GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.Detail2MiniGame);
		}
        if (GameRunTimeEnv.Instance.ShowItemDetail)
        {
			GameRunTimeEnv.Instance.ShowItemDetail = false;
		}

		if(GameRunTimeEnv.Instance.RoomItemClickLock)
        {
			GameRunTimeEnv.Instance.RoomItemClickLock = false;
		}
		ItemDetailRoot.SetActive(false);
	}
}
