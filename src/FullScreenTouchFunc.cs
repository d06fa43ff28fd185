/*
 * Routes full-screen presses by the mini-game state. While flying, each press or release sets the
 * attack flag and position and plays the touch effect there; in the Tech state it calls
 * SetTechNext on press and on release.
 */
using UnityEngine;
using StateGame;

public class FullScreenTouchFunc : MonoBehaviour
{
    public Transform TouchEffect;
    MiniGameData mgd;
    
	// Use this for initialization
	void Start ()
    {
        mgd = MiniGameData.Instance;
	}
	
	void OnPress (bool isDown)
    {
		switch(mgd.State)
        {
            case GameState.Flying:
                // needAttack follows the press, true on touch down and false on release.
                mgd.needAttack = isDown;
                mgd.AttackPos = UICamera.lastTouchPosition;

                // The screen position is converted through the current UI camera so the effect
                // appears under the finger.
                TouchEffect.transform.position = UICamera.currentCamera.ScreenToWorldPoint(mgd.AttackPos);
                TouchEffect.particleSystem.Play();
                
                break;

			case GameState.Tech:
				MiniGameTech.Instance.SetTechNext();
				break;

            default:
                break;
        }
	}
}
