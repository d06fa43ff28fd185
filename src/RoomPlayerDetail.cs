/*
 * Shows the current room's player name and stats when enabled, and offers an add-friend button.
 * Pressing it sends the request through NetWaitingUI, and the byte code that comes back is shown
 * as a colored status message.
 */
using UnityEngine;
using UNetPkg;

public class RoomPlayerDetail : MonoBehaviour {
	public UILabel NameLable;
	public UILabel FeverLabel;
	public UILabel PointLabel;
	public UILabel MoneyLabel;
	public UILabel StateLabel;
	public GameObject AddFriendButton;
	
	protected PlayerGameData mData;
	
	void OnEnable()
	{
		InitDetail(DataManager.Instance.GetRoomInfoNow(),
		           DataManager.Instance.GetRoomInfoNeedAddFriend());
	}

	protected void InitDetail(PlayerGameData data,bool isFriend)
	{
		mData = data;
		
		NameLable.text = data.name;
		// N0 formats with group separators and no decimals, so 1234567 shows as 1,234,567 under a
		// culture that uses commas.
		FeverLabel.text = data.fever.ToString("N0");
		PointLabel.text = data.points.ToString("N0");
		MoneyLabel.text = data.money.ToString("N0");
        // Clears any status left from an earlier request.
        StateLabel.text = string.Empty;
		
		// Shown only when isFriend is true and mData.isMine is false.
		AddFriendButton.SetActive(isFriend && !mData.isMine);
	}

    public void AddFriend()
	{
		NetWaitingUI.Instance.StartWait(SendAddFriend,AddFriendResult);
	}
	
	public void SendAddFriend()
	{
		IFriend.AddFriend(mData.id,IFriendHandler.AddFriendHandler);
	}
	
	public void AddFriendResult(bool b, object param)
	{
		// Any param that is not a byte, including the null from a cancel, leaves the label
		// unchanged.
		if (!(param is byte))
		{
			return;
		}
		byte r = (byte)param;
		// Code 0 is shown in green and codes 1 to 7 in red, each at the same 0.6 scale; other
		// values change nothing.
		switch (r)
		{
			case 0:
                StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);//resize the text;
                StateLabel.text = "发送好友申请成功!";
				StateLabel.color = Color.green;
			break;
			case 1:
				StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
				StateLabel.text = "已经是好友了！";
				StateLabel.color = Color.red;
			break;
			case 2:
				StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
				StateLabel.text = "您已经申请为好友了！";
				StateLabel.color = Color.red;
			break;
			case 3:
				StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
				StateLabel.text = "找不到玩家！";
				StateLabel.color = Color.red;
			break;
			case 4:
				StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
				StateLabel.text = "服务器错误！";
				StateLabel.color = Color.red;
			break;
			case 5:
				StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
				StateLabel.text = "不能添加自己为好友！";
				StateLabel.color = Color.red;
			break;
			case 6:
				StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
				StateLabel.text = "对方的好友数量已经到达上限！";
				StateLabel.color = Color.red;
			break;
			case 7:
				StateLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
				StateLabel.text = "您的好友数量已经达到上限！";
				StateLabel.color = Color.red;
			break;
		}
	}
}
