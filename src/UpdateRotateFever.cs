/*
 * Shows the player's fever on the RotationNum on the same object. OnEnable sets the value
 * directly, and SetRotateNum sets it either directly or with a rolling effect. With the effect, a
 * looping sound plays if sound is on and SetNumRotationEff returns true. StopSound is hooked to
 * onFinished to stop that sound when the roll ends.
 */
using UnityEngine;

public class UpdateRotateFever : MonoBehaviour
{
	public bool					UseRotateEff;
	public AudioClip			SoundEff;
	private RotationNum			mRotateNum;
	private AudioSource			mAs;

	void OnEnable()
	{
		if (mRotateNum == null)
		{
			mRotateNum = transform.GetComponent<RotationNum>();
		}
		PlayerGameData	myGameData = DataManager.Instance.GetMyGameData();
		mRotateNum.SetNumDirectly(myGameData.fever);
		if (UseRotateEff && mAs == null)
		{
			// The AudioSource is added once, and only when the rolling effect is used.
			mAs = gameObject.AddComponent<AudioSource>();
			mAs.playOnAwake = false;
		}
	}
	
	public void SetRotateNum ()
	{
		if (UseRotateEff)
		{
			PlayerGameData myGameData = DataManager.Instance.GetMyGameData();
			if (mRotateNum.SetNumRotationEff(myGameData.fever) && DataManager.Instance.HasSound)
			{
				mAs.clip = SoundEff;
				mAs.loop = true;
				mAs.Play();
				// Removing before adding keeps a single StopSound subscription however often this
				// runs.
				mRotateNum.onFinished -= StopSound;
				mRotateNum.onFinished += StopSound;
			}
		}
		else
		{
			PlayerGameData myGameData = DataManager.Instance.GetMyGameData();
			mRotateNum.SetNumDirectly(myGameData.fever);
		}
	}
	
	public void StopSound()
	{
		mAs.Stop();
	}
}
