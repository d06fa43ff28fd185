/// <summary>
/// The friend scroll lists; MAX is their count, the length of UpdateFriendScrollList.Refresh.
/// </summary>
public enum LIST_ITEM
{
    MAX = 4
}
