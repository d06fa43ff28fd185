// Issue 15, the settings screen (Option): music and sound switches (J32), gift codes (J33), help pages (J34).
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class SettingsTests
{
    [Fact]
    public void TheMusicSwitchStopsTheMusicAndTheChoicesAreKept()
    {
        AccountTests.EnterAs(null);
        AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        Assert.True(EngineHost.Click("SettingButton"));
        SettingSwitch music = GameObject.Find("MusicSwitch").GetComponent<SettingSwitch>();
        Assert.True(music.IsOn);
        Assert.Equal(1f, music.BG_ON.GetComponent<UISprite>().alpha);
        // The server offers no gift codes: no gift code panel.
        Assert.Null(GameObject.Find("GiftPanel"));

        // A second click while the switch moves is ignored.
        Assert.True(EngineHost.Click("MusicSwitch"));
        Assert.True(EngineHost.Click("MusicSwitch"));
        Assert.True(EngineHost.Click("SoundSwitch"));
        TestGame.Run(0.5f);
        Assert.False(music.IsOn);
        Assert.False(bgm.isPlaying);
        Assert.False(DataManager.Instance.HasSound);

        // The mini-game's settings panel shows the saved choices and keeps them.
        GameObject panel = Levels.Child(new GameObject("Panel_Game_Pause"), "Setting", false);
        UpdateMiniGameSetting setting = panel.AddComponent<UpdateMiniGameSetting>();
        setting.MusicSwitch = Switch(panel, "GameMusicSwitch", true);
        setting.SoundSwitch = Switch(panel, "GameSoundSwitch", false);
        panel.SetActive(true);
        EngineHost.Step(1f / 30f);
        Assert.False(setting.MusicSwitch.IsOn);
        Assert.False(DataManager.Instance.HasMusic);

        EngineHost.Quit();
        Assert.Equal(0, PlayerPrefs.GetInt(LocalRecordDefine.MusicOn, 1));
        Assert.Equal(0, PlayerPrefs.GetInt(LocalRecordDefine.SoundOn, 1));
    }

    [Fact]
    public void ARightGiftCodeLeavesItsPrizeInTheMessages()
    {
        GiftCodeUI gift = Gift(null);
        try
        {
            GameServer.Account a = TestGame.Server.FindAccount(UNetPkg.NetThread.Instance.UID);
            Assert.Equal("兑换成功，稍后请在信息中领取礼物", Redeem(gift, "GIFT|7"));
            Assert.Equal(Color.green, gift.StateLabel.color);
            Assert.Equal(string.Empty, gift.InputBox.label.text);
            Assert.Single(a.Mails);
            Assert.Equal(new int[] { TestGame.Settings.GiftPrizeId }, a.Mails[0].PrizeIds);
        }
        finally
        {
            TestGame.Settings.GiftCodes = new string[0];
        }
    }

    [Fact]
    public void AWrongOrUsedGiftCodeIsRefused()
    {
        GiftCodeUI gift = Gift(x => x.GiftCodesUsed.Add("GIFT7"));
        try
        {
            Assert.Equal("兑换码输入错误", Redeem(gift, "GIFT8"));
            Assert.Equal(Color.red, gift.StateLabel.color);
            Assert.Equal("GIFT8", gift.InputBox.label.text);
            Assert.Equal("兑换码已被使用", Redeem(gift, "GIFT7"));
        }
        finally
        {
            TestGame.Settings.GiftCodes = new string[0];
        }
    }

    // Three pages, the second hidden: paging skips it and stops at the ends; the tag of the centred page is marked.
    [Fact]
    public void TheHelpButtonsPageThroughTheShownPages()
    {
        AccountTests.EnterAs(null);
        Assert.True(EngineHost.Click("SettingButton"));
        UICenterOnChild pages = GameObject.Find("HelpPages").GetComponent<UICenterOnChild>();
        Assert.True(TestGame.RunUntil(() => Tag(0) == "z_2"), "first page");

        Assert.True(EngineHost.Click("HelpNext"));
        Assert.True(TestGame.RunUntil(() => Tag(2) == "z_2"), "third page");
        Assert.Equal("Page3", pages.centeredObject.name);
        Assert.Equal("z_1", Tag(0));
        Assert.True(EngineHost.Click("HelpNext"));
        TestGame.Run(1f);
        Assert.Equal("Page3", pages.centeredObject.name);

        Assert.True(EngineHost.Click("HelpPrev"));
        Assert.True(TestGame.RunUntil(() => Tag(0) == "z_2"), "back to the first page");
        Assert.Equal("z_1", Tag(1));
        Assert.Equal("z_1", Tag(2));
    }

    static GiftCodeUI Gift(Action<GameServer.Account> change)
    {
        TestGame.Settings.GiftCodes = new string[] { "GIFT7" };
        AccountTests.EnterAs(change);
        Assert.True(EngineHost.Click("SettingButton"));
        Assert.NotNull(GameObject.Find("GiftPanel"));
        return GameObject.Find("GiftCode").GetComponent<GiftCodeUI>();
    }

    static string Redeem(GiftCodeUI gift, string code)
    {
        gift.InputBox.label.text = code;
        gift.StateLabel.text = string.Empty;
        gift.VerifyGiftCode();
        Assert.True(TestGame.RunUntil(() => gift.StateLabel.text.Length > 0), "answer");
        return gift.StateLabel.text;
    }

    static string Tag(int i)
    {
        return GameObject.Find("HelpTags").transform.GetChild(i).GetComponent<UISprite>().spriteName;
    }

    // The settings screen's objects: the switches, the gift code panel, the help pages with their tags and buttons.
    internal static void Screen(GameObject screen)
    {
        Switch(screen, "MusicSwitch", true);
        Switch(screen, "SoundSwitch", false);

        GiftCodeUI gift = Levels.Child(screen, "GiftCode").AddComponent<GiftCodeUI>();
        gift.GiftCodeUIGO = Levels.Child(gift, "GiftPanel");
        gift.InputBox = Levels.Child(gift.GiftCodeUIGO, "GiftInput").AddComponent<UIInput>();
        gift.InputBox.label = Levels.Child(gift.InputBox, "Label").AddComponent<UILabel>();
        gift.StateLabel = Levels.Child(gift.GiftCodeUIGO, "GiftState").AddComponent<UILabel>();

        GameObject help = Levels.Child(screen, "Help");
        help.AddComponent<UIPanel>().clipRange = new Vector4 { z = 400f, w = 300f };
        help.AddComponent<UIDraggablePanel>();
        UICenterOnChild pages = Levels.Child(help, "HelpPages").AddComponent<UICenterOnChild>();
        GameObject tags = Levels.Child(help, "HelpTags");
        for (int i = 0; i < 3; i++)
        {
            Levels.Child(pages, "Page" + (i + 1), i != 1).transform.localPosition = new Vector3(400f * i, 0f, 0f);
            Levels.Child(tags, "Tag" + i).AddComponent<UISprite>();
        }
        UpdateHelp update = help.AddComponent<UpdateHelp>();
        update.DragCenterScript = pages;
        update.DragItemTagsRoot = tags.transform;
        foreach (string name in new string[] { "HelpNext", "HelpPrev" })
        {
            ButtonMoveDragPanel move = Levels.Child(help, name).AddComponent<ButtonMoveDragPanel>();
            move.DragCenterScript = pages;
            move.MoveToNext = name == "HelpNext";
        }
    }

    static SettingSwitch Switch(GameObject screen, string name, bool music)
    {
        SettingSwitch s = Levels.Child(screen, name).AddComponent<SettingSwitch>();
        s.isMusicButton = music;
        s.BG_ON = Tween<TweenAlpha>(s, "On");
        s.BG_OFF = Tween<TweenAlpha>(s, "Off");
        s.Button = Tween<TweenPosition>(s, "Knob");
        return s;
    }

    static T Tween<T>(Component parent, string name) where T : UITweener
    {
        GameObject go = Levels.Child(parent, name);
        go.AddComponent<UISprite>();
        T t = go.AddComponent<T>();
        t.duration = 0.2f;
        t.enabled = false;
        return t;
    }
}
