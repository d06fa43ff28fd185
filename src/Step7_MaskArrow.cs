/*
 * Builds a hidden black mask under itself in Awake; SetMaskPos shows it, moves its hole to the
 * given point, and hides the mini-game control tutorial if it is showing.
 */
using UnityEngine;

public class Step7_MaskArrow : MonoBehaviour
{
    private static Step7_MaskArrow mInstance;

    private GameObject mMask;

	// Use this for initialization
    void Awake()
    {
        mInstance = this;
        mMask = Instantiate(ScenePrefabList.Instance.GetSceneGOPrefab("BlackMask")) as GameObject;
        mMask.transform.parent = this.transform;
        mMask.transform.localPosition = Vector3.zero;
        mMask.transform.localScale = Vector3.one;
        // Kept inactive until needed; because BlackMask.SetPos goes through BlackMask's static
        // instance, that instance must exist by the time SetMaskPos runs.
        mMask.SetActive(false);
    }

    public static void SetMaskPos(Vector3 pos)
    {
        mInstance.setMaskPos(pos);
    }

    protected void setMaskPos(Vector3 pos)
    {
        mMask.SetActive(true);
        BlackMask.SetPos(pos);
        if (MiniGameControlTutorial.IsEnable)
        {
            MiniGameControlTutorial.SetDisplay(false);
        }
    }
}
