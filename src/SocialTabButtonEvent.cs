/*
 * When it starts, this tab button calls GetList, which branches on its TabType. Every listed case
 * leaves the switch without doing anything else.
 */
using UnityEngine;

public class SocialTabButtonEvent : MonoBehaviour {
    public SocialTabButtonType TabType;
    
    void Start () {
        GetList();
    }

    public void GetList()
    {
        switch (TabType)
        {
            case SocialTabButtonType.WorldTab:
                break;
            case SocialTabButtonType.FriendTab:
                break;
            case SocialTabButtonType.InviteTab:
                break;
            case SocialTabButtonType.FriendMessageTab:
                break;
        }
    }
}
