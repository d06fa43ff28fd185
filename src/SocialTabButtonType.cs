/*
 * Tabs of the social screen: world, friends, invite and friend messages.
 */
using UnityEngine;

public enum SocialTabButtonType
{
    WorldTab,
    FriendTab,
    InviteTab,
    FriendMessageTab
}
