using UnityEngine;

public class UpdateRotateFever : MonoBehaviour
{
	public bool					UseRotateEff;
	public AudioClip			SoundEff;
	private RotationNum			mRorateNum;
	private AudioSource			mAs;

	void OnEnable()
	{
		if (mRorateNum == null)
		{
			mRorateNum = transform.GetComponent<RotationNum>();
		}
		PlayerGameData	myGameData = DataManager.Instance.GetMyGameData();
		mRorateNum.SetNumDirectly(myGameData.fever);
		// The AudioSource is added only when the roll effect is used. playOnAwake is off so it
		// stays silent until a roll starts.
		if (UseRotateEff && mAs == null)
		{
			mAs = gameObject.AddComponent<AudioSource>();
			mAs.playOnAwake = false;
		}
	}
	
	public void SetRotateNum ()
	{
		if (UseRotateEff)
		{
			PlayerGameData myGameData = DataManager.Instance.GetMyGameData();
			// The looping clip starts only when the roll effect reports a change and sound is
			// enabled. StopSound, hooked to onFinished, ends it.
			if (mRorateNum.SetNumRorationEff(myGameData.fever) && DataManager.Instance.HasSound)
			{
				mAs.clip = SoundEff;
				mAs.loop = true;
				mAs.Play();
				mRorateNum.onFinished -= StopSound;
				mRorateNum.onFinished += StopSound;
			}
		}
		else
		{
			PlayerGameData myGameData = DataManager.Instance.GetMyGameData();
			mRorateNum.SetNumDirectly(myGameData.fever);
		}
	}
	
	public void StopSound()
	{
		mAs.Stop();
	}
}
