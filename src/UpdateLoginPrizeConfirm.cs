/*
 * Shows the login prize stored at the player's LoginPrizeIndex, and GoNext grants it and then
 * moves the game on. OnEnable builds the message text and icon from the prize entry. GoNext reads
 * the same DataManager entry and applies it. That index must therefore stay the same between
 * showing the prize and confirming it. Granted values are written back with SetMyGameData before
 * the tutorial step or game state changes.
 */
using UnityEngine;

public class UpdateLoginPrizeConfirm : MonoBehaviour
{
	/// <summary>
	/// Rows in IconName and IconScale are picked by the prize type's integer value minus 10001, so
	/// their order must follow LoginPrizeType. For example, a type whose value is 10002 picks row
	/// 1: sprite Coin at 53 by 53.
	/// </summary>
	private static string[]		IconName = {
		"i_009_1",
		"Coin",
		"h_002",
		"d_001-big",
		"Gem",
		"d_003-2",
	};
	/// <summary>
	/// The first column of each row is the icon width and the second is its height.
	/// </summary>
	private static int[,]		IconScale = {
		{ 73, 69 },
		{ 53, 53 },
		{ 49, 45 },
		{ 43, 43 },
		{ 55, 50 },
		{ 54, 58 },
	};
	
	
	private static string		PRIZE_TEXT_1 = "恭喜您，获得了{0}";
	/// <summary>
	/// This is appended only for the protector, life and score buff prizes; {1} takes the prop
	/// text, which is set only in those cases.
	/// </summary>
	private static string		PRIZE_TEXT_2 = "，\n快去{1}吧！";
	
	public Transform	ShowGO;
	public UISprite		ShowIcon;
	public UILabel		ShowText;
	
	void OnEnable()
	{
		SLoginPrize[]	prizeDatum = DataManager.Instance.LoginPrizeData;
		int				index = DataManager.Instance.GetMyGameData().LoginPrizeIndex;
		
		if (ShowText != null)
		{
			string	strValue = "";
			// strValue starts as the bare number and each case appends its unit. A type with no
			// case keeps just the number and an empty prop, which is harmless because PRIZE_TEXT_1
			// has no {1}.
			strValue += prizeDatum[index].prizeValue;
			string	prop = "";
			string	pretext = PRIZE_TEXT_1;
			switch (prizeDatum[index].prizeType)
			{
			case LoginPrizeType.Fever:
				strValue += "Fever点";
				break;
			case LoginPrizeType.GameProtector:
				pretext += PRIZE_TEXT_2;
				strValue += "分钟的额外保护";
				prop = "寻找张灏";
				break;
			case LoginPrizeType.Life:
				pretext += PRIZE_TEXT_2;
				strValue += "次寻找张灏的机会";
				prop = "寻找张灏";
				break;
			case LoginPrizeType.Money:
				strValue += "魔法石";
				break;
			case LoginPrizeType.Point:
				strValue += "魔法糖";
				break;
			case LoginPrizeType.GameScoreBuff:
				pretext += PRIZE_TEXT_2;
				strValue += "分钟的额外收益";
				prop = "寻找张灏";
				break;
			}
			ShowText.text = string.Format(pretext, strValue, prop);
		}
		if (ShowIcon != null)
		{
			ShowIcon.spriteName = IconName[(int)prizeDatum[index].prizeType - 10001];
			// MakePixelPerfect first sizes the sprite to its source, then the fixed table size
			// overrides it.
			ShowIcon.MakePixelPerfect();
			ShowIcon.width = IconScale[(int)prizeDatum[index].prizeType - 10001, 0];
			ShowIcon.height = IconScale[(int)prizeDatum[index].prizeType - 10001, 1];
		}
	}
	
	public void GoNext()
	{
		SLoginPrize[]			prizeDatum = DataManager.Instance.LoginPrizeData;
		int						index = DataManager.Instance.GetMyGameData().LoginPrizeIndex;
		GameRunTimeEnv 			env = GameRunTimeEnv.Instance;
		PlayerGameData			myGameData = DataManager.Instance.GetMyGameData();
		// Fever raises both fever and feverRemain. The timed prizes and lives go to
		// MiniGameSkillManager instead of myGameData.
		switch (prizeDatum[index].prizeType)
		{
		case LoginPrizeType.Fever:
			myGameData.fever += prizeDatum[index].prizeValue;
			myGameData.feverRemain += prizeDatum[index].prizeValue;
			break;
		case LoginPrizeType.GameProtector:
			MiniGameSkillManager.Instance.AddProtectTime(0, prizeDatum[index].prizeValue);
			break;
		case LoginPrizeType.Life:
			MiniGameSkillManager.Instance.AddLife(prizeDatum[index].prizeValue);
			break;
		case LoginPrizeType.Money:
			myGameData.money += prizeDatum[index].prizeValue;
			break;
		case LoginPrizeType.Point:
			myGameData.points += prizeDatum[index].prizeValue;
			break;
		case LoginPrizeType.GameScoreBuff:
			MiniGameSkillManager.Instance.AddScoreBuffTime(0, prizeDatum[index].prizeValue);
			break;
		}
		DataManager.Instance.SetMyGameData(myGameData);
		
		// In the ReLogin tutorial step the tutorial ends and no game state is set. Otherwise
		// Fever, Money and Point return to the main menu, and every other type goes to GAME_LOAD.
		if (GameRunTimeEnv.tutorialStep == TutorialStep.ReLogin)
		{
			GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.End);
		}
		else if (prizeDatum[index].prizeType == LoginPrizeType.Fever
			|| prizeDatum[index].prizeType == LoginPrizeType.Money
			|| prizeDatum[index].prizeType == LoginPrizeType.Point)
		{
			env.SetGameState(GAME_STATE.MainMenu);
		}
		else
		{
			env.SetGameState(GAME_STATE.GAME_LOAD);
		}
	}
}
