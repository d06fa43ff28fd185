/// <summary>
/// Kinds of friend news, as the server sends them in FriendsInfo_CO.
/// </summary>
public enum MessageType
{
    GivenItem,
    ApassHisGameRank,
    ClinanedHisRoom,
    AddFriendSucess
}
