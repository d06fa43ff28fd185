namespace UNetPkg
{
    /// <summary>
    /// Codes the server pushes for the friend listeners.
    /// </summary>
    public enum ISocialMessage
    {
        VerifyFriendList_CO = 13003,
        FriendsInfo_CO = 13004,
    }
}
