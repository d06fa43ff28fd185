// Stand-in for the game's server: its settings.
using System;
using System.IO;

public class ServerSettings
{
    // Resource version answered to 10015 and served as <version>.zip: the game's own, which a fresh
    // client (stored version 1) downloads once and then stores.
    public int ResVersion = ResDefine.ResVersion;
    // Empty: no pass code is asked for (16001) and 16003 accepts any code.
    public string PassCode = string.Empty;
    // Each code can be redeemed once per account; it leaves a message holding GiftPrizeNum of
    // GiftPrizeId (a login prize type 10001..10006, or an item id).
    public string[] GiftCodes = new string[0];
    public int GiftPrizeId = 10005;
    public int GiftPrizeNum = 100;
    // The data tables: item.xml, skill.xml, shop.xml, login_reward.xml, activity.xml... All its
    // files go into the zip.
    public string AssetsPath = Path.Combine(AppContext.BaseDirectory, "assets");

    /// <summary>
    /// GAMESERVER_RES_VERSION, GAMESERVER_PASS_CODE, GAMESERVER_GIFT_CODES (comma separated) and
    /// GAMESERVER_ASSETS override the defaults.
    /// </summary>
    public static ServerSettings FromEnvironment()
    {
        ServerSettings s = new ServerSettings();
        string v = Environment.GetEnvironmentVariable("GAMESERVER_RES_VERSION");
        if (!string.IsNullOrEmpty(v))
        {
            s.ResVersion = int.Parse(v);
        }
        s.PassCode = Environment.GetEnvironmentVariable("GAMESERVER_PASS_CODE") ?? s.PassCode;
        v = Environment.GetEnvironmentVariable("GAMESERVER_GIFT_CODES");
        if (!string.IsNullOrEmpty(v))
        {
            s.GiftCodes = v.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }
        s.AssetsPath = Environment.GetEnvironmentVariable("GAMESERVER_ASSETS") ?? s.AssetsPath;
        return s;
    }
}
