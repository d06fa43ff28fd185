/*
 * Each frame, shows the first child while a friend application is pending and hides it otherwise,
 * changing its active state only when it differs.
 */
using UnityEngine;

public class DisplayFriendInviteExclamation : MonoBehaviour
{
    private GameObject mExclamation;

    /// <summary>
    /// The child is fetched here, so Update depends on Start having run and on the object having at
    /// least one child.
    /// </summary>
    void Start()
    {
        if (mExclamation == null)
        {
            mExclamation = transform.GetChild(0).gameObject;
        }
    }

    void Update()
    {
        if (mExclamation.activeSelf)
        {
            if (!GameRunTimeEnv.Instance.FriendHasApplication)
            {
                mExclamation.SetActive(false);
            }
        }
        else
        {
            if (GameRunTimeEnv.Instance.FriendHasApplication)
            {
                mExclamation.SetActive(true);
            }
        }
    }
}
