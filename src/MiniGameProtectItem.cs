/*
 * A protect pickup that patrols and gets pulled toward the hook like the energy item, but also
 * while Starting. A "Head" contact in Diving, Diving2Rising or Rising adds 5 seconds of protection
 * time. In Diving it also calls ResetProtect(false). The first such contact per instance sends one
 * server request to extend the protect buff. The skill id for that request comes from DataManager,
 * based on the protect skill's current level. In every state the item is then passed to
 * DestroyItem.
 */
using UnityEngine;
using UNetPkg;
public class MiniGameProtectItem : MonoBehaviour
{
	private static float MoveLeftMax = -GameDefine.CAMERA_HALF_WIDTH + 30.0f;
	private static float MoveRightMax = GameDefine.CAMERA_HALF_WIDTH - 30.0f;
	private static float SPEED_MIN = 380.0f;
	private static float SPEED_MAX = 460.0f;

	private GameObject mGO;
	private Transform mTrans;
	private MiniGameData mgd;

	private float mSpeed;
	private bool mInit;
	
	private bool mPulling;
	
	private Camera myCam;

	void Start()
	{
		mGO = gameObject;
		mTrans = transform;
		mgd = MiniGameData.Instance;
		mInit = true;
		mGO.SetActive(false);
		myCam = GameObject.Find("GameCamera").GetComponent<Camera>();
	}

	void Update()
	{
		if (mInit)
		{
			// Unlike the energy and gem items, this one also moves during Starting.
			if (mgd.State == GameState.Diving || mgd.State == GameState.Diving2Rising || mgd.State == GameState.Rising || mgd.State == GameState.Starting)
			{
				if (mgd.IsPauseGaming)
					return;
				
				if (!mGO.rigidbody)
				{
					Rigidbody body = mGO.AddComponent("Rigidbody") as Rigidbody;
					body.useGravity = false;
				}
				if (!mPulling)
				{
					Vector3 tempPosition = mTrans.localPosition;
					// move x
					tempPosition.x += mSpeed * Time.deltaTime;
					if (tempPosition.x < MoveLeftMax)
					{
						tempPosition.x = MoveLeftMax;
						mSpeed *= -1;
						mTrans.localEulerAngles += new Vector3(0f, 180f, 0f);
					}
					else if (tempPosition.x > MoveRightMax)
					{
						tempPosition.x = MoveRightMax;
						mSpeed *= -1;
						mTrans.localEulerAngles += new Vector3(0f, 180f, 0f);
					}
					mTrans.localPosition = tempPosition;
				}
				Vector3 screenHookPos = myCam.WorldToScreenPoint(GameHook.HookPos);
				Vector3 screenItemPos = myCam.WorldToScreenPoint(mTrans.position);

				// A pull radius of 500 pixels at 1280-pixel width, scaled with the camera's pixel
				// width, and including the depth difference between the two screen points.
				if ((screenItemPos - screenHookPos).magnitude < 500f * myCam.pixelWidth/1280f)
				{
					// Covers 20% of the remaining gap each frame, so the pull speed depends on
					// frame rate.
					mTrans.position = Vector3.Lerp(mTrans.position, GameHook.HookPos, 0.2f);
					mPulling = true;
				}
				else
					mPulling = false;
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.name.CompareTo("Head") == 0)
		{
			switch (mgd.State)
			{
				case GameState.Diving:
				case GameState.Diving2Rising:
				case GameState.Rising:
					MiniGameSkillManager.Instance.AddProtectTime(5f, 0f);
					if(mgd.State == GameState.Diving) MiniGameSkillManager.Instance.ResetProtect(false);
					// buffRequestSent, declared below, limits the server request to one per
					// instance even if "Head" triggers again before destruction.
					if (!buffRequestSent)
					{
						IBuff.AddBuffTime(DataManager.Instance.GetSkillID(MiniGameSkillManager.ServerSkillType[MiniGameSkillManager.Skill_Protect],MiniGameSkillManager.Instance.GetSkillLV(MiniGameSkillManager.Skill_Protect)), new NET_FINISH_CALL_BACK_HANDLER(IBuffHandler.AddBuffTimeHandler));
						buffRequestSent = true;
					}
					break;
			}
			mgd.DestroyItem(mGO);
		}
	}
	private bool buffRequestSent = false;
	public void SetSpeed()
	{
		mSpeed = Random.Range(SPEED_MIN, SPEED_MAX);
		// The integer Random.Range(-1, 1) returns -1 or 0, so the start direction is left about
		// half the time.
		mSpeed *= Random.Range(-1, 1) < 0 ? -1 : 1;
		if (mSpeed < 0)
		{
			transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		}
		else
		{
			transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}
}
