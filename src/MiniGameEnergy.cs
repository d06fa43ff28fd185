/*
 * Drives the boost gauge, particles and loop sound from the skill manager's boosting flag, with
 * the effects forced on during Starting. The static instance lets PlayAccSound reach the most
 * recently started component.
 */
using UnityEngine;

public class MiniGameEnergy : MonoBehaviour
{
	public UISprite BG;
	public UISprite FG;
	public ParticleSystem PS;
	public GameObject Effect;
	private MiniGameData mgd = null;
	private MiniGameSkillEnergy energy;
	
	AudioSource mAS;
	#region overrite
	private static MiniGameEnergy mInstance = null;
	// Use this for initialization
	private void Start ()
	{
		mgd = MiniGameData.Instance;
		PS.enableEmission = false;
		Effect.SetActive(false);
		mAS = audio;
		
		mInstance = this;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// During Starting the effects stay on and the gauge and sound are left untouched.
		if (mgd.State == GameState.Starting) {
			PS.enableEmission = true;
			Effect.SetActive(true);
			return;
		}
		
		bool boosting = MiniGameSkillManager.Instance.IsAccing;
		PS.enableEmission = boosting;
		Effect.SetActive(boosting);
		bool pause = false;
		// The loop sound stops while paused, even though the gauge stays visible.
		if (MiniGameData.Instance.State == GameState.Pause || MiniGameData.Instance.State == GameState.PauseConfirm) {
			pause = true;
		}
		PlaySoundEff(boosting && !pause);
		SetDisplay(boosting);
		if (boosting) {
			FG.fillAmount = MiniGameSkillManager.Instance.Clamp01EnergyRemain;
		}
	}
	
	void SetDisplay(bool b)
	{
		BG.enabled = b;
		FG.enabled = b;
	}
	
	/// <summary>
	/// Does nothing while sound is off. Play is called only when the sound is not already playing,
	/// so the loop is not restarted every frame.
	/// </summary>
	void PlaySoundEff(bool play)
	{
		if (DataManager.Instance.HasSound) {
			if (play) {
				if (!mAS.isPlaying) {
					mAS.Play();
				}
			} else {
				mAS.Stop();
			}
		}
	}
	
	/// <summary>
	/// Uses the instance set in Start, so a MiniGameEnergy must have started first.
	/// </summary>
	public static void PlayAccSound(bool play)
	{
		mInstance.PlaySoundEff(play);
	}
	#endregion
}
