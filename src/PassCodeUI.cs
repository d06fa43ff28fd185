/*
 * Reads a pass code from an input box and sends it for verification through NetWaitingUI. On
 * success it hides its panel and starts the login request the same way.
 */
using UnityEngine;
using UNetPkg;

public class PassCodeUI : MonoBehaviour {
	public static PassCodeUI Instance = null;
	public UIInput InputBox;
	
	private GameObject mChild;
	private string mPassCode = null;

	void Awake()
	{
		mChild = transform.GetChild(0).gameObject;
		Instance = this;
	}

	public void Display()
	{
		mChild.SetActive(true);
	}

	public void VerifyPassCode()
	{
		string input = InputBox.label.text;
		// Removes every '|' from the label text before the code is stored for sending.
		mPassCode = input.Replace("|",string.Empty);
		NetWaitingUI.Instance.StartWait(SendVerifyPassCode,VerifyPassCodeResult);
	}

	public void SendVerifyPassCode()
	{
		IGlobal.VerifyPassCode(mPassCode,IGlobalHandler.VerifyPassCodeHandler);
	}

	public void VerifyPassCodeResult(bool b,object param)
	{
		// On failure the panel stays open, so the code can be entered again.
		if (b)
		{
			mChild.SetActive(false);
			NetWaitingUI.Instance.StartWait(GameRunTimeEnv.Instance.SendLogin,GameRunTimeEnv.Instance.LoginResult);
		}
	}
}
