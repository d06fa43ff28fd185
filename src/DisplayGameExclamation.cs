/*
 * Each frame, shows the first child when the mini-game skill manager exists and reports more than
 * zero life, and hides it otherwise, including when no manager exists yet.
 */
using UnityEngine;

public class DisplayGameExclamation : MonoBehaviour {
    private GameObject mExclamation;
	// Use this for initialization
	void Start () {
        if (mExclamation == null)
        {
            mExclamation = transform.GetChild(0).gameObject;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (MiniGameSkillManager.Instance != null && MiniGameSkillManager.Instance.Life > 0)
        {
            mExclamation.SetActive(true);
        }
        else
        {
            mExclamation.SetActive(false);
        }
	}
}
