/*
 * Each frame, keeps the first child's visibility in step with whether a friend message is pending,
 * calling SetActive only on a change.
 */
using UnityEngine;

public class DisplayFriendMessageExclamation : MonoBehaviour {

    private GameObject mExclamation;

	// Use this for initialization
	void Start () {
        // An already-set reference is kept; otherwise the first child is used, so the object needs
        // at least one child.
        if (mExclamation == null)
        {
            mExclamation = transform.GetChild(0).gameObject;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (mExclamation.activeSelf)
        {
            if (!GameRunTimeEnv.Instance.FriendHasMessage)
            {
                mExclamation.SetActive(false);
            }
        }
        else
        {
            if (GameRunTimeEnv.Instance.FriendHasMessage)
            {
                mExclamation.SetActive(true);
            }
        }
	}
}
