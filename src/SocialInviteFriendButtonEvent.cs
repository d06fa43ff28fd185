/*
 * Fills one invite list row with a player's name and fever value. When the details are opened, the
 * row publishes that player and its own object through static fields for FriendApplicationDetail
 * to use.
 */
using UnityEngine;

public class SocialInviteFriendButtonEvent : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel FeverLabel;
    public static PlayerGameData ApplicationPlayerDetail;
    public static GameObject ShowGONow = null;
    private bool mInit;
    private PlayerGameData mData;

    void Start()
    {
        mInit = true;
    }

    public void SetListDetail(PlayerGameData data)
    {
        if (!mInit)
        {
            Start();
        }
        mData = data;
        NameLabel.text = data.name;
        FeverLabel.text = data.fever.ToString();
    }
    public void ShowFriendDetial()
    {
        // The data is static, so opening another row overwrites the earlier values.
        ApplicationPlayerDetail = mData;
        FriendApplicationDetail.SetDisplay(true);
        ShowGONow = gameObject;
    }
}
