using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Battle panels: the boss-king blood bar spends its four colour bars a quarter of the health each; the PVP count
// panel counts the match time down from PVP_mode and ends the match on time or on the kill target;
// the failure board locks its shortcuts on the first story levels and sends the player back to the menu;
// a zombie's hit lights the small (zombie types 2/3) or big claw mark on its side and fades it out in two seconds.
public class BattleHudPanelTests
{
    [Fact]
    public void BossKingBloodSpendsOneColourBarPerQuarter()
    {
        EngineLoop.Reset();
        GameObject root = UiKit.Build(new GameObject("BossKingBlood"), "BossName:Text", "Red:Slider", "Org:Slider",
            "Yel:Slider", "Green:Slider", "SliderCount:Text");
        var blood = root.AddComponent<BossKingBlood>();
        blood.Init(200, "King");
        Assert.Equal("King", UiKit.Text(blood, "BossName"));
        Assert.Equal("*3", UiKit.Text(blood, "SliderCount"));
        Assert.Equal(25f, root.transform.Find("Green").GetComponent<Slider>().value);
        blood.Cur = 120;
        Assert.Equal(0f, root.transform.Find("Green").GetComponent<Slider>().value);
        Assert.Equal(10f, root.transform.Find("Yel").GetComponent<Slider>().value, 3);
        Assert.Equal(25f, root.transform.Find("Org").GetComponent<Slider>().value);
        Assert.Equal("*2", UiKit.Text(blood, "SliderCount"));
        blood.Cur = 30;
        Assert.Equal(0f, root.transform.Find("Yel").GetComponent<Slider>().value);
        Assert.Equal(0f, root.transform.Find("Org").GetComponent<Slider>().value);
        Assert.Equal(15f, root.transform.Find("Red").GetComponent<Slider>().value, 3);
        Assert.Equal("*0", UiKit.Text(blood, "SliderCount"));
    }

    [Fact]
    public void PvpCountPanelCountsDownAndEndsTheMatch()
    {
        EngineLoop.Reset();
        var type = PvpManager.CurPvpType;
        PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_3V3;
        PvpGameStatistics.ClearData();
        bool? win = null;
        int reason = -1;
        vp_GlobalCallback<ObscuredBool, ObscuredInt> over = (w, r) => { win = w; reason = r; };
        vp_GlobalEvent<ObscuredBool, ObscuredInt>.Register(EventName.PVP_OVER, over);
        try
        {
            var panel = UiKit.Build(new GameObject("PvpCountPanel"), "EnemyCount:Text", "PlayerCount:Text", "countTimeText:Text",
                "victoryNum:Text").AddComponent<PvpCountPanel>();
            EngineLoop.Step();
            Assert.Equal("20", UiKit.Text(panel, "victoryNum"));
            Assert.Equal("5 : 00", UiKit.Text(panel, "countTimeText"));
            EngineLoop.RunFrames(32);
            Assert.Equal("4 : 59", UiKit.Text(panel, "countTimeText"));
            PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Player);
            Assert.Equal("1", UiKit.Text(panel, "EnemyCount"));
            Assert.Null(win);
            EngineLoop.RunFrames(300 * 30 - 28);
            Assert.Equal("0 : 00", UiKit.Text(panel, "countTimeText"));
            Assert.False(win);
            Assert.Equal(1, reason);
            win = null;
            for (int i = 0; i < 20; i++)
            {
                PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Enemy);
            }
            Assert.Equal("20", UiKit.Text(panel, "PlayerCount"));
            Assert.True(win);
            Assert.Equal(0, reason);
        }
        finally
        {
            vp_GlobalEvent<ObscuredBool, ObscuredInt>.Unregister(EventName.PVP_OVER, over);
            PvpGameStatistics.ClearData();
            PvpManager.CurPvpType = type;
        }
    }

    [Fact]
    public void FailBoardLocksShortcutsOnEarlyStoryLevelsAndGoesBackToTheMenu()
    {
        EngineLoop.Reset();
        GlobalData.m_exitToWeapon = false;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalLevelData.Instance.levelNum = 3;
        GameObject root = UiKit.Build(new GameObject("FailBoard"), "gotoEquipButton:Button", "gotoWeaponButton:Button",
            "gotoShopButton:Button", "Effect", "shop", "exit");
        var board = root.AddComponent<FailBoardManager>();
        Button weapon = root.transform.Find("gotoWeaponButton").GetComponent<Button>();
        Assert.False(weapon.interactable);
        Assert.False(root.transform.Find("gotoShopButton").GetComponent<Button>().interactable);
        Assert.False(UiKit.Shown(board, "Effect"));
        Assert.True(UiKit.Shown(board, "shop"));
        Assert.Equal(new Vector3(-170f, -155f, 0f), root.transform.Find("exit").localPosition);
        root.SetActive(false);
        GlobalLevelData.Instance.levelNum = 8;
        root.SetActive(true);
        Assert.True(weapon.interactable);
        Assert.True(UiKit.Shown(board, "Effect"));
        weapon.onClick.Invoke();
        EngineLoop.Step();
        Assert.True(GlobalData.m_exitToWeapon);
        Assert.False(weapon.interactable);
        Assert.Equal("MenuScene", GlobalLevelData.Instance.m_nextScene);
        Assert.Equal("loading", EngineLoop.LoadedScene);
        GlobalData.m_exitToWeapon = false;
    }

    [Fact]
    public void ZombieHitLightsTheClawMarkOfItsSideAndFadesIt()
    {
        EngineLoop.Reset();
        GameObject root = UiKit.Build(new GameObject("ZombiAttack"), "leftImage:Image", "rightImage:Image", "leftImageBig:Image", "rightImageBig:Image");
        root.AddComponent<ZombiAttackEffect>();
        EnemyModel zombie = AiKit.Enemy((int)GameDefine.EN_EnemyType.ZOMBIE_2, "zombie");
        EnemyModel big = AiKit.Enemy(1, "big");
        System.Func<string, float> alpha = n => root.transform.Find(n).GetComponent<Image>().color.a;
        vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, zombie, 1, true);
        Assert.Equal(1f, alpha("leftImage"));
        Assert.Equal(0f, alpha("rightImage"));
        vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, big, 2, true);
        Assert.Equal(1f, alpha("rightImageBig"));
        Assert.Equal(0f, alpha("leftImageBig"));
        vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, zombie, 2, false);
        Assert.Equal(0f, alpha("rightImage"));
        EngineLoop.RunFrames(70);
        Assert.Equal(0f, alpha("leftImage"));
        Assert.Equal(0f, alpha("rightImageBig"));
        Object.DestroyImmediate(root);
    }
}
