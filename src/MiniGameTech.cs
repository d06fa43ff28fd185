/*
 * Runs the mini-game tutorial prompts for diving, rising and flying. Each frame, during the
 * matching state and tutorial step, it asks MiniGameData for a tutorial target near OrigTrans. For
 * the dive and rise steps, a found target switches the game to the Tech state and shows a masked
 * arrow at it; the fly step only shows its panel. SetTechNext and SetTechFlyNext restore play and
 * advance the tutorial step.
 */
using UnityEngine;

public class MiniGameTech : MonoBehaviour
{
    public Transform OrigTrans;

    public GameObject Tech_Diving;
    public GameObject Tech_Rising;
    public GameObject Tech_Flying;
    public GameObject Tech_IntroOver;

    public static MiniGameTech Instance;

	private MiniGameData mgd;
	
	private bool touchLeft;
	private bool touchRight;

	private float step3waittime = 1.5f;
	

	private void Awake()
	{
		Instance = this;
		mgd = MiniGameData.Instance;
	}

	private void Update()
	{
        if (mgd.State == GameState.Diving && GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameDown)
        {
			GameObject go = mgd.FindTechGO(OrigTrans.localPosition);
			if (go)
			{
				// Leaving Diving stops this branch matching until SetTechNext restores the state,
				// by which time the step has moved on.
				mgd.State = GameState.Tech;
				Tech_Diving.SetActive(true);
				// The target position is local to OrigTrans, so its offset is added to place the
				// mask.
				Step7_MaskArrow.SetMaskPos(go.transform.localPosition + OrigTrans.localPosition);
			}
		}
        else if (mgd.State == GameState.Rising && GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameUp)
		{
			GameObject go = mgd.FindTechGO(OrigTrans.localPosition);
			if (go)
			{
				mgd.State = GameState.Tech;
				Tech_Rising.SetActive(true);
				Step8_MaskArrow.SetMaskPos(go.transform.localPosition + OrigTrans.localPosition);
			}
		}
        else if (mgd.State == GameState.Flying && GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameFly)
		{
			GameObject go = mgd.FindTechGO(OrigTrans.localPosition);
			if (go)
			{
				// The state is not changed here, so the panel is set active every frame while a
				// target is found.
				Tech_Flying.SetActive(true);
			}
		}
    }
    public void SetTechNext()
    {
        if (GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameDown)
        {
            mgd.State = GameState.Diving;
            Tech_Diving.SetActive(false);

            // Advancing the step makes the rising prompt the next one Update looks for.
            GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.MiniGameUp);
        }
        else if (GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameUp)
        {
            mgd.State = GameState.Rising;
            Tech_Rising.SetActive(false);

            GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.MiniGameFly);
        }
    }

    public void SetTechFlyNext()
    {
        if (GameRunTimeEnv.tutorialStep == TutorialStep.MiniGameFly)
        {
            Tech_Flying.SetActive(false);

            GameRunTimeEnv.Instance.SetTutorialStep(TutorialStep.IntroOver);
        }
    }

    public void DisplayIntroOver(bool b)
    {
        Tech_IntroOver.SetActive(b);
    }
}
