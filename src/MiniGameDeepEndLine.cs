/*
 * Places a marker at the maximum dive depth labelled in metres, showing its child from Start until
 * Ready and hiding it while the distance skill is at level 7.
 */
using UnityEngine;

public class MiniGameDeepEndLine : MonoBehaviour
{
	public UILabel text;
	private MiniGameData mgd = null;
	private Transform mTrans = null;
	private float MaxDeep;
	GameObject mChild;
	#region overrite
	// Use this for initialization
	private void Start ()
	{
		mgd = MiniGameData.Instance;
		mTrans = transform;
		mChild = mTrans.GetChild(0).gameObject;
		mChild.SetActive(false);
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// Recomputes only when DistanceMax changes. The y position is negative because the dive
		// runs downward, offset by the dive start, the hook's down position and 200.
		if (MaxDeep != MiniGameSkillManager.Instance.DistanceMax) {
			float ypos = MiniGameSkillManager.Instance.DistanceMax * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y + GameDefine.GAME_DIVING_START_Y + GameHook.DownPos + 200.0f;
			Vector3 pos = mTrans.localPosition;
			pos.x = 0.0f;
			pos.y = -ypos;
			mTrans.localPosition = pos;
			text.text = string.Empty + MiniGameSkillManager.Instance.DistanceMax + "M";
			MaxDeep = MiniGameSkillManager.Instance.DistanceMax;
		}
		
		// At distance skill level 7 the child stays hidden, whatever the state.
		if (MiniGameSkillManager.Instance.GetSkillLV(MiniGameSkillManager.Skill_Distance) == 7) {
			mChild.SetActive (false);
			return;
		}
		if (mgd.State == GameState.Start) {
			if (!mChild.activeSelf) {
				mChild.SetActive (true);
			}
		} else if (mgd.State == GameState.Ready) {
			if (mChild.activeSelf) {
				mChild.SetActive (false);
			}
		}
	}
	#endregion
}
