/*
 * Shows a depth bar whose fill shrinks as DistanceNow nears DistanceMax, and hides it on the
 * Result and Upgrade screens.
 */
using UnityEngine;

public class MiniGameDeep : MonoBehaviour
{
	public UISprite BG;
	public UISprite FG;
	private MiniGameData mgd = null;
	#region overrite
	// Use this for initialization
	private void Start ()
	{
		mgd = MiniGameData.Instance;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (mgd.State == GameState.Result || mgd.State == GameState.Upgrade) {
			BG.enabled = false;
			FG.enabled = false;
		} else {
			BG.enabled = true;
			FG.enabled = true;
			// DistanceNow 150 with a DistanceMax of 600 gives a fill of 0.75.
			FG.fillAmount = 1.0f - (MiniGameSkillManager.Instance.DistanceNow / MiniGameSkillManager.Instance.DistanceMax);
		}
	}
	#endregion
}
