/*
 * Confirmation popup for deleting a friend: Display shows or hides the first child and, when
 * showing, wires the OK button's finished event to the given script's DeleteFriend, while Hide
 * closes it and removes that hookup. Both go through the static instance set in Awake.
 */
using UnityEngine;

public class DeleteFriendConfirmUI : MonoBehaviour {
    public UIPlayAnimation OKBtn;

    private static DeleteFriendConfirmUI mInstance;
    private GameObject mGO;
    private SocialLeaderFriendButtonEvent exeScript;

	// Use this for initialization
    void Awake()
    {
        mGO = transform.GetChild(0).gameObject;
        mInstance = this;
    }

    public void Hide()
    {
        mGO.SetActive(false);
        exeScript = null;
        mInstance.OKBtn.onFinished.Clear();
    }

    public static void Display(bool b, SocialLeaderFriendButtonEvent s)
    {
        mInstance.mGO.SetActive(b);
        mInstance.exeScript = s;
        if (b)
        {
            // Clearing first keeps a single DeleteFriend callback even when Display is called
            // repeatedly.
            mInstance.OKBtn.onFinished.Clear();
            EventDelegate.Add(mInstance.OKBtn.onFinished, mInstance.exeScript.DeleteFriend);
        }
    }
}
