/*
 * A horizontally patrolling pickup that is active only while MiniGameData's state is Diving,
 * Diving2Rising or Rising and the game is not paused. Each frame it slides between side limits,
 * turning around at either edge, unless it is within pull range of the hook, where it is lerped
 * toward GameHook.HookPos instead. When the collider named "Head" touches it, energy use starts
 * only in Diving, and in every state the item is handed to MiniGameData.DestroyItem. mSpeed stays
 * zero until SetSpeed runs, so the item does not drift sideways before that.
 */
using UnityEngine;
public class MiniGameEnergyItem : MonoBehaviour
{
	/// <summary>
	/// Side limits sit 30 units inside the camera half-width; crossing either one clamps x to it
	/// and reverses mSpeed.
	/// </summary>
	private static float MoveLeftMax = -GameDefine.CAMERA_HALF_WIDTH + 30.0f;
	private static float MoveRightMax = GameDefine.CAMERA_HALF_WIDTH - 30.0f;
	private static float SPEED_MIN = 380.0f;
	private static float SPEED_MAX = 460.0f;

	private GameObject mGO;
	private Transform mTrans;
	private MiniGameData mgd;

	private float mSpeed;
	private bool mInit;

	/// <summary>
	/// Recomputed every frame from the screen distance to the hook; while it is true the sideways
	/// patrol is skipped.
	/// </summary>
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
			if (mgd.State == GameState.Diving || 
				mgd.State == GameState.Diving2Rising || 
				mgd.State == GameState.Rising)
			{
				if (mgd.IsPauseGaming)
					return;
				
				// The Rigidbody is added on first use with gravity off, giving the trigger contact
				// a body without making the item fall.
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
						// Adding 180 degrees of yaw mirrors the item so it faces its new direction
						// of travel.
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

				// The pull radius is 500 pixels at 1280 pixels of screen width and scales with it:
				// at 1920 pixels it is 750. The z (depth) difference of the two screen points also
				// counts toward the magnitude.
				if ((screenItemPos - screenHookPos).magnitude < 500f * myCam.pixelWidth / 1280f)
				{
					// Each frame covers 20% of the remaining gap, so the pull speed depends on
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
					MiniGameSkillManager.Instance.StartUseEnergy();
					break;
			}
			mgd.DestroyItem(mGO);
		}
	}

	public void SetSpeed()
	{
		mSpeed = Random.Range(SPEED_MIN, SPEED_MAX);
		// The integer Random.Range(-1, 1) returns -1 or 0, so about half the items start moving
		// left.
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
