/*
 * Runs the resource update check as a coroutine state machine driven by the shared mStep field.
 * ExecuteCheckUpdate starts at BEGIN, then CHECK asks the server for its resource version, and
 * outside code moves the step on through SetUpdateStep. At UPDATING, an older local version
 * triggers a download of "<server version>.zip" into persistentDataPath, followed by an extract.
 * END saves the new version and switches the game to Init. A download error sets networkFailed and
 * ends the coroutine, and the retry button restarts the whole check from BEGIN.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.IO;
using System.Collections.Generic;

public class UpdateResourceManager : MonoBehaviour
{
    public static readonly string VER_FILE = "version.txt";
    public static readonly string ZIP_FILE = "res.zip";
    public int mCurrentDownload;
    public int mMaxDownload;

    UpdateProgressDefine mStep;
    /// <summary>
    /// Set by the first Awake. GetSingleton and SetUpdateStep use it, so both need a live instance.
    /// </summary>
    static UpdateResourceManager m_instance;
    public bool networkFailed;

    string resource_url;
    string resource_version;
    string local_resource_version;
    string temp_read_str;

    public static UpdateResourceManager GetSingleton()
    {
        return m_instance;
    }


    void Awake()
    {
        // The first instance keeps the slot, and later instances never replace it.
        if (m_instance == null)
        {
            m_instance = this;
        }
    }

    public void ExecuteCheckUpdate()
    {
        Debug.Log( "start update");
        mStep = UpdateProgressDefine.UpdateProgressMessage_PROGRESS_BEGIN;
        StartCoroutine(check_update());
    }

    IEnumerator check_update()
    {
        // Each step yields a frame, because Unity resumes after one frame when a coroutine yields
        // a plain float. CHECKING and other unhandled steps fall to the final else, which waits
        // until SetUpdateStep changes mStep.
        while (mStep <= UpdateProgressDefine.UpdateProgressMessage_PROGRESS_END)
        {
            if (mStep == UpdateProgressDefine.UpdateProgressMessage_PROGRESS_BEGIN)
            {
                mStep = UpdateProgressDefine.UpdateProgressMessage_PROGRESS_CHECK;
                yield return 0.1f;
            }
            else if(mStep == UpdateProgressDefine.UpdateProgressMessage_PROGRESS_CHECK)
            {
                // This branch repeats on each pass while mStep stays CHECK, and SendGetResVersion
                // moves it to CHECKING.
                NetWaitingUI.Instance.StartWait(SendGetResVersion, null);
                yield return 0.1f;
            } 
            else if (mStep == UpdateProgressDefine.UpdateProgressMessage_PROGRESS_UPDATING)
            {
                // Defaults to 1 when nothing is stored. Only the zip for the server's current
                // version is fetched, whatever the local version is. For example, local 3 and
                // server 5 downloads only "5.zip".
                int versionnow = PlayerPrefs.GetInt(LocalRecordDefine.ResVersion, 1);
                if (versionnow < UNetPkg.NetThread.Instance.ResVersion )
                {

                    yield return StartCoroutine(DownLoadFile(UNetPkg.NetThread.Instance.ResVersion + ".zip")); 
                    // The download failed and the retry UI is showing. NetworkRetryEvent starts a
                    // fresh coroutine from BEGIN.
                    if (networkFailed) yield break;
                    UnZipBaseData();
                    mStep = UpdateProgressDefine.UpdateProgressMessage_PROGRESS_END;
                }
                else
                {
                    mStep = UpdateProgressDefine.UpdateProgressMessage_PROGRESS_END;
                }
            }
            else if (mStep == UpdateProgressDefine.UpdateProgressMessage_PROGRESS_END)
            {
                NetWaitingUI.Instance.EndWait(true, null);
                // Saved only here, after the download and extract, so an interrupted update is
                // tried again on the next run.
                PlayerPrefs.SetInt(LocalRecordDefine.ResVersion, UNetPkg.NetThread.Instance.ResVersion);
                GameRunTimeEnv.Instance.SetGameState(GAME_STATE.Init);
                mStep = UpdateProgressDefine.UpdateProgressMessage_PROGRESS_WITHOUT_CHANGE;
                break;
            }
            else
            {
                yield return 0.1f;
            }
        }
        yield break;
    }

    public void SendGetResVersion()
    {
        UNetPkg.IAccount.GetResVersion(IAccountHandler.GetResVersionHandler);
        mStep = UpdateProgressDefine.UpdateProgressMessage_PROGRESS_CHECKING;
    }

    /// <summary>
    /// Static so it can run outside the instance, but the error path still needs the singleton. An
    /// empty name does nothing.
    /// </summary>
    public static IEnumerator DownLoadFile(string fileName)
    {
        if (fileName != string.Empty)
        {
            Debug.Log("#step1 downloading start...");

            // GetMD5String returns the name unchanged, so "5.zip" is stored as
            // persistentDataPath/5.zip. That is the path UnZipBaseData reads.
            string fileLocalPath = Application.persistentDataPath + "/" + Utils.GetMD5String(fileName);
            Debug.Log("#step2 fileLocalPath is " + fileLocalPath);
            
            string url = GameDefine.DOWNLOAD_SERVER_PATH + "/" + fileName;

            Debug.Log("#step3 File not exist! Download path is " + url);
                            
            WWW www = new WWW(url);

            yield return www;

            // On error nothing is written. The singleton sets networkFailed before the caller
            // checks it.
            if (www.error != null)
            {
                Debug.Log(www.error);
                GetSingleton().ShowNetworkRetryUI();
                yield break;
            }



            Debug.Log("#step4 get file length " + www.bytes.Length);
            // Replaces any existing file with the same name.
            File.WriteAllBytes(fileLocalPath, www.bytes);
        }
    }

    static string getUpdateUrl(string filename)
    {
        return GameDefine.DOWNLOAD_SERVER_PATH + "/" + filename;
    }

    public void UnZipBaseData()
    {
        UnZipData(Utils.GetMD5String(UNetPkg.NetThread.Instance.ResVersion + ".zip"));
        
        Debug.Log("----------UnZip Done!------------");
        NetWaitingUI.Instance.EndWait(true, null);
    }

    public void UnZipData(string zipFile)
    {
        string zipPath = Application.persistentDataPath + "/" + zipFile;
        // Strips the file name, so the archive is extracted next to itself. For example,
        // ".../5.zip" extracts into "...".
        string folderPath = zipPath.Substring(0, zipPath.LastIndexOf('/'));

        Zip.UnZipFile(zipPath, folderPath);
    }

    /// <summary>
    /// Clears the failure flag before restarting so the new run does not stop at once.
    /// </summary>
    public void NetworkRetryEvent()
    {
        networkFailed = false;
        NetWaitingUI.Instance.CancelButton();
        Debug.Log("-------------------NetworkRetryEvent-------------------");
        ExecuteCheckUpdate();
    }

    public void ShowNetworkRetryUI()
    {
        networkFailed = true;
        Debug.Log("!!!!!!!!!!!!!!!!!!!!ShowNetworkRetryUI-------------------");
        NetWaitingUI.Instance.ShowDownloadRetryUI(NetworkRetryEvent, null);
    }

    /// <summary>
    /// Lets outside code, such as the version reply handler, move the state machine on.
    /// </summary>
    public static void SetUpdateStep(UpdateProgressDefine next)
    {
        m_instance.mStep = next;
    }

}
