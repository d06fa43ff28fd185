/*
 * Keeps a tutorial animation as its first child, hidden on Awake, and lets other code show, hide
 * or query it through static members backed by the instance set in Awake.
 */
using UnityEngine;

public class MiniGameControlTutorial : MonoBehaviour {
    private static MiniGameControlTutorial mInstance;

    public static bool IsEnable { get { return mInstance.mAnim.activeSelf; } }
    private GameObject mAnim;

	// Use this for initialization
    void Awake()
    {
        mInstance = this;
        mAnim = transform.GetChild(0).gameObject;
        mAnim.SetActive(false);
    }

    private void setDisplay(bool b)
    {
        mAnim.SetActive(b);
    }

    public static void SetDisplay(bool b)
    {
        mInstance.setDisplay(b);
    }
}
