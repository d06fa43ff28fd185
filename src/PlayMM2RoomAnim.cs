/*
 * Sequences the welcome screen: when the welcome animation finishes, the menu tweens and button
 * loop start 2.5 seconds later, the arrow is shown and clicks are locked on the button's parent,
 * and the welcome object hides at 3 seconds.
 */
using UnityEngine;

public class PlayMM2RoomAnim : MonoBehaviour
{
    public PlayMenuInOutAnimation mm;
    public Animation ButtonAnim;
    public GameObject Arrow;
    public GameObject Welcome;
    public Animation WelcomeAnim;

    void Start()
    {
        ActiveAnimation AA = ActiveAnimation.Play(WelcomeAnim, AnimationOrTween.Direction.Forward);
        EventDelegate.Add(AA.onFinished, PlayMenuInAnim, true);
    }

    public void PlayMenuInAnim()
    {
        // Invoke finds these methods by name, so renaming them stops them from running without any
        // compile error.
        Invoke("PlayButtonAnim", 2.5f);
        Invoke("DisableWelcome", 3f);
    }

    public void PlayButtonAnim()
    {
        mm.PlayInAnim();
        ButtonAnim.Play("Button_loop");
        Arrow.SetActive(true);
        Transform t = ButtonAnim.transform.parent;
        t.GetComponent<MMBlockClick>().Lock();
    }

    public void DisableWelcome()
    {
        Welcome.SetActive(false);
    }
}
