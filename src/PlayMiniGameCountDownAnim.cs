/*
 * When enabled, plays the named countdown clip from the start, and once it finishes sets the
 * mini-game state to return to play and turns this object off.
 */
using UnityEngine;

public class PlayMiniGameCountDownAnim : MonoBehaviour {
    public GameObject animGO;
    public string ClipName;
    public AnimationOrTween.Direction direction;

    void OnEnable()
    {
        ActiveAnimation aa = ActiveAnimation.Play(animGO.animation, ClipName, direction);
        aa.Reset();
        // One-shot, so the handler fires once for each play.
        EventDelegate.Add(aa.onFinished, OnFinished, true);        
    }

    public void OnFinished()
    {
        MiniGameData.Instance.State = GameState.Back2Game;       
        this.gameObject.SetActive(false);
    }
}
