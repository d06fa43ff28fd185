/*
 * Each time the object is enabled, shows only the third box while the tutorial has not passed the
 * Lottery step, otherwise only the first two, then lays out the grid.
 */
using UnityEngine;

public class CreateBox : MonoBehaviour
{
    public GameObject Box1;
    public GameObject Box2;
    public GameObject Box3;
    UIGrid mGrid;

    void OnEnable()
    {
        if (GameRunTimeEnv.tutorialStep <= TutorialStep.Lottery)
        {
            Box1.SetActive(false);
            Box2.SetActive(false);
            Box3.SetActive(true);
        }
        else
        {
            Box1.SetActive(true);
            Box2.SetActive(true);
            Box3.SetActive(false);
        }
        // The grid is looked up once and cached, and Reposition runs after the SetActive calls so
        // the layout reflects the new visibility.
        if (mGrid == null)
        {
            mGrid = this.transform.GetComponent<UIGrid>();
        }
        mGrid.Reposition();
    }
}
