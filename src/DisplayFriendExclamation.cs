/*
 * Each frame, shows the first child as a notice marker while the runtime environment reports a
 * pending friend application or message, and hides it once neither is pending.
 */
using UnityEngine;

public class DisplayFriendExclamation : MonoBehaviour
{
    private GameObject mExclamation;

    void Start()
    {
        if (mExclamation == null)
        {
            mExclamation = transform.GetChild(0).gameObject;
        }
    }

    void Update()
    {
        // SetActive is only called when the state has to change, not on every frame.
        if (mExclamation.activeSelf)
        {
            if (!GameRunTimeEnv.Instance.FriendHasApplication && !GameRunTimeEnv.Instance.FriendHasMessage)
            {
                mExclamation.SetActive(false);
            }
        }
        else
        {
            if (GameRunTimeEnv.Instance.FriendHasApplication || GameRunTimeEnv.Instance.FriendHasMessage)
            {
                mExclamation.SetActive(true);
            }
        }
    }
}
