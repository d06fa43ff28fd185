using UnityEngine;

public class UpdateMiniGameSetting : MonoBehaviour
{
	public SettingSwitch	MusicSwitch;
	public SettingSwitch	SoundSwitch;

	// Use this for initialization
	void Start ()
	{
		// Every start shows the saved choices.
		MusicSwitch.SetOnOff(DataManager.Instance.HasMusic);
		SoundSwitch.SetOnOff(DataManager.Instance.HasSound);
	}
}
