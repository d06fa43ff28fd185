/*
 * Plays a scene-change tween on the target object: Play makes sure setup has run, shows the target
 * and runs the UIPlayTween forward or backward with one-shot finish callbacks.
 */
using UnityEngine;

public class PlayChangeSceneTween : MonoBehaviour {

    public GameObject TweenGO;
    private bool mInit;

    private UIPlayTween uipt;

	// Use this for initialization
    void Start()
    {
        if (!mInit)
        {
            uipt = transform.GetComponent<UIPlayTween>();
            DisableGO();
            mInit = true;
        }
	}

    public void Play(bool forward, EventDelegate.Callback callback)
    {
        // Start is called directly so Play works even before Unity runs Start, and mInit stops the
        // setup, which hides the target, from running twice.
        this.Start();
        TweenGO.SetActive(true);

        if (uipt)
        {
            if(callback!=null)
            {
                EventDelegate.Add(uipt.onFinished, callback, true);
            }
            // A reverse run hides the target again when the tween ends.
            if (!forward)
            {
                EventDelegate.Add(uipt.onFinished, DisableGO, true);
            }
        }
        uipt.Play(forward);
    }

    public void DisableGO()
    {
        TweenGO.SetActive(false);
    }
}
