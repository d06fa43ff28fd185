/*
 * Throttles reloads of the friend and world rank lists. Each list type has a shared timer that
 * UpdateRefreshTime advances. Enabling the component sends a request only when its type's timer
 * has reached FriendListReFreshInterval, and the result marks that list in
 * UpdateFriendScrollList.Refresh.
 */
using UnityEngine;
using UNetPkg;

public class RefreshFriendList : MonoBehaviour {
	public UpdateFriendScrollList.FriendScrollListType type;
	public static float FriendListReFreshInterval = 30;
	/// <summary>
	/// Each entry starts at the interval, so the first enable of any list type fetches at once.
	/// </summary>
	public static float[] RefreshTime = { 
		FriendListReFreshInterval,
		FriendListReFreshInterval,
		FriendListReFreshInterval,
		FriendListReFreshInterval
	};

	public static void UpdateRefreshTime(float time)
	{
		for (int i = 0;i < 4;++i)
		{
			RefreshTime[i] += time;
		}
	}

	void OnEnable()
	{
		int iType = (int)type;
		if (RefreshTime[iType] >= FriendListReFreshInterval)
		{
			NetWaitingUI.Instance.StartWait(SendRefreshList, RefreshListResult);
			// The timer resets as soon as the request starts, so the next request waits a full
			// interval whatever this one returns.
			RefreshTime[iType] = 0.0f;
		}
	}

	public void SendRefreshList()
	{
		if (type == UpdateFriendScrollList.FriendScrollListType.World)
		{
			IRankList.GetWorldScoreRankList(IRankListHandler.GetWorldScoreRankListHandler);
		}
		else if (type == UpdateFriendScrollList.FriendScrollListType.Friend)
		{
			IRankList.GetFriendScoreRankList(IRankListHandler.GetFriendScoreRankListHandler);
		}
	}

	public void RefreshListResult(bool b, object param)
	{
		int iType = (int)type;
		// Sets the flag whether or not the request succeeded.
		UpdateFriendScrollList.Refresh[iType] = true;
	}
}
