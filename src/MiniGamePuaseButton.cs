/*
 * On each enable, turns the button's collider off while the tutorial step is at or before
 * MiniGameEnd and on otherwise, fetching the collider on first use.
 */
using UnityEngine;

public class MiniGamePuaseButton : MonoBehaviour {
	
	
	
	BoxCollider mButton;
	void OnEnable(){
		if (GameRunTimeEnv.tutorialStep <= TutorialStep.MiniGameEnd) {
			if (mButton == null) {
				mButton = transform.GetComponent<BoxCollider>();
			}
			mButton.enabled = false;
		} else {
			if (mButton == null) {
				mButton = transform.GetComponent<BoxCollider>();
			}
			mButton.enabled = true;
		}
	}
}
