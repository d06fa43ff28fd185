/*
 * Writes the player's stored login count into this object's UILabel once at start; later changes
 * are not reflected.
 */
using UnityEngine;

public class DisplayLoginCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PlayerGameData pgd = DataManager.Instance.GetMyGameData();
        int count = pgd.LoginCount;

        UILabel label = this.gameObject.GetComponent<UILabel>();
        label.text = count.ToString();
	}	
}
