/*
 * Static helpers for number and string parsing, local and server-offset clocks, MD5 hex digests,
 * device identifiers and reading files from the Android package. The server clock methods add
 * DT_ServerDelay, which stays at 0 until SetServerDelay is called. The update manager uses
 * GetMD5String to name downloaded files, and that method returns the name unchanged.
 */
using System;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

using System.Security.Cryptography;

using System.Net.NetworkInformation;

public class Utils
{
    /// <summary>
    /// Millisecond offset added to local time to estimate server time.
    /// </summary>
    static long DT_ServerDelay = 0;

    public static string ParseInt2String(int num, bool fill0, int bitnum)
    {
        if (fill0)
        {
            // A "d" format with a width pads with zeros. For example, (7, true, 3) gives "007" and
            // (-7, true, 3) gives "-007". A shorter width never truncates.
            return num.ToString("d" + bitnum);
        }
        else
        {
            return num.ToString("d");
        }
    }

    public static int ParseString2Int(string s)
    {
        // Int32.Parse throws FormatException on text that is not a number and OverflowException on
        // values out of range.
        return Int32.Parse(s);
    }
    public static int ParseString2Hex(string s)
    {
        // Takes bare hex digits with no "0x" prefix. For example, "ff" gives 255 and "FFFFFFFF"
        // gives -1.
        return Int32.Parse(s, System.Globalization.NumberStyles.HexNumber);
    }
    public static float ParseString2Float(string s)
    {
        return (float)ParseString2Double(s);
    }

    public static  double ParseString2Double(string s)
    {
        // Uses the current culture, so the decimal separator depends on device settings.
        return double.Parse(s);
    }

    /// <summary>
    /// Returns null, not an empty array, for null or empty input.
    /// </summary>
    public static int[] SplitString2Int(string s, char split)
    {
        int[] vals = null;
        if (!string.IsNullOrEmpty(s))
        {
            string[] ss = s.Split(split);
            int num = 0;
            {
                // First pass counts non-empty pieces so the array gets its exact size. For
                // example, "1,,2," splits into "1", "", "2", "" and gives [1, 2].
                for (int i = 0; i < ss.Length; ++ i )
                {
                    if (string.IsNullOrEmpty(ss[i]))
                        continue;
                    ++num;
                }
            }

            vals = new int[num];
            {
                num = 0;
                // The second pass reuses num as the write index and skips the same empty pieces
                // the first pass skipped.
                for (int i = 0; i < ss.Length; ++i)
                {
                    if (string.IsNullOrEmpty(ss[i]))
                        continue;
                    vals[num] = int.Parse(ss[i]);
                    ++num;
                }
            }
        }
        return vals;
    }

    /// <summary>
    /// Same two-pass scheme as SplitString2Int, but it parses doubles and narrows them to float.
    /// </summary>
    public static float[] SplitString2Float(string s, char split)
    {
        float[] vals = null;
        if (!string.IsNullOrEmpty(s))
        {
            string[] ss = s.Split(split);
            int num = 0;
            {
                for (int i = 0; i < ss.Length; ++i)
                {
                    if (string.IsNullOrEmpty(ss[i]))
                        continue;
                    ++num;
                }
            }

            vals = new float[num];
            {
                num = 0;
                for (int i = 0; i < ss.Length; ++i)
                {
                    if (string.IsNullOrEmpty(ss[i]))
                        continue;
                    vals[num] = (float)(double.Parse(ss[i]));
                    ++num;
                }
            }
        }
        return vals;
    }

    static public long GetLocalMilliSecond()
    {
        // Uses local wall-clock time, not UTC, so the result shifts with the device time zone.
        TimeSpan ts = DateTime.Now.Subtract(GameDefine.DT_1970);
        return (long)ts.TotalMilliseconds;
    }

