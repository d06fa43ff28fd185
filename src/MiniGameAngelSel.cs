/*
 * Launches angel attacks during the flying phase. While neither angel plays, a timer runs, and
 * every WaitTime seconds a roll decides whether to start an attack and on which side.
 */
using UnityEngine;

public class MiniGameAngelSel : MonoBehaviour 
{
    public GameObject LeftAngel;
    public GameObject RightAngel;
    public float WaitTime = 2.1f;

    private MiniGameData mgd;
    private float elapseTime = 0;
    private MiniGameAngel leftAngel;
    private MiniGameAngel rightAngel;

	void Start () 
    {
        // The error is only logged; a missing angel still throws on the lines below.
        if (!LeftAngel || !RightAngel)
        {
            Debug.LogError("LeftAngel or RightAngel is null");
        }

        LeftAngel.SetActive(false);
        RightAngel.SetActive(false);
        leftAngel = LeftAngel.GetComponent<MiniGameAngel>();
        rightAngel = RightAngel.GetComponent<MiniGameAngel>();

        mgd = MiniGameData.Instance;
	}
	
	void Update () 
    {
        if (mgd.State == GameState.Flying)
        {
            if (!leftAngel.IsPlaying && !rightAngel.IsPlaying)
            {
                elapseTime += Time.deltaTime;
                // A roll in [0, 1] below AngelRateMax starts an attack; a rate of 0.3 gives about
                // a 30% chance per roll. Random.Range(-1, 1) returns -1 or 0, so each side is
                // equally likely. The timer restarts after every roll.
                if (elapseTime >= WaitTime)
                {
                    float rate = Random.Range(0f, 1000f) / 1000f;
                    
                    if (rate < MiniGameSkillManager.Instance.AngelRateMax)
                    {
                        bool isLeft = Random.Range(-1, 1) < 0;
                        if (isLeft)
                        {
                            LeftAngel.SetActive(true);
                            leftAngel.PlayAnim();
                        }
                        else
                        {
                            RightAngel.SetActive(true);
                            rightAngel.PlayAnim();
                        }
                    }
                    
                    elapseTime = 0;
                }
            }
        }
    }
}
