using UnityEngine;

public class DisplayMessageExclamation : MonoBehaviour {
	//感叹号所在的GO
	private GameObject mExclamation;
	// Use this for initialization
	void Start () {
		if ( mExclamation == null )
		{
			// The mark must be the first child of this object.
			mExclamation = transform.GetChild (0).gameObject;
		}
	}//Start
	
	// Update is called once per frame
	void Update () {
		//只有在有新消息时显示
		if ( mExclamation.activeSelf &&
		     !GameRunTimeEnv.Instance.MessageHasNewMessage )
		{
			// SetActive is called only when the state really changes, not on every frame.
			mExclamation.SetActive ( false );
		}
		else if ( !mExclamation.activeSelf &&
		     GameRunTimeEnv.Instance.MessageHasNewMessage )
		{
			mExclamation.SetActive ( true );
		}
	}//Update
}//class end
