/*
 * Shows or hides tutorial panels by name: each UI_ constant indexes UIsName, and SetDisplay
 * toggles every object in UIs whose name equals that entry. Calls go through the static instance
 * set in Awake.
 */
using UnityEngine;

public class TutorialUIManager : MonoBehaviour {
    public GameObject[] UIs;
    private static TutorialUIManager mInstance;
    public static readonly int UI_MM2Room = 0;
    public static readonly int UI_Room2Lottery1 = 1;
    public static readonly int UI_Room2Lottery2 = 2;
    public static readonly int UI_Room2Lottery3 = 3;
    public static readonly int UI_Lottery = 4;
    public static readonly int UI_Lottery2Room = 5;
    public static readonly int UI_Detail = 6;
    public static readonly int UI_GotoGame = 7;
    public static readonly int UI_FreeRoom = 8;
    public static readonly int UI_Name = 9;

    /// <summary>
    /// Order must match the UI_ constants; for example, UI_Lottery is 4 and selects the fifth
    /// entry.
    /// </summary>
    private static readonly string[] UIsName = new string[] { "Tutorial_step_2", "Tutorial_step_3_1", "Tutorial_step_3_2", "Tutorial_step_3_3", 
        "Tutorial_step_4", "Tutorial_step_4_2", "Tutorial_step_5", "Tutorial_step_6", "Tutorial_step_8", "Rename" };

    // Use this for initialization
    void Awake()
    {
        mInstance = this;
    }

    public static void SetDisplay(int uiid, bool b)
    {
        // -1 means no panel and is ignored; any other value outside 0 to 9 throws.
        if (uiid == -1)
        {
            return;
        }

        for (int i = 0; i < mInstance.UIs.Length; i++)
        {
            // Every object with a matching name is toggled, not just the first one found.
            if (mInstance.UIs[i].name.CompareTo(UIsName[uiid]) == 0)
            {
                mInstance.UIs[i].SetActive(b);
            }
        }
    }
}
