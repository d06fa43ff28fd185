/*
 * Shows the arrow at start and turns its own object off in any frame where the tutorial is no
 * longer at the Lottery step.
 */
using UnityEngine;

public class PlayLotteryAnim : MonoBehaviour {
    public GameObject Arrow;

    void Start()
    {
        PlayArrowAnim();
    }

    void Update()
    {
        if (GameRunTimeEnv.tutorialStep != TutorialStep.Lottery)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void PlayArrowAnim()
    {
        if (Arrow)
        {
            Arrow.SetActive(true);
        }
    }
}
