/*
 * Fills a message row's title and local short date, and keeps the data so that ShowDetail can open
 * the detail view for that message.
 */
using UnityEngine;

public class MessageButtonEvent : MonoBehaviour {

    public UILabel TitleLabel;
    public UILabel TimeLabel;

    MessageData mData;
	
    public void Init(MessageData md)
    {
        mData = md;
        TitleLabel.text = md.title;
        TimeLabel.text = md.time.ToLocalTime().ToShortDateString();
    }

    public void ShowDetail()
    {
        DisplayMessageDetail.Init(mData);
    }
}
