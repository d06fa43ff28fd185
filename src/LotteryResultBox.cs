/*
 * On enable, shows the ID1 box for SelectedBoxIndex 1 or 3 and the ID2 box for 2. Any other value
 * leaves both boxes as they were.
 */
using UnityEngine;

public class LotteryResultBox : MonoBehaviour {
	public GameObject ID1Box;
	public GameObject ID2Box;
	
	void OnEnable () {
		int i = DataManager.Instance.SelectedBoxIndex;
		//开ID 1 的宝箱
		if ( i == 1 || i == 3 )
		{
			ID1Box.SetActive ( true ); ID2Box.SetActive ( false );
		}
		//开ID 2 的宝箱
		else if ( i == 2 )
		{
			ID1Box.SetActive ( false ); ID2Box.SetActive ( true );
		}
	}//OnEnable
}//class end
