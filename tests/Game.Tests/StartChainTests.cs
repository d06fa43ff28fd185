// Issue 8: the start chain of a fresh install, through the game's own code, against the server stand-in.
using System.IO;
using UnityEngine;
using UNetPkg;
using Xunit;

[Collection("Game")]
public class StartChainTests
{
    [Fact]
    public void FreshInstallDownloadsTheTablesLogsInAndShowsTheSplashButton()
    {
        // InitNet, 10015, <28>.zip, the tables, 16001, 10001, 10002, 10003, then the splash button, with no retry
        // dialog on the way: the network thread is ready from its first loop.
        TestGame.Boot();
        bool retryShown = false;
        Assert.True(TestGame.RunUntil(() =>
        {
            retryShown |= NetWaitingUI.Instance.ConfirmGO.activeSelf;
            return DisplaySplashButton.Instance && DisplaySplashButton.Instance.gameObject.activeSelf;
        }), "splash button");
        Assert.False(retryShown);

        // The zip was fetched and unpacked into the data folder, and its version recorded.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "item.xml")));
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "28.zip")));
        Assert.Equal(28, PlayerPrefs.GetInt(LocalRecordDefine.ResVersion, 1));
        // The tables were loaded from it.
        Assert.Equal("Room00_Bear", DataManager.Instance.GetItemData(11).spriteInfo.spriteName);
        // 16001: no pass code asked for.
        Assert.False(DataManager.NeedPassCode);

        // 10001 made an account, 10002 gave it the session the client now sends, 10003 logged it in.
        GameServer.Account a = TestGame.Server.FindAccount(NetThread.Instance.UID);
        Assert.NotNull(a);
        Assert.NotEqual(0, a.Key);
        Assert.Equal(a.Key, NetThread.Instance.Key);
        Assert.Equal(1, a.LoginCount);
        PlayerGameData me = DataManager.Instance.GetMyGameData();
        Assert.Equal(a.Id, me.id);
        Assert.Equal(a.Money, me.money);
        Assert.Equal(0, me.LoginPrizeIndex); // the server's first day, counted from 0 by the client
        Assert.True(GameRunTimeEnv.Instance.HasLoginPrize);
        Assert.Equal(TutorialStep.Start, GameRunTimeEnv.tutorialStep);
        Assert.Equal(5, MiniGameSkillManager.Instance.Life);
    }

    // A folder named with a trailing slash and no zip path given: the zip goes beside the folder, named after it.
    [Fact]
    public void ZipOfAFolderGoesBesideIt()
    {
        string dir = Path.Combine(Path.GetTempPath(), "zip-test-" + System.Environment.ProcessId);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "item.xml"), "<items/>");
        try
        {
            Assert.True(Zip.ZipFile(dir + "/", string.Empty));
            Assert.True(File.Exists(dir + ".zip"));
            Assert.False(File.Exists(Path.Combine(dir, ".zip")));
        }
        finally
        {
            Directory.Delete(dir, true);
            File.Delete(dir + ".zip");
        }
    }
}
