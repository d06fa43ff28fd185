/*
 * Shows one of two confirm panels from the selected box index: 1 or 3 shows the gem panel and 2
 * shows the point panel. Any other index leaves both panels as they were.
 */
using UnityEngine;

public class UpdateLotteryConfirm : MonoBehaviour
{
	public GameObject	GemConfirm;
	public GameObject	PointConfirm;

	void OnEnable ()
	{
		int	box = DataManager.Instance.SelectedBoxIndex;
		if (box == 1 || box == 3)
		{
			GemConfirm.SetActive(true);
			PointConfirm.SetActive(false);
		}
		else if (box == 2)
		{
			GemConfirm.SetActive(false);
			PointConfirm.SetActive(true);
		}
	}
}
