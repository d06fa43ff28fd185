/*
 * Shows either the normal or the rare effect according to a flag shared by all instances, applied
 * at start and on every enable; SetDisplayRare must be called before enabling for the change to
 * appear.
 */
using UnityEngine;

public class LotteryRareAnimation : MonoBehaviour {

    public GameObject NormalEff;
    public GameObject RareEff;

    private static bool mDisplayRare = false;

	// Use this for initialization
    void Start()
    {
        if (!NormalEff || !RareEff)
        {
            Debug.Log("LotteryRareAnimation : NormalEff or RareEff is null.");
            return;
        }
        NormalEff.SetActive(!mDisplayRare);
        RareEff.SetActive(mDisplayRare);
	}

    void OnEnable()
    {
        Start();
    }

    public static void SetDisplayRare(bool israre)
    {
        mDisplayRare = israre;
    }
}
