/*
 * Exposes one static instance so other code can open this panel with Display, which picks the gem
 * or point variant and activates the first child. IsPoint reports the last variant shown, and both
 * Display and IsPoint need Awake to have run.
 */
using UnityEngine;

public class UpdateLotteryNoMoney : MonoBehaviour
{
	public GameObject	GemConfirm;
	public GameObject	PointConfirm;
	private bool		isPoint = false;
	private static UpdateLotteryNoMoney	mInstance;
	private GameObject	mGO;

	public static bool IsPoint
	{
		get { return mInstance.isPoint; }
	}

	void Awake()
	{
		mInstance = this;
		mGO = transform.GetChild(0).gameObject;
	}

	public static void Display(bool isPoint)
	{
		mInstance.isPoint = isPoint;
		if (isPoint)
		{
			mInstance.GemConfirm.SetActive(false);
			mInstance.PointConfirm.SetActive(true);
		}
		else
		{
			mInstance.GemConfirm.SetActive(true);
			mInstance.PointConfirm.SetActive(false);
		}
		mInstance.mGO.SetActive(true);
	}
}
