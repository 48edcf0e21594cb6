using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A new player's first levels from the shipped tables: level 1 (its guide version, level_all fileo 0) gives the
// player the covers level.txt names and lets its waves in one after another; the guide's first step shows when the
// level's first enemy dies; level 1's next level loads as the next battle.
public class LevelStartTests
{
    // A player who has not played yet: no level played (saved mode 1) or story seen, the guide not started.
    static void NewPlayer()
    {
        foreach (string key in new[] { "Mode1", "step", "story_level1", "story_level2" })
        {
            PlayerPrefs.DeleteKey(key);
        }
        typeof(GuideSystem).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void LevelOneGivesThePlayerItsCoversAndLetsItsWavesInInTurn()
    {
        NewPlayer();
        EnemyBornManager born = BattleKit.Battle(1);
        BattleKit.Player();
        GameObject barrier = new GameObject("barrier");
        for (int i = 1; i <= 4; i++)
        {
            GameObject cover = Scenes.Child(barrier, "cover" + i);
            cover.transform.position = new Vector3(0f, 0f, 5f * i);
            cover.AddComponent<SceneCover>().m_tag = i;
        }
        GameObject police = new GameObject("Police");
        police.AddComponent<Animator>();
        CoversManager covers = police.AddComponent<CoversManager>();
        covers.AddSceneCovers();
        Assert.Equal(3, covers.GetPosListCount());

        Assert.Null(born.GetEnemy("1"));
        EnemyModel first = born.GetEnemy("4");
        EnemyModel second = born.GetEnemy("5");
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(2);
        Assert.True(first.Loaded);
        Assert.False(second.Loaded);
        EnemyModel winner = null;
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, e => winner = e);
        first.SelfDead();
        EngineLoop.RunFrames(2);
        Assert.True(second.Loaded);
        second.SelfDead();
        Assert.Same(second, winner);
    }

    [Fact]
    public void TheEnemiesCoversAreTheScenesAiBarriers()
    {
        NewPlayer();
        BattleKit.Battle(1);
        BattleKit.Player();
        BattleKit.Covers();
        GameObject barrierAI = new GameObject("barrierAI");
        for (int i = 1; i <= 3; i++)
        {
            GameObject cover = Scenes.Child(barrierAI, "barrierAI_" + i);
            cover.transform.position = new Vector3(2f * i, 0f, 30f);
            cover.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            cover.AddComponent<SceneCover>().m_tag = i;
        }
        GameObject police = new GameObject("Police");
        police.AddComponent<Animator>();
        CoversManager covers = police.AddComponent<CoversManager>();
        covers.AddSceneCovers();

        Assert.Equal(3, covers.GetCoverCount(EnemyModel.E_TEAM.Enemy));
        Assert.Equal(barrierAI.transform.Find("barrierAI_2").GetComponent<SceneCover>().CenterSubPoint.pos, covers.GetCoverCenterPointByIndex(1, EnemyModel.E_TEAM.Enemy));
        Assert.Equal(180f, covers.GetCoverCenterRotationByIndex(1, EnemyModel.E_TEAM.Enemy).eulerAngles.y, 3);
    }

    [Fact]
    public void TheGuidesFirstStepShowsWhenLevelOnesFirstEnemyDies()
    {
        NewPlayer();
        // The title starts the guide once a run (TitleMain.initGameData).
        EnemyBornManager born = BattleKit.Battle(1, () => GuideSystem.Instance().init());
        BattleKit.Player();
        GuideActionTests.GuidePrefab();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(2);
        Assert.False(GuideSystem.Instance().isGuideIng());

        born.GetEnemy("4").SelfDead();
        EngineLoop.RunFrames(10);
        Assert.True(GuideSystem.Instance().isGuideIng());
        Transform layer = GuideSystem.Instance().guideAction.actionUI.m_guideSystemChild;
        Assert.Equal("干得漂亮！消灭剩下的敌人", layer.Find("guideTips/systemBoard/boardText").GetComponent<Text>().text);
        GuideSystem.Instance().closeGuide();
    }

    // Level 1 played to its win, its next level's battle places each of its rows and keeps them past the pool's cull
    // delay (2 s): rows 6 and 7 take back level 1's two riflemen from the model cache, which the battle's clean-up
    // removes from their pool of one (cullAbove 1).
    [Fact]
    public void LevelOnesNextLevelLoadsAsTheNextBattleWithAllItsRows()
    {
        NewPlayer();
        EnemyBornManager born = BattleKit.Battle(1);
        BattleKit.Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(2);
        born.GetEnemy("4").SelfDead();
        EngineLoop.RunFrames(2);
        born.GetEnemy("5").SelfDead();
        StartBattleTests.StoryPrefab();
        GameObject root = new GameObject("BattleStart");
        Scenes.Child(root, "Energy/Text").AddComponent<Text>();
        root.AddComponent<StartBattle>().NextLevelBattle();
        EngineLoop.Step();
        System.Array.Find(Object.FindObjectsOfType<Button>(), b => b.name == "CloseButton").onClick.Invoke();
        BattleKit.WaitForScene("PlayScene_2");
        EngineLoop.Step();
        Assert.Equal(2, (int)GlobalLevelData.Instance.levelNum);
        Assert.Equal("PlayScene_2", EngineLoop.LoadedScene);
        EngineLoop.RunFrames(90);
        Assert.All(new[] { "2", "6", "7" }, row => Assert.True(EnemyBornManager.Instance.GetEnemy(row).gameObject));
    }
}
