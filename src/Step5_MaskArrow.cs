/*
 * Creates a black mask from the scene prefab list under itself at start and places its hole on the
 * box or item position held in static fields, chosen by InBox. Those statics must be set before
 * Start for the hole to land in the right place.
 */
using UnityEngine;

public class Step5_MaskArrow : MonoBehaviour {
    public static Step5_MaskArrow mInstance;
    public static bool InBox = false;

    public static Vector3 BoxTransLP = Vector3.zero;
    public static Vector3 ItemTransLP = Vector3.zero;
    private GameObject mMask;

    void Awake()
	{
        mInstance = this;
	}

    void Start()
    {
        GameObject go = ScenePrefabList.Instance.GetSceneGOPrefab("BlackMask");
        mMask = Instantiate(go) as GameObject;
        mMask.transform.parent = this.transform;
        mMask.transform.localPosition = Vector3.zero;
        mMask.transform.localScale = Vector3.one;
        // SetMask reaches the mask through BlackMask's static instance, which the newly
        // instantiated mask sets in its Awake.
        SetMask(InBox);
    }

    public void SetMask(bool inbox)
    {
        if (inbox)
        {
            BlackMask.SetPos(BoxTransLP);
        }
        else
        {
            BlackMask.SetPos(ItemTransLP);
        }
    }
}
