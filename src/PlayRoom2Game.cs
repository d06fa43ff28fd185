/*
 * Locks clicks on the button's parent right away and starts the button's looping clip one second
 * later.
 */
using UnityEngine;

public class PlayRoom2Game : MonoBehaviour {
    public Animation ButtonAnim;

    void Start()
    {
        Invoke("PlayButtonAnim", 1f);
        Transform t = ButtonAnim.transform.parent;
        t.GetComponent<MMBlockClick>().Lock();
    }

    public void PlayButtonAnim()
    {
        ButtonAnim.Play("Button_loop");
    }
}
