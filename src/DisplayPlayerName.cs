/*
 * Fills this object's UILabel with the local player's name each time it is enabled, caching the
 * label on first use.
 */
using UnityEngine;

public class DisplayPlayerName : MonoBehaviour {
	private UILabel mPlayerName;
	
	void OnEnable()
	{
		if ( mPlayerName == null )
		{
			mPlayerName = transform.GetComponent<UILabel>();
		}
		PlayerGameData data = DataManager.Instance.GetMyGameData();
		mPlayerName.text = data.name;
	}//OnEnable
}//class end
