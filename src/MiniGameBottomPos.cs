/*
 * Places this object at x 0 and y at minus the scene's maximum length.
 */
using UnityEngine;

public class MiniGameBottomPos : MonoBehaviour 
{
	void Awake () 
    {
        Vector3 lp = this.transform.localPosition;
        lp.x = 0;
        lp.y = -GameDefine.GAME_SCENE_MAX_LENGTH;
        this.transform.localPosition = lp;
	}
}
