using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start as the host runs it: the title scene's start button leads through loading to the menu scene.
public class StartTests
{
    [Fact]
    public void StartGameGoesThroughLoadingToTheMenuSceneAndCountsTheLogin()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            SaveKit.NewRun();
            TitleMain.m_isInit = true;
            Scenes.Start();
            EngineLoop.RunFrames(3);
            Assert.NotNull(TitleMain.Instance);
            // the title shows the game's version as the SDK answers it: the installed app's
            Assert.Equal(Application.version, TitleMain.Instance.transform.Find("TitleCanvas/MainPanel/versionsText").GetComponent<Text>().text);
            int logins = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_login);

            MainFunc.m_equipMenu = null;
            TitleMain.Instance.StartGame();
            Assert.Equal("MenuScene", GlobalLevelData.Instance.m_nextScene);
            for (int i = 0; i < 600 && (EngineLoop.LoadedScene != "MenuScene" || MainFunc.m_equipMenu == null); i++)
            {
                Thread.Sleep(1);
                EngineLoop.Step();
            }

            Assert.Equal("MenuScene", EngineLoop.LoadedScene);
            Assert.NotNull(MainSceneControl.Instance);
            Assert.NotNull(MainFunc.m_equipMenu);
            // the first loading's preload: the effects of PREFEB_CONFIG1 (a sniper's alert) are in the spawn pool
            Assert.True(PathologicalGames.PoolManager.Pools["MyGame"].prefabPools.ContainsKey(ResoucesLoading.DIREN_YUJING_HONG));
            Assert.Equal(logins + 1, SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_login));
            Assert.Equal(logins + 1, MissionDataManager.Instance.GetMissionConditionNumById(MissionDataManager.EN_missionConditionId.e_dailyLogin));
        }
        finally
        {
            GameServer.Stop();
        }
    }

    [Fact]
    public void ALevelsLoadingPreloadsItsEnemiesAndOpensTheBattleScene()
    {
        NewRun();
        Scenes.Start();
        EngineLoop.RunFrames(2);
        GlobalLevelData.Instance.levelNum = 1;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalLevelData.Instance.setNextLevelScene(1);
        Application.LoadLevel("loading");
        BattleKit.WaitForScene("PlayScene_1");

        Assert.Equal("PlayScene_1", EngineLoop.LoadedScene);
        Assert.True(PathologicalGames.PoolManager.Pools["MyGame"].prefabPools.ContainsKey("enemy1"));
        EngineLoop.Step();
        Assert.NotNull(EnemyBornManager.Instance);
        Assert.NotNull(GameObject.Find("sceneUI"));
    }

    [Fact]
    public void APvpFightsLoadingShowsTheTeamsAndItsBattleSceneHasTheHudOnTheStick()
    {
        NewRun();
        Scenes.Start();
        EngineLoop.RunFrames(2);
        PvpManager.CurPvpMode = PvpManager.PVP_MODE.Robot;
        PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_1V1;
        PvpManager.Instance.CurPvpKind = PvpManager.PVP_KIND.PVP;
        RobotData me = new RobotData { m_name = "me", m_team = EnemyModel.E_TEAM.Player, m_weaponID = "1101" };
        RobotData foe = new RobotData { m_name = "foe", m_team = EnemyModel.E_TEAM.Enemy, m_weaponID = "1101" };
        PvpManager.PvpTeamDic.Clear();
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam] = new List<RobotData> { me, foe };
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam] = new List<RobotData> { me };
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam] = new List<RobotData> { foe };
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pvp);
        string scene = GlobalLevelData.Instance.m_nextScene;
        Application.LoadLevel("loading_PVP");
        EngineLoop.RunFrames(2);

        Transform teams = Object.FindObjectOfType<Loading_PVP>().transform.Find("PanelPVP");
        Assert.True(teams.gameObject.activeSelf);
        Assert.Equal("foe", teams.Find("RedImage/RedPanel1/Name").GetComponent<Text>().text);
        Assert.False(teams.Find("BlueImage/BluePanel2").gameObject.activeSelf);
        for (int i = 0; i < 600 && EngineLoop.LoadedScene != scene; i++)
        {
            EngineLoop.Step();
        }
        EngineLoop.Step();
        Assert.Equal(scene, EngineLoop.LoadedScene);
        Assert.Same(BattleUIManager.Instance, GameObject.Find("joyStickControl").GetComponent<BattleUIManager>());
    }

    [Fact]
    public void AgreeingOnTheTitlesMiguBoardTurnsTheTitlesToggleOn()
    {
        // Back on the title later in a run: the game data is initialised already.
        TitleMain.m_isInit = false;
        NewRun();
        Scenes.Start();
        EngineLoop.RunFrames(2);
        Transform title = TitleMain.Instance.transform;
        Toggle toggle = title.Find("TitleCanvas/MainPanel/Toggle").GetComponent<Toggle>();
        toggle.isOn = false;
        title.Find("CurUi/panelBg/shopSuccess/Sure").GetComponent<Button>().onClick.Invoke();
        Assert.True(toggle.isOn);
        Assert.False(title.Find("CurUi").gameObject.activeSelf);
    }

    // A new run of the program: no level data from an earlier test (the title's Awake initialises it once).
    static void NewRun()
    {
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
