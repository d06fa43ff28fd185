/*
 * Tutorial gift whose static calls act on the instance set in Awake. PlayAnim marks the player's
 * item with id 11 as present, saves the data back, plays the new-item clip, and when the clip ends
 * shows the second room-to-lottery tutorial panel.
 */
using UnityEngine;

public class Step3_Gift : MonoBehaviour {
    private static Step3_Gift mInstance;

    protected GameObject mGO;
    protected Animation anim;

    void Awake()
    {
        mInstance = this;
        mGO = this.gameObject;
        anim = this.animation;
    }

    public static void SetEnable(bool b)
    {
        mInstance.mGO.SetActive(b);
    }

    public static void PlayAnim()
    {
        PlayerGameData _PlayerData = DataManager.Instance.GetMyGameData();
        // Stops at the first match; if no item has id 11 nothing is changed, but the data is still
        // written back.
        for (int i = 0; i < _PlayerData.itemsState.Length; ++i)
        {
            if (_PlayerData.itemsState[i].id == 11)
            {
                _PlayerData.itemsState[i].exist = true;
                break;
            }
        }
        DataManager.Instance.SetMyGameData(_PlayerData);

        ActiveAnimation AA = ActiveAnimation.Play(mInstance.anim, "RoomItemNew", AnimationOrTween.Direction.Forward);
        EventDelegate.Add(AA.onFinished, mInstance.PlayStep3_2Button, true);
    }

    public void PlayStep3_2Button()
    {
        TutorialUIManager.SetDisplay(TutorialUIManager.UI_Room2Lottery2, true);
    }
}
