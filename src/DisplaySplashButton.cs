using UnityEngine;

public class DisplaySplashButton : MonoBehaviour {
	public static DisplaySplashButton Instance;
	//Self GameObject
	private GameObject mGO;

	// Use this for initialization
	void Awake () {
		mGO = gameObject;
		// Hides itself on wake and stays hidden until Display is called.
		mGO.SetActive ( false );
		Instance = this;
	}

	public void Display () {
		mGO.SetActive ( true );
	}//Display
}//class end
