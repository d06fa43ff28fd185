using UnityEngine;

public class UpdateReNameUI : MonoBehaviour
{
	public GameObject	SetRename;
	public GameObject	TutorialName1;
	public GameObject	TutorialName2;
	public GameObject	TutorialName3;
	public UIInput		TutorialName2Input;
	
	private static UpdateReNameUI mInstance;
	/// <summary>
	/// 0 shows the intro, 1 shows the name input, and 2 means the server confirmed the name and the
	/// result is shown.
	/// </summary>
	private int 		mTutorialNameStep;
	private string		namestr = string.Empty;
	
	void Awake()
	{
		mInstance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		if (GameRunTimeEnv.tutorialStep == TutorialStep.Name)
		{
			TutorialName1.SetActive(true);
			mTutorialNameStep = 0;
		}
		else
		{
			SetRename.SetActive(true);
		}
	}
	
	public static void NextNameStep()
	{
		if (mInstance.mTutorialNameStep == 0)
		{
			mInstance.mTutorialNameStep = 1;
			mInstance.TutorialName1.SetActive(false);
			mInstance.TutorialName2.SetActive(true);
		}
		else if (mInstance.mTutorialNameStep == 1)
		{
			mInstance.SetNameStr();
			// RenameResult advances the step and swaps the panels only when the rename succeeds.
			NetWaitingUI.Instance.StartWait(mInstance.SendRename, mInstance.RenameResult);
		}
		else if (mInstance.mTutorialNameStep == 2)
		{
			mInstance.TutorialName3.SetActive(false);
			GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.End);
		}
	}
	
	public void SendRename()
	{
		UNetPkg.IAccount.ChangeName(namestr, IAccountHandler.ChangeNameHandler);
	}
	
	public void RenameResult(bool b, object param)
	{
		if (b)
		{
			PlayerGameData	gd = DataManager.Instance.GetMyGameData();
			// The local name changes only after the server confirms.
			gd.name = namestr;
			DataManager.Instance.SetMyGameData(gd);
			
			mInstance.mTutorialNameStep = 2;
			mInstance.TutorialName2.SetActive(false);
			mInstance.TutorialName3.SetActive(true);
		}
	}
	
	public void SetNameStr()				
	{
		string	str = TutorialName2Input.label.text;
		// Strips '|' and then cuts to ReNameMaxLength characters. For example, "a|bc" with a max
		// of 2 becomes "ab".
		namestr = str.Replace("|", string.Empty);
		namestr = namestr.Substring(0, namestr.Length > GameDefine.ReNameMaxLength ? GameDefine.ReNameMaxLength : namestr.Length);
	}
}
