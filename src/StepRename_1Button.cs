/*
 * On click, moves the rename tutorial on to its next step.
 */
using UnityEngine;

public class StepRename_1Button : MonoBehaviour {
    void OnClick()
    {
        UpdateReNameUI.NextNameStep();
    }
}
