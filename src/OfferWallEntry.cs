/*
 * Shows the entry object only when running in the Windows or macOS editor. In every other build it
 * is hidden at Awake.
 */
using UnityEngine;

public class OfferWallEntry : MonoBehaviour {
    public GameObject EntryGO;

    void Awake()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            EntryGO.SetActive(true);
        }
        else
        {
            EntryGO.SetActive(false);
        }
    }
}
