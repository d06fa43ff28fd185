/*
 * Shared constants for resource locations, XML file names, text set IDs and language codes, plus
 * the key names for the local save record.
 */
using UnityEngine;

public class ResDefine
{
    //资源路径
    public static readonly short CodeVersion = 1;
    public static readonly int ResVersion = 28;
    public static readonly string ResPathURL = "jar:file://" + Application.dataPath;
    public static readonly string BinaryResPath = ResPathURL + "!/assets/";
    /// <summary>
    /// Ends with a slash so file names can be appended directly, as ExternalText does.
    /// </summary>
    public static readonly string ResDownloadedPath = Application.persistentDataPath + "/";//程序存储路径
    public static readonly string ResShopXml = "shop.xml";
    public static readonly string ResBasicSKillXml = "skill.xml";
    public static readonly string ResNoticeXml = "activity.xml";
    public static readonly string ResItemXml = "item.xml";
    public static readonly string VER_FILE = "version.txt";
    public static readonly string ResMGItemXml = "mini_game_item.xml";
    public static readonly string ResMGSceneXml = "mini_game_scene.xml";
    public static readonly string ResMGSceneColorXml = "mini_game_bg_color.xml";
    public static readonly string ResLoginPrize = "login_reward.xml";


    /// <summary>
    /// Set ID 0 is the position of the TextIndex.xml table in ExternalTextManager.
    /// </summary>
    public const int TEXTSET_TEXT = 0;
    public const int TEXTSET_MAX = 1;


    public const string TEXTSET_FILE_TEXT = "TextIndex.xml";


    /// <summary>
    /// These codes select the matching field in ExternalText lookups; any other value yields no
    /// translation.
    /// </summary>
    public const int Language_Chinese = 0;
    public const int Language_English = 1;
    public const int Language_Japanese = 2;
}

/**
 *本地存档配置
**/
public class LocalRecordDefine
{
    public static string ID = "ID";
    public static string Items = "Items";
    public static string MGItem = "MGItem";
    public static string MusicOn = "MusicOn";
    public static string SoundOn = "SoundOn";
    public static string ResVersion = "ResVersion";
    /// <summary>
    /// Equals the number of key names above.
    /// </summary>
    public static int Count = 6;
}
