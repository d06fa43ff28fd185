/*
 * A gem pickup that, while the state is Diving, Diving2Rising or Rising and the game is not
 * paused, patrols sideways between limits 30 units inside the camera edges and reverses at each
 * edge. Unlike the energy and protect items, it is never pulled toward the hook. A "Head" contact
 * in any of those three states adds one to GetGemCount, and then DestroyItem removes it. mSpeed is
 * zero until SetSpeed gives it a random magnitude and sign.
 */
using UnityEngine;
public class MiniGameGemItem : MonoBehaviour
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

	void Start()
	{
		mGO = gameObject;
		mTrans = transform;
		mgd = MiniGameData.Instance;
		mInit = true;
		mGO.SetActive(false);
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
				
				if (!mGO.rigidbody)
				{
					Rigidbody body = mGO.AddComponent("Rigidbody") as Rigidbody;
					body.useGravity = false;
				}
				Vector3 tempPosition = mTrans.localPosition;
				// move x
				tempPosition.x += mSpeed * Time.deltaTime;
				if (tempPosition.x < MoveLeftMax)
				{
					tempPosition.x = MoveLeftMax;
					mSpeed *= -1;
					// The 180-degree yaw flip keeps the sprite facing the way it now moves.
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
					MiniGameData.Instance.GetGemCount++;
					break;
			}
			mgd.DestroyItem(mGO);
		}
	}


	public void SetSpeed()
	{
		mSpeed = Random.Range(SPEED_MIN, SPEED_MAX);
		// Integer Random.Range(-1, 1) yields -1 or 0, giving a negative direction about half the
		// time.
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
