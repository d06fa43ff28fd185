/*
 * Sets the camera background color each frame from a list of distance-keyed color stops, driven by
 * MiniGameData state and MiniGameSkillManager.DistanceNow. Before the start it blends the first
 * and last stops along BeforeStartAnimCurve. Afterwards it interpolates within the pair of stops
 * that brackets the current distance.
 */
using UnityEngine;



public class UpdateBGColor : MonoBehaviour {


    private Camera mCam;
    public AnimationCurve BeforeStartAnimCurve;
    private SGrandientColorData[] gcd;
    private MiniGameData mgd;
	// Use this for initialization
	void Start () {

        if (mgd == null)
        {
            mgd = MiniGameData.Instance;
        }
        if (!mCam)
        {
            mCam = this.camera;
        }

        gcd = DataManager.Instance.MGBGColorData;
	}
	
	// Update is called once per frame
	void Update () {
        ChangeBGColor();


	}




    private void ChangeBGColor()
    {
        if (gcd == null || gcd.Length == 0)
            return;
        // While paused the color from the last frame stays as it is.
        if (mgd.State == GameState.Pause || mgd.State == GameState.PauseConfirm)
        {
            return;
        }
        float distance = MiniGameSkillManager.Instance.DistanceNow;
        if (mgd.State == GameState.StartBefore)
        {
            float maxBgDis = gcd[gcd.Length - 1].startPos - gcd[0].startPos;
            float timefra = BeforeStartAnimCurve.Evaluate(Mathf.Clamp01(distance/maxBgDis));
            mCam.backgroundColor = Color.Lerp(gcd[0].color, gcd[gcd.Length - 1].color, timefra);
        }
        else
        {
            // Finds the first stop past the distance, which assumes startPos rises along the
            // array. Past the last stop, i is held on the final pair, whose clamped blend gives
            // the last color. Example: stops 0, 100 and 300 with distance 150 give i = 2, gap 200
            // and t = 0.25.
            int i = 1;
            for (; i < gcd.Length; ++i)
            {
                if (distance < gcd[i].startPos)
                {
                    break;
                }
            }

            if (i >= gcd.Length)
            {
                i = gcd.Length - 1;
            }

            float stopGap = gcd[i].startPos - gcd[i - 1].startPos;
            float nowDistance = distance - gcd[i - 1].startPos;

            mCam.backgroundColor = Color.Lerp(gcd[i - 1].color, gcd[i].color, Mathf.Clamp01(nowDistance/stopGap));

        }

    }



}
