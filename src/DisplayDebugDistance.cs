using UnityEngine;
using StateGame;

public class DisplayDebugDistance : MonoBehaviour
{
    UILabel text;

	// Use this for initialization
	void Start ()
    {
	    text = gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // This shows the live distance to one decimal, updated every frame.
        text.text = "===" + MiniGameSkillManager.Instance.DistanceNow.ToString("F1") + "M";
	}
}
