/*
 * Turns off the box colliders of all BlockItem objects when clicked so they stop taking input, and
 * UnLock turns them back on.
 */
using UnityEngine;

public class MMBlockClick : MonoBehaviour {

    public GameObject[] BlockItem;

    void OnClick()
    {
        Lock();
    }

    public void Lock()
    {
        // Until the tutorial step is past MiniGameSlot, Lock leaves the colliders enabled.
        if (GameRunTimeEnv.tutorialStep <= TutorialStep.MiniGameSlot)
        {
            return;
        }
        for (int i = 0; i < BlockItem.Length; i++)
        {
            BlockItem[i].GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void UnLock()
    {
        for (int i = 0; i < BlockItem.Length; i++)
        {
            BlockItem[i].GetComponent<BoxCollider>().enabled = true;
        }
    }
}
