using UnityEngine;

/// <summary>
/// The script of the LOADING scene: shows the splash or the normal loading look, then loads the
/// level GameRunTimeEnv chose.
/// </summary>
public class LoadNextLevel : MonoBehaviour
{
    public static bool UseSplashLoading = false;

    public GameObject SplashLoading;
    public GameObject NormalLoading;

    void Start()
    {
        SplashLoading.SetActive(UseSplashLoading);
        NormalLoading.SetActive(!UseSplashLoading);
        Application.LoadLevel(GameRunTimeEnv.Instance.NextLevel);
    }
}
