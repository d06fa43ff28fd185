/*
 * Shows the skill manager's Life as five heart icons plus a label, only in the Ready and Upgrade
 * states. Above 5 the label shows the extra count ("+2" for 7), at 5 it shows "Max", and below 5
 * it shows the minutes and seconds from GetSkillTimeRemain for the Life skill.
 */
using System;
using UnityEngine;

public class MiniGameLifeBar : MonoBehaviour
{
	public GameObject[] HeartIcons;
	public UILabel TimeLabel;

	/// <summary>
	/// Starts at -1, a count no life can have, so the first frame redraws the hearts.
	/// </summary>
	private int mLastLife = -1;
	private MiniGameData mgd;
	private MiniGameSkillManager mgsm;

	void Start()
	{
		mgd = MiniGameData.Instance;
		mgsm = MiniGameSkillManager.Instance;
	}

	void Update()
	{
		if (mgd.State == GameState.Ready || mgd.State == GameState.Upgrade)
		{
			bool changeIcon = false;
			bool changeTime = false;

			if (mLastLife != mgsm.Life)
			{
				mLastLife = mgsm.Life;
				changeIcon = true;
			}

			// Below 5 the label is redrawn every frame because the countdown keeps changing. At 5
			// or more it changes only with the life count.
			if (mLastLife < 5)
			{
				changeTime = true;
			}
			else
			{
				changeTime = changeIcon;
			}

			if (changeIcon)
			{
				// HeartIcons needs at least five entries. A life of 3 turns on icons 0 to 2 and
				// hides 3 and 4.
				for (int i = 0; i < 5; i++)
				{
					if (i < mLastLife)
					{
						HeartIcons[i].SetActive(true);
					}
					else
					{
						HeartIcons[i].SetActive(false);
					}
				}
			}

			if (changeTime)
			{
				if (mLastLife > 5)
				{
					if (!TimeLabel.enabled)
					{
						TimeLabel.enabled = true;
					}
					TimeLabel.text = "+" + (mLastLife - 5);
				}
				else if (mLastLife == 5)
				{
					if (!TimeLabel.enabled)
					{
						TimeLabel.enabled = true;
					}
					TimeLabel.text = "Max";
				}
				else
				{
					if (!TimeLabel.enabled)
					{
						TimeLabel.enabled = true;
					}
					DateTime time = mgsm.GetSkillTimeRemain(MiniGameSkillManager.SkillType.Life);
					// Only the Minute and Second parts of the DateTime are shown, zero-padded, so
					// any hours are dropped.
					TimeLabel.text = time.Minute.ToString("D2") + ":" + time.Second.ToString("D2");
				}
			}
		}
	}
}
