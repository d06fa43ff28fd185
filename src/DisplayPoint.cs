/*
 * Shows the player's current points on the child named "Label", refreshed every frame.
 */
using UnityEngine;
using StateGame;
using System;

public class DisplayPoint : MonoBehaviour
{
    MiniGameData mgd;
    UILabel label;

	void Start ()
    {
        mgd = MiniGameData.Instance;

	    for(int i=0; i<transform.childCount; ++i)
        {
            Transform _trans = transform.GetChild(i);
            // Only the first child named Label is used; without one, Update does nothing.
            if(_trans.name.CompareTo("Label") == 0)
            {
                label = _trans.GetComponent<UILabel>();
                break;
            }
        }

	}
	
	void Update ()
    {
        if(label)
        {
            PlayerGameData pgd = DataManager.Instance.GetMyGameData();
            label.text = "" + pgd.points;
        }
	}
}
