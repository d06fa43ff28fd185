using UnityEngine;

public class DisplayRoomOwnerName : MonoBehaviour {
	private UILabel mPlayerName;
	
	// Update is called once per frame
	void Update () {
		if ( mPlayerName == null )
		{
			// The owner's name is refreshed every frame so it follows room changes without an
			// event.
			mPlayerName = transform.GetComponent<UILabel>();
		}
		PlayerGameData playerData = DataManager.Instance.GetRoomInfoNow();
		mPlayerName.text = playerData.name;
	}//Update
}//class end
