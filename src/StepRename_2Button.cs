/*
 * Public callback that moves the rename tutorial on to its next step when hooked to an event.
 */
using UnityEngine;

public class StepRename_2Button : MonoBehaviour {
    public void CallBack()
    {
        UpdateReNameUI.NextNameStep();
    }
}
