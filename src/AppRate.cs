/*
 * Tracks in PlayerPrefs whether the app was rated, with the first awakened instance as the shared
 * Instance; callBackResult stores a parsed result and Rate rereads it.
 */
using UnityEngine;

public class AppRate : MonoBehaviour {
    public string AppID;
    public string Title;
    public string Content;
    public string OKBtn;
    public string CancelBtn;

    public static string AppRateRecordName = "APP_RATE";


    private static AppRate mInstance;
    public static AppRate Instance
    {
        get{
            return mInstance;
        }
    }

    public bool IsAppRated;

    private void Awake()
    {
        if (mInstance == null)
        {
            // Only a stored 1 counts as rated; a missing key defaults to 0.
            IsAppRated = PlayerPrefs.GetInt(AppRateRecordName, 0) == 1;
            mInstance = this;
        }
    }

    void callBackResult(string _result)
    {
        // int.Parse throws on non-numeric text, so nothing is saved then.
        int result = int.Parse(_result);
        PlayerPrefs.SetInt(AppRateRecordName, result);
        PlayerPrefs.Save();
    }

    public void Rate()
    {
        Rate(AppID, Title, Content, OKBtn, CancelBtn);
    }
    public void Rate(string appID, string title, string message, string confirmText, string cancelText)
    {
        // Rereads storage to see results saved after Awake.
        IsAppRated = PlayerPrefs.GetInt(AppRateRecordName, 0) == 1;
        if(IsAppRated)
        {
            return;
        }
    }
}
