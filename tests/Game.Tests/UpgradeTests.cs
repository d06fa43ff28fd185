// Job J20: upgrade a mini-game skill with fever points from the upgrade panel (Panel_Game_Upgread).
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class UpgradeTests
{
    [Fact]
    public void ConfirmUpgradesTheSelectedSkillForItsPoints()
    {
        GameServer.Account a = TestGame.Returning(null, x => x.Fever = x.FeverRemain = 3 * GameDefine.Fever2SkillPoint);
        Panel p = new Panel();
        Assert.Equal("003", p.Points.text);

        // Angel: local index 2, server type 5; its level 1 costs 1 point, level 2 costs 2.
        p.UI.SelectSkill(2);
        Assert.Equal("天使", p.Name.text);
        Assert.Equal("1", p.Cost.text);
        Assert.True(p.Button.enabled);
        p.Confirm.SetActive(true);
        Assert.Equal(new bool[] { false, false, true, false, false }, Array.ConvertAll(p.Texts, t => t.activeSelf));

        p.UI.ConfirmUpgrade();
        Assert.True(TestGame.RunUntil(() => MiniGameSkillManager.Instance.GetSkillLV(2) == 1), "upgraded");
        Assert.Equal(1, a.SkillLevel[5]);
        Assert.Equal(2 * GameDefine.Fever2SkillPoint, a.FeverRemain);
        Assert.Equal(2 * GameDefine.Fever2SkillPoint, DataManager.Instance.GetMyGameData().feverRemain);
        Assert.Equal("002", p.Points.text);
        Assert.Equal("2", p.Cost.text);
    }

    [Fact]
    public void TopLevelOrTooFewPointsChangeNothing()
    {
        // A new player has no fever; Distance (server type 1) is at the top level.
        GameServer.Account a = TestGame.Returning(null, x => x.SkillLevel[1] = 7);
        Panel p = new Panel();
        Assert.True(p.MaxLv.enabled);
        Assert.False(p.Button.enabled);
        p.UI.ConfirmUpgrade();
        EngineHost.Step(1f / 30f);
        Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf); // nothing sent

        p.UI.SelectSkill(1);
        Assert.Equal("1", p.Cost.text);
        Assert.False(p.Button.enabled);
        Assert.Equal(Color.gray, p.BG.color);
        p.UI.ConfirmUpgrade();
        EngineHost.Step(1f / 30f);
        Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf);

        TestGame.Settle();
        Assert.Equal(7, MiniGameSkillManager.Instance.GetSkillLV(0));
        Assert.Equal(0, MiniGameSkillManager.Instance.GetSkillLV(1));
        Assert.Equal(7, a.SkillLevel[1]);
        Assert.Equal(0, a.SkillLevel[2]);
        Assert.Equal("000", p.Points.text);
    }

    // The panel with its displays as their fields need them: the upgrade button (cost, level sprites, collider),
    // the skill name and description, the points label and the confirm dialog's texts (inactive).
    class Panel
    {
        public UpdateUpgradeUI UI;
        public UILabel Points, Cost, Name;
        public UISprite MaxLv, BG;
        public BoxCollider Button;
        public GameObject Confirm;
        public GameObject[] Texts = new GameObject[MiniGameSkillManager.Skill_Upgrade_Count];

        public Panel()
        {
            GameObject panel = new GameObject("Panel_Game_Upgread");
            panel.SetActive(false);
            UI = panel.AddComponent<UpdateUpgradeUI>();

            GameObject button = Levels.Child(panel, "UpgradeButton");
            Button = button.AddComponent<BoxCollider>();
            DisplayCostSkillPoint cost = button.AddComponent<DisplayCostSkillPoint>();
            cost.UpdateUpgradeUIScript = UI;
            Cost = cost.CostPoints = Levels.Child(button, "CostPoints").AddComponent<UILabel>();
            cost.LvUpSprite = Levels.Child(button, "LvUpSprite").AddComponent<UISprite>();
            MaxLv = cost.MaxLvSprite = Levels.Child(button, "MaxLvSprite").AddComponent<UISprite>();
            BG = cost.ButtonBG = Levels.Child(button, "ButtonBG").AddComponent<UISprite>();

            DisplaySkillNameDesc nameDesc = Levels.Child(panel, "SkillNameDesc").AddComponent<DisplaySkillNameDesc>();
            nameDesc.updateUpgradeUI = UI;
            Name = nameDesc.SkillName = Levels.Child(nameDesc, "SkillName").AddComponent<UILabel>();
            nameDesc.SkillDesc = Levels.Child(nameDesc, "SkillDesc").AddComponent<UILabel>();

            GameObject points = Levels.Child(panel, "SkillPoints");
            Points = points.AddComponent<UILabel>();
            points.AddComponent<DisplaySkillPoint>();

            Confirm = Levels.Child(panel, "UpgradeConfirm", false);
            DisplayUpgradeConfirmText text = Confirm.AddComponent<DisplayUpgradeConfirmText>();
            text.UpdateUpgradeUIScript = UI;
            for (int i = 0; i < Texts.Length; i++)
                Texts[i] = Levels.Child(Confirm, "SkillText" + i);
            text.SkillText = Texts;

            // Shown as the Upgrade state shows it; its Start refreshes the displays.
            panel.SetActive(true);
            EngineHost.Step(1f / 30f);
        }
    }
}
