using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The boss challenge's end, from the hall's single start: the boss (boss_level_all_1's enemy 13) shot down by the
// player through the damage path is the spawner's last kill, whose win (BossCLGGameMgr.GAMEWIN) opens the challenge's
// result board in the scene UI, which records a won challenge; the boss's frenzy (AcBossFrenzy in its tree, each
// costing the level's frenzy_lose) taking the last of the defence ruins it, and the board records a lost one.
public class BossChallengeEndTests
{
    static Transform Challenge(out EnemyModel boss, out PlayerData player)
    {
        TitleMain.m_isInit = false;
        BattleKit.Title();
        BattleKit.NewPlayersWeapons();
        Art();
        BattleKit.RolePrefab();
        BattleKit.FirstLoading();
        return Started(out boss, out player);
    }

    // The challenge's robots and boss, and the role's cannons, which it looks up in the boss challenge.
    internal static void Art()
    {
        for (int i = 1; i <= 3; i++)
        {
            BattleKit.EnemyPrefab("actor/robot/robot" + i);
        }
        BattleKit.EnemyHead("actor/enemy/enemy13");
        (Resources.Load("actor/player/Police_" + HeroData.GetHeroResourceId(SaveManager.Instance.LoadRole())) as GameObject).AddComponent<CannonsManager>();
    }

    // The challenge started from the hall's single start, once the boss has come in and the role is at its cover.
    internal static Transform Started(out EnemyModel boss, out PlayerData player)
    {
        string[] grid = new string[10];
        for (int i = 0; i < grid.Length; i++)
        {
            grid[i] = "DefenceIcon/bg/PowerGroup/" + i;
        }
        GameObject prefab = LevelEndKit.Prefab<BossCLGSuccessMgr>("battleui/BossCLGSuccess", grid);
        if (prefab.transform.Find("blackground3/itemslot") == null)
        {
            UiKit.Build(prefab, "Amin/resultSuccess:Image", "Amin/resultFail:Image", "DefenceIcon/Value:Text", "ExitBtn:Button", "AgainBtn:Button");
            Scenes.Child(prefab, "blackground3/itemslot").AddComponent<ItemSlot>();
        }
        UiKit.Press(BossChallengeTests.Hall().transform, "Root/RankPanel/SingleStartBTN");
        BattleKit.WaitForScene("loading");
        BattleKit.WaitForScene(GlobalLevelData.Instance.m_nextScene);
        // The game's global tree variables (an asset): the points taken by moving robots.
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        BattleKit.PlayerRoot(GameObject.Find("Player"));
        player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        // The boss the spawner names the challenge's target, once it has come in.
        EngineLoop.Step();
        boss = BossCLGGameMgr.Instance.GetTarget();
        for (int f = 0; f < 300 && !boss.Loaded; f++)
        {
            EngineLoop.Step();
        }
        // The player's role at the cover it runs to.
        for (int f = 0; f < 300 && Vector3.Distance(player.transform.position, player.m_TargetPos) > 1f; f++)
        {
            EngineLoop.Step();
        }
        return EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
    }

    [Fact]
    public void TheBossShotDownRecordsAWonChallenge()
    {
        Transform boards = Challenge(out EnemyModel boss, out PlayerData player);
        int won = PlayerPrefs.GetInt("BCLGWin", 0);
        int total = PlayerPrefs.GetInt("BCLGTotal", 0);

        BattleKit.ShootDown(player, boss);
        for (int f = 0; f < 300 && boards.childCount == 0; f++)
        {
            EngineLoop.Step();
        }

        BossCLGSuccessMgr board = Assert.Single(boards.GetComponentsInChildren<BossCLGSuccessMgr>());
        Assert.True(UiKit.Shown(board, "Amin/resultSuccess"));
        Assert.Equal(won + 1, PlayerPrefs.GetInt("BCLGWin", 0));
        Assert.Equal(total + 1, PlayerPrefs.GetInt("BCLGTotal", 0));
    }

    [Fact]
    public void TheFrenzyTakingTheLastDefenceRecordsALostChallenge()
    {
        Transform boards = Challenge(out EnemyModel boss, out _);
        int won = PlayerPrefs.GetInt("BCLGWin", 0);
        int total = PlayerPrefs.GetInt("BCLGTotal", 0);
        int defence = BossCLGGameMgr.Instance.Current_DefenceValue;

        boss.BehaviorTree.AddTask(new AcBossFrenzy());
        EngineLoop.Step();
        Assert.Equal(defence - boss_level.Instance().getIntById("1", "frenzy_lose"), (int)BossCLGGameMgr.Instance.Current_DefenceValue);
        Assert.Empty(boards.GetComponentsInChildren<BossCLGSuccessMgr>());
        for (int f = 0; f < 30 && boards.childCount == 0; f++)
        {
            EngineLoop.Step();
        }

        BossCLGSuccessMgr board = Assert.Single(boards.GetComponentsInChildren<BossCLGSuccessMgr>());
        Assert.True(UiKit.Shown(board, "Amin/resultFail"));
        Assert.Equal(won, PlayerPrefs.GetInt("BCLGWin", 0));
        Assert.Equal(total + 1, PlayerPrefs.GetInt("BCLGTotal", 0));
    }
}
