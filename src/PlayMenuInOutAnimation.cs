/*
 * Plays every listed tween forward to bring the menu in or backward to send it out, resetting each
 * first so it starts from the matching end.
 */
using UnityEngine;

public class PlayMenuInOutAnimation : MonoBehaviour {
    public UITweener[] MenuTweens;

    public void PlayInAnim()
    {
        for (int i = 0; i < MenuTweens.Length; i++)
        {
            MenuTweens[i].Reset(true);
            MenuTweens[i].Play(true);
        }
    }

    public void PlayOutAnim()
    {
        for (int i = 0; i < MenuTweens.Length; i++)
        {
            MenuTweens[i].Reset(false);
            MenuTweens[i].Play(false);
        }
    }
}
