/*
 * Activates RotateNum when this object is enabled and deactivates it when disabled. Start runs
 * after the first OnEnable, so that first enable does nothing.
 */
using UnityEngine;

public class SetRotateNumDisplay : MonoBehaviour {

    public GameObject RotateNum;
    GameObject num;
    void Start()
    {
        if (RotateNum)
        {
            num = RotateNum;
        }
    }
    void OnEnable()
    {
        if (num)
        {
            num.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (num)
        {
            num.SetActive(false);
        }
    }
}
