/*
 * Copies the inspector flag b into the shared pause flag.
 */
using UnityEngine;

public class IapInGamingPause : MonoBehaviour
{
    public bool b;
    
    public void Change()
    {
        MiniGameData.Instance.IsPauseGaming = b;
    }
}
