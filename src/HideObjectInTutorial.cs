/*
 * Turns its own object off whenever the tutorial step is earlier than Free_Start.
 */
using UnityEngine;

public class HideObjectInTutorial : MonoBehaviour
{
    void Update()
    {
        if (GameRunTimeEnv.tutorialStep < TutorialStep.Free_Start)
        {
            this.gameObject.SetActive(false);
        }
    }
}