    static public long GetLocalUTCMilliSecond()
    {
        TimeSpan ts = DateTime.UtcNow.Subtract(GameDefine.DT_1970);
        return (long)ts.TotalMilliseconds;
    }

    static public void SetServerDelay(long delay)
    {
        DT_ServerDelay = delay;
    }
    static public long GetServerMilliSecond()
    {
        // Local time plus the stored server offset.
        TimeSpan ts = DateTime.Now.AddMilliseconds(DT_ServerDelay).Subtract(GameDefine.DT_1970);
        return (long)ts.TotalMilliseconds;
    }

    static public long GetServerUTCMilliSecond()
    {
        TimeSpan ts = DateTime.UtcNow.AddMilliseconds(DT_ServerDelay).Subtract(GameDefine.DT_1970);
        return (long)ts.TotalMilliseconds;
    }


    /// <summary>
    /// Shared by GetMD5.
    /// </summary>
    static MD5 md5 = new MD5CryptoServiceProvider();
    /// <summary>
    /// Shared by MD5EncryptData.
    /// </summary>
    static MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();

    static public string GetUTF8MD5(string src)
    {
        return GetMD5(src, Encoding.UTF8);
    }

    /// <summary>
    /// Gives 32 uppercase hex characters, two per byte from "X2", for the 16-byte MD5 hash of the
    /// encoded text.
    /// </summary>
    static public string GetMD5(string src, Encoding encode)
    {
        byte[] srcBytes = encode.GetBytes(src);
        byte[] md5Bytes = md5.ComputeHash(srcBytes);

        string md5Str = string.Empty;
        for (int i = 0; i < md5Bytes.Length; i++)
        {
            md5Str += md5Bytes[i].ToString("X2");
        }
        return md5Str;
    }

    public static string MD5EncryptData(string data)
    {
        byte[] binaryData = System.Text.Encoding.UTF8.GetBytes(data);

        byte[] md5Bytes = md5CSP.ComputeHash(binaryData);

        // Starts as null, but concatenating onto null gives a string. The result is the same
        // uppercase hex as GetUTF8MD5.
        string md5EncryData = null;

        for (int i = 0; i < md5Bytes.Length; i++)
        {
            md5EncryData += md5Bytes[i].ToString("X2");
        }

        return md5EncryData;
    }

    /// <summary>
    /// Returns the name as given, so file names on disk match the download names.
    /// </summary>
    public static string GetMD5String(string name)
    {
        return name;
    }

    /// <summary>
    /// The hashed alternative, an uppercase MD5 hex of the UTF-8 name.
    /// </summary>
    public static string GetMD5XString(string name)
    {
        return MD5EncryptData(name);
    }
    
    public static string GetUDID() 
    {
        // Only Android and iOS return Unity's device identifier. Every other platform gets an
        // empty string.
        if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            return SystemInfo.deviceUniqueIdentifier;
        return string.Empty;
    }

    public static string GetMacAddress()
    {
        return string.Empty;
    }

    public static byte[] GetFileFromApkAsset(string filename)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Gets the current Activity and passes it with the file name to a helper Java class
            // that reads the packaged asset. The Java references are disposed after the call.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass helperClass = new AndroidJavaClass("com.braralix.AndroidAssetHelper");
            byte[] bytes = helperClass.CallStatic<byte[]>("GetFile", new object[] { filename, jo });
            jc.Dispose();
            jo.Dispose();
            helperClass.Dispose();
            // Decodes the bytes as UTF-8 only to log them. The raw bytes are returned.
            string s = Encoding.UTF8.GetString(bytes);
            Debug.Log(s);
            return bytes;
        }
        else
            return null;
    }

    public static bool CheckIfNetworkReached() 
    {
        Debug.Log("Connect result is " + Application.internetReachability);

        // Only NotReachable returns false. Either reachable value, or any other value, returns
        // true.
        switch(Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                break;
            case NetworkReachability.NotReachable:
                return false;
        }
        return true;
    }
}
