/*
 * On each enable, shows the player's points or money in the label found once and cached. During
 * the Lottery tutorial step the money text is fixed at 60.
 */
using UnityEngine;

public class ShowMeTheMoney : MonoBehaviour
{
    public bool isPoint;
    private UILabel label;
    private void OnEnable()
    {
        if (label == null)
        {
            label = transform.GetComponent<UILabel>();
        }
        PlayerGameData myData = DataManager.Instance.GetMyGameData();
        if (isPoint)
        {
            label.text = myData.points.ToString();
        }
        else
        {
			if(GameRunTimeEnv.tutorialStep == TutorialStep.Lottery){
				label.text = "60";
			}else{
				label.text = myData.money.ToString();
			}
        }
    }
}
