using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVE (co-op) battle from the shipped tables, started as the PVE screen's enter starts it: mode 101 (the city,
// easy) loads pve_level_mode's scene PlayScene_pve1, whose six levels (pve_level) place their rows of the data table
// pve_level_all_1: enemy 1 at spawnPoint_1 and spawnPoint_2 on levels 1, 3 and 5, the boss 13 (the shield king) on
// levels 2, 4 and 6; level 1's rows bring the two teammates (robot 80001, type 29) at spawnPoint_3 and spawnPoint_4.
public class PveBattleTests
{
    // The battle as the PVE screen's enter leaves it once its scene has loaded, with the scene's spawn points, its boss
    // bar and mask under the battle UI, the player's places (player_obj1..2 beside the scene's player_obj0) where its
    // GameController moves him, the parts of his root, his role (from its prefab) and the covers he runs to.
    static EnemyBornManager Battle()
    {
        EngineLoop.Reset();
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // A new player's start: the title sets up the game's data (hero, guns, items) from the fresh save.
        TitleMain.m_isInit = true;
        Scenes.Start();
        EngineLoop.RunFrames(2);
        foreach (string prefab in new[] { "enemy/enemy1", "enemy/enemy13", "robot/robot1", "robot/robot2", "robot/robot3" })
        {
            BattleKit.EnemyPrefab("actor/" + prefab);
        }
        BattleKit.RolePrefab();
        // PVECanvas.EnterPVE, once the match is made.
        Assert.True(PveManager.Instance.SetCurNumberChallenges());
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pve);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        PveManager.Instance.InitializeData();
        Application.LoadLevel("loading");
        BattleKit.WaitForScene("PlayScene_pve1");
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        GameObject bornPoint = GameObject.Find("bornPoint");
        for (int i = 1; i <= 4; i++)
        {
            Scenes.Child(bornPoint, "spawnPoint_" + i).transform.position = new Vector3(i, 0f, 10f);
        }
        GameObject ui = new GameObject("BattleUI");
        GameObject.Find("joyStickControl").transform.SetParent(ui.transform);
        const string bar = "joyStickControl/BossUI/BossBlood/";
        UiKit.Build(ui, bar + "Back", bar + "Red:Slider", bar + "Org:Slider", bar + "Yel:Slider", bar + "Green:Slider", bar + "SliderCount:Text",
            bar + "BossName:Text", "Mask/MaskPanel:Image");
        ui.transform.Find("joyStickControl/BossUI").gameObject.AddComponent<BossUIMgr>();
        ui.transform.Find("Mask/MaskPanel").gameObject.AddComponent<CanvasGroup>();
        ui.transform.Find("Mask").gameObject.AddComponent<BattleUIMask>();
        for (int i = 1; i < 3; i++)
        {
            new GameObject("player_obj" + i).transform.position = new Vector3(0f, 0f, -10f * i);
        }
        BattleKit.PlayerRoot(Object.FindObjectOfType<GameController>().m_playerPrefab);
        BattleKit.Covers();
        EngineLoop.RunFrames(3);
        // The teammates' tree (PveAi) holds the state their PvePartner reads.
        foreach (EnemyModel robot in EnemyBornManager.Instance.GetPveRobots())
        {
            AiKit.Declare(robot, "m_aiState", new SharedInt());
        }
        return EnemyBornManager.Instance;
    }

    // Kills the level's rows; a boss makes its entrance first, as its tree's SetBossInit does, and its death is followed
    // by the player's run to the next level's place (ActionSceneRun shows the mask, after which the next level loads).
    static void ClearLevel(EnemyBornManager born)
    {
        CSVReader rows = born.LevelData;
        bool boss = false;
        for (int i = 0; i < rows.num(); i++)
        {
            EnemyModel enemy = born.GetEnemy(rows.get(i, "ID"));
            if (enemy.IsBoss())
            {
                boss = true;
                BehaviorTree entrance = enemy.gameObject.AddComponent<BehaviorTree>();
                AiKit.Run(entrance, AiKit.New("SetBossInit"));
                Object.DestroyImmediate(entrance);
            }
            enemy.SelfDead();
        }
        EngineLoop.RunFrames(Mathf.CeilToInt(2f / Time.deltaTime) + 5);
        if (boss && rows.get(0, "level") != GlobalLevelData.Instance.GetLevelConfigData().num().ToString())
        {
            EngineLoop.RunFrames(Mathf.CeilToInt(1f / Time.deltaTime) + 5);
        }
    }

    [Fact]
    public void TheCityEasyBattlePlacesLevelOnesFirstWaveAndTheTwoTeammates()
    {
        EnemyBornManager born = Battle();
        Assert.Equal("pve_level_all_1", GlobalLevelData.Instance.GetCurrentLevelData().LEVEL_DATA_NAME);
        Assert.Equal(2, born.GetAvtiveEnemyCount());
        List<EnemyModel> robots = born.GetPveRobots();
        Assert.Equal(2, robots.Count);
        List<RobotData> team = PveManager.Instance.PlayerTeam;
        Assert.Equal(3, team.Count);
        Assert.Equal(SaveManager.Instance.GetPlayerNetName(), (string)team[0].m_name);
        for (int i = 0; i < 2; i++)
        {
            EnemyModel enemy = born.GetEnemy((i + 1).ToString());
            Assert.Equal("1", (string)enemy.enemy_ID);
            Assert.Equal(1, (int)enemy.Wave);
            Assert.Equal(new Vector3(i + 1, 0f, 10f), enemy.transform.position);
            Assert.True(enemy.Loaded);
            EnemyModel robot = robots[i];
            Assert.Equal("80001", (string)robot.enemy_ID);
            Assert.Equal(new Vector3(i + 3, 0f, 10f), robot.transform.position);
            Assert.Same(robot.RobotData, team[i + 1]);
            Assert.Equal(2, robot.RobotData.m_items.Count);
            Assert.Equal(300f, (float)robot.RobotData.m_items[0].Item_damage_upper);
        }
    }

    // A teammate's gun: "611<nn><mode>" (nn 01..14) names its wpn_up row, whose gun 11<nn> (wpnConfig) it fires; the
    // victory board shows the same gun (the id's digits 1-4). Every draw of every mode of pve_level_mode loads one.
    [Fact]
    public void EveryGunATeammateDrawsInEachModeLoadsItsWeapon()
    {
        EnemyModel robot = Battle().GetPveRobots()[0];
        PveManager pve = PveManager.Instance;
        HashSet<string> drawn = new HashSet<string>();
        for (int mode = 0; mode < pve_level_mode.Instance().num(); mode++)
        {
            string modeId = pve_level_mode.Instance().get(mode, "ID");
            pve.m_CurCheckpoint = (PveManager.Checkpoint)(modeId[0] - '1');
            pve.m_CurDifficulty = (PveManager.Difficulty)(modeId[2] - '1');
            for (int seed = 0; seed < 500 && drawn.Count < 14 * (mode + 1); seed++)
            {
                Random.InitState(seed);
                robot.SetData(robot.enemy_ID);
                string gun = robot.RobotData.m_weaponID;
                drawn.Add(gun);
                Assert.EndsWith(modeId, gun);
                Assert.Equal(int.Parse(gun.Substring(1, 4)), (int)robot.WeaponData.wpn_ID);
                Assert.NotEqual("-1", wpnConfig.Instance().getById(gun.Substring(1, 4), "wpn_config"));
                Assert.True(robot.WeaponData.Weapon_magazine_size > 0f && robot.WeaponData.Weapon_fire_rate > 0f, gun);
            }
        }
        Assert.Equal(84, drawn.Count);
    }

    // A level without a boss ends into the next level where the player stands (PveInit); a boss's entrance and the run
    // to the next place after its death count two waves (PveWaveIndex), the last boss's death the sixth: the battle is won.
    [Fact]
    public void EachLevelLetsTheNextInAndTheThreeBossesCountSixWaves()
    {
        EnemyBornManager born = Battle();
        bool won = false;
        vp_GlobalCallback win = () => won = true;
        vp_GlobalEvent.Register(EventName.GAMESUCESS, win);
        try
        {
            int[] waves = { 0, 2, 2, 4, 4, 6 };
            for (int level = 1; level <= 6; level++)
            {
                Assert.Equal(level.ToString(), born.LevelData.get(0, "level"));
                Assert.False(won);
                EnemyModel first = born.GetEnemy(born.LevelData.get(0, "ID"));
                Assert.Equal(new Vector3(1f, 0f, 10f), first.transform.position);
                Assert.Equal(level % 2 == 0, first.IsBoss());
                ClearLevel(born);
                Assert.Equal(waves[level - 1], (int)PveManager.PveWaveIndex);
            }
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.GAMESUCESS, win);
        }
        Assert.True(won);
    }

    // The boss of level 2 killed, the player's run to the next place shows the mask, behind which level 3's rows
    // enter and the player is put at that level's place (pve_level player_pt 1: player_obj1, 10 m behind player_obj0),
    // from where he runs to his cover.
    [Fact]
    public void AfterTheBossThePlayersRunTakesHimToLevelThreesPlaceWhereItsRowsEnter()
    {
        EnemyBornManager born = Battle();
        ClearLevel(born);
        ClearLevel(born);

        Assert.Equal("3", born.LevelData.get(0, "level"));
        EnemyModel first = born.GetEnemy(born.LevelData.get(0, "ID"));
        Assert.True(first.Loaded);
        Assert.Equal(new Vector3(1f, 0f, 10f), first.transform.position);
        Vector3 place = GameObject.Find("player_obj1").transform.position;
        Assert.True(Vector3.Distance(place, GameObject.Find("Player").transform.position) < 2f);
    }

    // The battle clock (the HUD's PlayTimeCount) run out after the mode's 300 s opens the PVE end board
    // (PVE/PveEndBoard) in the scene UI on its lost side.
    [Fact]
    public void TheClockRunningOutOpensTheEndBoardsFailSide()
    {
        EnemyBornManager born = Battle();
        LevelEndKit.Prefab<PveEndBoard>("PVE/PveEndBoard", "Success", "Fail");
        GameObject clock = Scenes.Child(GameObject.Find("BattleUI"), "TimePanel/time");
        clock.AddComponent<Text>();
        clock.AddComponent<PlayTimeCount>();
        Transform boards = born.m_sceneUI.transform.Find("Canvas/resultSucess");
        for (int f = 0; f <= 310 * 30 && boards.childCount == 0; f++)
        {
            EngineLoop.Step();
        }
        PveEndBoard end = Assert.Single(boards.GetComponentsInChildren<PveEndBoard>());
        Assert.False(UiKit.Shown(end, "Success"));
        Assert.True(UiKit.Shown(end, "Fail"));
    }

    // The last level won: the player's victory opens the PVE end board on its won side, which two seconds later
    // gives way to the cleared battle's board (common/PveVictoryBoard, opened by PopUiManager); it lists the team of
    // three and gives the mode's debris (reward 101) for each boss beaten: boss_1_drop + boss_2_drop + boss_3_drop.
    [Fact]
    public void TheWonBattleShowsTheEndBoardsWonSideThenTheVictoryBoardListingTheTeamAndTheThreeBossDrops()
    {
        EnemyBornManager born = Battle();
        LevelEndKit.Prefab<PveEndBoard>("PVE/PveEndBoard", "Success", "Fail");
        GameObject prefab = UiKit.PveVictoryBoard(Resources.Load("common/PveVictoryBoard") as GameObject);
        prefab.AddComponent<Pve_victoryBoard>();
        PveManager pve = PveManager.Instance;
        pve.WpnDebrisInfo.InitCurInfo();
        int debris = pve.GetPVEDebris(101);
        Transform boards = born.m_sceneUI.transform.Find("Canvas/resultSucess");
        for (int level = 1; level <= 6; level++)
        {
            ClearLevel(born);
        }
        for (int f = 0; f < 300 && boards.childCount == 0; f++)
        {
            EngineLoop.Step();
        }
        PveEndBoard end = Assert.Single(boards.GetComponentsInChildren<PveEndBoard>());
        Assert.True(UiKit.Shown(end, "Success"));
        Assert.False(UiKit.Shown(end, "Fail"));

        EngineLoop.RunFrames(Mathf.CeilToInt(2f / Time.deltaTime) + 2);
        Assert.False(end.gameObject.activeSelf);
        Pve_victoryBoard board = System.Array.Find(Object.FindObjectsOfType<Pve_victoryBoard>(), b => b.gameObject != prefab);
        for (int i = 0; i < 3; i++)
        {
            string item = "VictoryBoard/playerGrid/playerItme" + i + "/";
            Assert.Equal((string)pve.PlayerTeam[i].m_name, UiKit.Text(board, item + "playerName"));
            Assert.True(UiKit.Shown(board, item + "rewardGrid/rewardItme2"));
        }
        Assert.Equal(debris + 1 + 2 + 3, (int)pve.GetPVEDebris(101));
        Assert.Equal(6, (int)pve.GetProgress());
    }

    // A teammate that died comes back at the boss's entrance; when it dies again it lies dead for its 10 s.
    [Fact]
    public void ATeammateBroughtBackAtTheBossEntranceWaitsItsTimeWhenItDiesAgain()
    {
        EnemyBornManager born = Battle();
        ClearLevel(born);
        EnemyModel robot = born.GetPveRobots()[0];
        Robot.PvePartner partner = robot.GetComponent<Robot.PvePartner>();
        partner.Dead();
        ClearLevel(born);
        Assert.False((bool)robot.EnemyDead);

        partner.Dead();
        EngineLoop.RunFrames(30);
        Assert.True((bool)robot.EnemyDead);
    }
}
