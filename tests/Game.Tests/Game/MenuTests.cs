using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// Menu pieces. The back button (MenuBack) tells the menu now open to go back (the main menu gets "back from main";
// leaving the shop also hides the back hand); nothing happens while a popup shields the screen. The hero level-up
// popup (PlayLvUp) shows the level last shown and the new one with the hero's HP, defence and speed at both levels
// (hero tables), plays its effect, and remembers the new level as shown. A click on the loading screen
// (LoadingClickEff) leaves its click effect under the button at the touch point scaled to the canvas (CanvasScaler
// reference resolution and width/height match), for one second.
public class MenuTests
{
    [Fact]
    public void BackButtonSendsTheOpenMenuBack()
    {
        EngineLoop.Reset();
        GuideManager.is_pb = false;
        MainFunc.m_mainMenu = new GameObject("MainCanvas");
        MainFunc.m_shopMenu = new GameObject("ShopCanvas");
        int mainBack = 0;
        int shopBack = 0;
        bool? hand = null;
        vp_TargetEvent.Register(MainFunc.m_mainMenu.transform, EventName.MAINMENUBACKFROMMAIN, () => mainBack++);
        vp_TargetEvent.Register(MainFunc.m_shopMenu.transform, EventName.MAINMENUBACK, () => shopBack++);
        vp_GlobalEvent<bool>.Register(EventName.UPDATE_BACK_HAND, show => hand = show);
        MenuBack back = new GameObject("back").AddComponent<MenuBack>();

        MainFunc.m_currentMenu = MainFunc.m_shopMenu;
        back.OnPointerDown(null);
        Assert.Equal(1, shopBack);
        Assert.False(hand.Value);
        Assert.Equal(0, mainBack);
        MainFunc.m_currentMenu = MainFunc.m_mainMenu;
        back.OnPointerDown(null);
        Assert.Equal(1, mainBack);
        GuideManager.is_pb = true;
        back.OnPointerDown(null);
        Assert.Equal(1, mainBack);
        GuideManager.is_pb = false;
    }

    [Fact]
    public void LevelUpPopupShowsTheHeroBeforeAndAfter()
    {
        EngineLoop.Reset();
        PlayerDataManager players = PlayerDataManager.GetInstance();
        P_RoleData saved = players.P_playerData;
        P_RoleData role = saved;
        role.m_level = 3;
        players.P_playerData = role;
        PopUiManager.GetInstance().m_exeLv = 1;
        GameObject go = new GameObject("lvUp");
        go.SetActive(false);
        string[] names = { "lvUpMatel/bmAfterLvup", "lvUpMatel/bmBeforeLvup", "lvUpInfoBg/hpbeforfText", "lvUpInfoBg/hpafterText",
            "lvUpInfoBg/defensebeforfText", "lvUpInfoBg/defenseafterText", "lvUpInfoBg/movebeforfText", "lvUpInfoBg/moveafterText",
            "lvUpInfoBg/itemUp/energybeforfText", "lvUpInfoBg/itemUp/energyafterText" };
        foreach (string name in names)
        {
            Scenes.Child(go, "lvUpBg/" + name).AddComponent<Text>();
        }
        GameObject effect = new GameObject("ef_lvup");
        effect.AddComponent<ParticleSystem>();
        PlayLvUp popup = go.AddComponent<PlayLvUp>();
        typeof(PlayLvUp).GetField("m_effect", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(popup, effect);
        go.SetActive(true);
        EngineLoop.Step();

        HeroData before = new HeroData(role.m_roleID, 1);
        HeroData after = new HeroData(role.m_roleID, 3);
        System.Func<string, string> text = name => go.transform.Find("lvUpBg/" + name).GetComponent<Text>().text;
        Assert.Equal("1", text("lvUpMatel/bmBeforeLvup"));
        Assert.Equal("3", text("lvUpMatel/bmAfterLvup"));
        Assert.Equal(before.hero_total_HP.ToString(), text("lvUpInfoBg/hpbeforfText"));
        Assert.Equal(after.hero_total_HP.ToString(), text("lvUpInfoBg/hpafterText"));
        Assert.Equal(((int)(float)after.hero_total_def).ToString(), text("lvUpInfoBg/defenseafterText"));
        Assert.Equal(after.hero_total_speed.ToString(), text("lvUpInfoBg/moveafterText"));
        Assert.True(go.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.Equal(3, PopUiManager.GetInstance().m_exeLv);
        players.P_playerData = saved;
    }

    [Fact]
    public void HeroStatsComeFromTheHerosOwnRowWhateverRoleIsSaved()
    {
        EngineLoop.Reset();
        // outside the battle royale (where every hero's total HP is 100000), whatever mode an earlier run left
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        HeroData wolf = new HeroData(301, 1);
        // level 1 adds nothing (hero_up 301001): the hero's row and its equipment make the totals
        Assert.Equal(hero.Instance().getIntById("301", "hero_HP"), (int)wolf.hero_total_HP - (int)(float)wolf.hero_Equip_HP);
        Assert.Equal(hero.Instance().getFloatById("301", "hero_crit"), (float)wolf.hero_total_crit - (float)wolf.hero_Equip_crit, 4);
    }

    [Fact]
    public void LoadingClickLeavesAnEffectAtTheTouchPoint()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("Canvas");
        CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(640f, 480f);
        scaler.matchWidthOrHeight = 0.5f;
        GameObject button = Scenes.Child(canvas, "bg");
        LoadingClickEff click = button.AddComponent<LoadingClickEff>();
        click.m_clicEff = new GameObject("ef_click");

        click.OnPointerUp(new PointerEventData(null) { position = new Vector2(350f, 175f) });
        Assert.Equal(1, button.transform.childCount);
        GameObject effect = button.transform.GetChild(0).gameObject;
        Assert.Equal(new Vector3(200f, 100f, -200f), effect.GetComponent<RectTransform>().anchoredPosition3D);
        EngineLoop.RunFrames(28);
        Assert.True(effect != null);
        EngineLoop.RunFrames(5);
        Assert.True(effect == null);
    }
}
