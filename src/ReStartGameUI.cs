/*
 * Holds a restart prompt that SetReStartGameUI sets and ShowReStart displays, with a tip chosen by
 * the restart type. Its button either restarts the game or opens the stored link and quits,
 * depending on that type.
 */
using UnityEngine;

public class ReStartGameUI : MonoBehaviour {
	private static ReStartGameUI mInstance = null;

	/// <summary>
	/// Indexed by the ReStartGameType value cast to int in ShowReStart.
	/// </summary>
	public static string[] Tips = new string[] {
        "有资源更新了,请重启游戏吧!",
		"您的账号已在别处登录,请重新登录!",
		"有最新的版本了,快去看看吧!"
	};

	public UILabel TipLabel;

	private ReStartGameType mType;
	private string mURL = null;
	private bool mNeedDisplay = false;
	private GameObject mGO;

	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			mGO = transform.GetChild(0).gameObject;
			mGO.SetActive(false);
		}
	}

	public void BtnFunc()
	{
		switch (mType)
		{
			case ReStartGameType.UpdateRes:
				GameRunTimeEnv.Instance.RestartGame();
				mGO.SetActive(false);
				break;

			case ReStartGameType.SessionTimeout:
				GameRunTimeEnv.Instance.RestartGame();
				mGO.SetActive(false);
				break;

			case ReStartGameType.UpdatePrograme:
				Application.OpenURL(mURL);
				Application.Quit();
				break;

			case ReStartGameType.None:
				break;
		}
		mNeedDisplay = false;
	}

	public static void SetReStartGameUI(byte type,string url)
	{
		// The byte is cast straight to ReStartGameType; the None type clears the stored link and
		// hides the prompt.
		mInstance.mType = (ReStartGameType)type;
		if (mInstance.mType == ReStartGameType.None)
		{
			mInstance.mURL = string.Empty;
			mInstance.mNeedDisplay = false;
			mInstance.mGO.SetActive(false);
		}
		else
		{
			mInstance.mURL = url;
			mInstance.mNeedDisplay = true;
		}

		// Outside the UpdateVersion state, any pending wait is ended as a failure, so its panel
		// closes and its caller receives false.
		if (GameRunTimeEnv.Instance.GameStateNow != GAME_STATE.UpdateVersion)
		{
			NetWaitingUI.Instance.EndWait(false, null);
		}
	}

	public static void ShowReStart()
	{
		// Nothing shows until a non-None type has been set, and BtnFunc clears the flag after the
		// button is used.
		if (mInstance != null && mInstance.mNeedDisplay)
		{
			mInstance.mGO.SetActive(true);
			mInstance.TipLabel.text = Tips[(int)mInstance.mType];
			mInstance.TipLabel.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);//resize the font
		}
	}
}
