using UnityEngine;

/// <summary>
/// Freezes the tween on this object while the game is in the Tech state and runs it in every other
/// state.
/// </summary>
public class MiniGameEndLineItemPause : MonoBehaviour
{
	TweenPosition mTP;
	// Use this for initialization
	void Start ()
	{
		if (mTP == null) {
			mTP = gameObject.GetComponent<TweenPosition>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (MiniGameData.Instance.State == GameState.Tech) {
			if (mTP.enabled) {
				mTP.enabled = false;
			}
		} else {
			if (!mTP.enabled) {
				mTP.enabled = true;
			}
		}
	}
}
