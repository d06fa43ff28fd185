/*
 * Switches UI panels by hiding prevGO and restarting nextGO, either on click or, when UseOnclick
 * is false, when the attached UIPlayAnimation finishes.
 */
using UnityEngine;

public class ChangeUI : MonoBehaviour
{
	public GameObject prevGO;
	public GameObject nextGO;
    public bool UseOnclick = true;
	
	private UIPlayAnimation uibpa;
	private EventDelegate del;
	
	// Use this for initialization
	void Start ()
	{
		if(!UseOnclick)
		{
			uibpa = this.gameObject.GetComponent<UIPlayAnimation>();
			if(uibpa)
			{
				EventDelegate.Add(uibpa.onFinished,Change);
			}
		}
	}
	
	void OnClick()
	{
        if(UseOnclick)
        {
            if (prevGO)
            {
                prevGO.SetActive(false);
            }
    		
    		if (nextGO)
    		{
    			nextGO.SetActive(false);
    			nextGO.SetActive(true);
    		}
        }
	}
	
	public void Change()
	{
		if (prevGO)
		{
			prevGO.SetActive(false);
		}
		
		if (nextGO)
		{
			// Turning nextGO off before on makes an already active panel run its disable and
			// enable callbacks again.
			nextGO.SetActive(false);
			nextGO.SetActive(true);
		}
	}
	
}
