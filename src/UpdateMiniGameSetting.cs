using UnityEngine;

public class UpdateMiniGameSetting : MonoBehaviour
{
	public SettingSwitch	MusicSwitch;
	public SettingSwitch	SoundSwitch;

	// Use this for initialization
	void Start ()
	{
		// Every start forces music on and sound off, whatever was set before.
		MusicSwitch.SetOnOff(true);
		SoundSwitch.SetOnOff(false);
	}
}
