using UnityEngine;

public class MiniGameBottomPos : MonoBehaviour 
{
	void Awake () 
    {
	    // The marker sits at y = -(GAME_SCENE_LENGTH_FACTOR_Y * 1000 + GAME_DIVING_START_Y),
	    // centred at x = 0.
	    float off_y = GameDefine.GAME_SCENE_LENGTH_FACTOR_Y * 1000 + GameDefine.GAME_DIVING_START_Y;
        Vector3 lp = this.transform.localPosition;
        lp.x = 0;
        lp.y = -off_y;
        this.transform.localPosition = lp;
	}
}
