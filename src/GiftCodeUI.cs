/*
 * Gift code panel, shown on enable only when DataManager.HasGiftCode is set. VerifyGiftCode stores
 * the cleaned input and sends it through NetWaitingUI; the result handler maps the returned byte
 * code to a colored message.
 */
using UnityEngine;

public class GiftCodeUI : MonoBehaviour {
	//输入码
	public UIInput InputBox;
	//兑换码面板的GameObject
	public GameObject GiftCodeUIGO;
	//状态的Label
	public UILabel StateLabel;
	//兑换码
	private string mGiftCode;
	
	public static GiftCodeUI Instance = null;
	
	void Awake()
	{
		Instance = this;
	}//Awake

	void OnEnable () {
		if ( DataManager.HasGiftCode )
		{
			GiftCodeUIGO.SetActive ( true );
		}
		else
		{
			GiftCodeUIGO.SetActive ( false );
		}
	}//OnEnable
	
	void OnDisable()
	{
		// The last result is cleared on disable so a reopened panel starts without it.
		StateLabel.text = string.Empty;
	}//OnDisable
	
	// ------------------------------------
	// Desc:   验证兑换码
	// ------------------------------------
	public void VerifyGiftCode()
	{
		string s = InputBox.label.text;
		// Every '|' character is removed, e.g. "AB|CD" becomes "ABCD".
		mGiftCode = s.Replace ( "|" , string.Empty );
		NetWaitingUI.Instance.StartWait ( SendVerifyGiftCode , VerifyGiftCodeResult );
	}//VerifyGiftCode
	
	public void SendVerifyGiftCode()
	{
		UNetPkg.IGlobal.VerifyGiftCode ( mGiftCode , IGlobalHandler.VerifyGiftCodeHandler );
	}//SendVerifyGiftCode
	
	public void VerifyGiftCodeResult( bool b , object param )
	{
		//清空输入框
		if ( b )
		{
			// The input is cleared only on success; after a failure the text stays in the box.
			InputBox.label.text = string.Empty;
		}
		byte failReason = (byte)param;
		switch ( failReason )
		{
		case 0:
			StateLabel.text = "兑换成功，稍后请在信息中领取礼物";
			StateLabel.color = Color.green;
			break;
		case 1:
			StateLabel.text = "兑换码输入错误";
			StateLabel.color = Color.red;
			break;
		case 2:
			StateLabel.text = "兑换码已被使用";
			StateLabel.color = Color.red;
			break;
		case 3:
			StateLabel.text = "您已经使用过兑换码，不能再次使用";
			StateLabel.color = Color.red;
			break;
		}
		// After every result, the label is set to 0.6 scale in x and y.
		StateLabel.transform.localScale = new Vector3 ( 0.6f , 0.6f , 1 );
	}//VerifyGiftCodeResult
}//class end
