namespace UNetPkg
{
    /// <summary>
    /// Codes the server pushes for the account listeners. Push codes never equal a request ID.
    /// </summary>
    public enum ISubSocialMessage
    {
        // Litter count of the room just entered, sent with the 10006 reply.
        GetFriendLitterNum_CO = 10007,
        // Restart the game: 0 resources changed, 1 session timed out, 2 new program (with a URL).
        RestartGame_CO = 10008,
    }
}
