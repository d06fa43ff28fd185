/*
 * At Start, writes the player's id into this object's UILabel, with group separators from the "N0"
 * format.
 */
using UnityEngine;

public class ShowMeTheID : MonoBehaviour
{
    void Start()
    {
        UILabel label = this.gameObject.GetComponent<UILabel>();
        label.text = DataManager.Instance.GetMyGameData().id.ToString("N0");
    }
}
