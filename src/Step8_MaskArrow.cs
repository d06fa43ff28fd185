/*
 * Hides the assigned mask in Awake; the static SetMaskPos shows it and sets its local position
 * directly, without any side-piece sizing.
 */
using UnityEngine;

public class Step8_MaskArrow : MonoBehaviour {
    private static Step8_MaskArrow mInstance;

    public GameObject mMask;
    
	// Use this for initialization
	void Awake() {
        mInstance = this;
        mMask.SetActive(false);
	}

    public static void SetMaskPos(Vector3 pos)
    {
        mInstance.setMaskPos(pos);
    }

    protected void setMaskPos(Vector3 pos)
    {
        mMask.SetActive(true);
        mMask.transform.localPosition = pos;
    }
}
