using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Tasks that read the battle scene (host Scenes.Battle: EnemyBornManager with its born points and blindages, the
// battle HUD): where a spider is born, the blindage places an enemy runs to, the boss UI, the cannon's scan, and the
// vault's close-up, shown once over the player's head.
public class BattleSceneTaskTests
{
    [Fact]
    public void SpiderIsBornAtItsSpawnPointFacingAgainstItsRight()
    {
        AiKit.BattleScene();
        AiKit.Place("bornPoint", "spawnPoint_4", new Vector3(3f, 0f, 7f));
        EnemyModel spider = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER);
        spider.spawn_pos = "4";
        Assert.Equal(TaskStatus.Success, AiKit.Run(spider, new SpiderSetBornPosition()));
        Assert.Equal(new Vector3(3f, 0f, 7f), spider.transform.position);
        Assert.Equal(-1f, spider.transform.forward.x, 3);
    }

    [Fact]
    public void EnemyTakesThreePlacesPerBlindageAndRunsToAFreeOneOfTheFirst()
    {
        AiKit.BattleScene();
        for (int i = 1; i <= 3; i++)
        {
            AiKit.Place("blindage", "blindage_" + i, new Vector3(5f * (i - 1), 0f, 10f));
        }
        List<Vector3> taken = new List<Vector3> { new Vector3(0f, 0f, 9.3f), new Vector3(-1.5f, 0f, 8.5f) };
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = taken });
        EnemyModel enemy = AiKit.Enemy();
        enemy.WeaponData = new WeaponData();
        enemy.attack_pos = new[] { "1", "2", "3" };
        enemy.Loaded = true;
        AiKit.Declare(enemy, "m_allTarget", new SharedVec3List { Value = new List<Vector3>() });
        AiKit.Declare(enemy, "m_allTargetDic", new SharedDicVec3 { Value = new Dictionary<Vector3, Blindage>() });
        AiKit.SetVar(enemy, "m_aiState", 3);

        Assert.Equal(TaskStatus.Success, AiKit.Run(enemy, new SetAiAllTarget()));
        List<Vector3> all = (List<Vector3>)AiKit.Var(enemy, "m_allTarget");
        Assert.Equal(9, all.Count);
        Assert.Contains(new Vector3(10f, 0f, 9.3f), all);
        Assert.Equal(2, ((Dictionary<Vector3, Blindage>)AiKit.Var(enemy, "m_allTargetDic"))[new Vector3(6.5f, 0f, 8.5f)].point);
        Assert.Equal(new Vector3(1.5f, 0f, 8.5f), AiKit.Var(enemy, "m_lastTarget"));
        Assert.Equal(new Vector3(1.5f, 0f, 8.5f), AiKit.Var(enemy, "m_nextTarget"));
        Assert.Equal(new Vector3(1.5f, 0f, 8.5f), enemy.NextTarget);
        Assert.Equal(3, taken.Count);
        Assert.Equal(0, AiKit.Var(enemy, "m_aiState"));
    }

    [Fact]
    public void BossUiShowsAndTheVaultBarStartsFull()
    {
        AiKit.BattleScene();
        GameObject bossUi = Scenes.Child(GameObject.Find("joyStickControl"), "BossUI");
        bossUi.SetActive(false);
        GameObject blood = Scenes.Child(bossUi, "BossBlood");
        Scenes.Child(blood, "bg");
        List<Slider> bars = new List<Slider>();
        foreach (string bar in new[] { "red", "orange", "yellow", "green" })
        {
            bars.Add(Scenes.Child(blood, bar).AddComponent<Slider>());
        }
        Text count = Scenes.Child(blood, "SliderCount").AddComponent<Text>();
        Text name = Scenes.Child(blood, "BossName").AddComponent<Text>();
        bossUi.AddComponent<BossUIMgr>();
        EnemyModel vault = AiKit.Enemy();
        vault.enemy_HP = 800f;

        Assert.Equal(TaskStatus.Success, AiKit.Run(vault, new AcActiveBossUI()));
        Assert.True(bossUi.activeSelf);
        Assert.Equal(TaskStatus.Success, AiKit.Run(vault, new FortressInitScript()));
        Assert.Equal("金库", name.text);
        Assert.Equal("*3", count.text);
        Assert.Equal(800f, BattleUIManager.Instance.BossUIMgr.KingBlood.Max);
        Assert.All(bars, b => Assert.Equal(25f, b.value));
    }

    [Fact]
    public void CannonScanFailsAndTheTurretStaysWhileNoEnemyIsAlive()
    {
        AiKit.BattleScene();
        GameObject go = new GameObject("cannon");
        Transform turret = Scenes.Child(go, "m010_cannon/up").transform;
        go.AddComponent<BehaviorTree>();
        go.AddComponent<Cannon>();
        turret.localRotation = Quaternion.Euler(0f, 30f, 0f);
        BehaviorTree tree = go.GetComponent<BehaviorTree>();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(tree, new AcScan()));
        Assert.Null(go.GetComponent<Cannon>().m_scanTarget);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcCannonAct().With("m_actType", (int)GameDefine.CannonState.S_Scan)));
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcCannonAim()));
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcCannonFire()));
        Assert.Equal(30f, turret.localEulerAngles.y, 3);
    }

    [Fact]
    public void VaultCloseUpShowsTheGoalOnceAndGivesTheUiBack()
    {
        GameObject root = AiKit.BattleScene();
        root.transform.position = new Vector3(0f, 1f, -5f);
        GameObject prefab = Resources.Load<GameObject>("actor/common/Feature");
        Scenes.Child(prefab, "featureCamera").AddComponent<Camera>();
        Scenes.Child(prefab, "featureCanvas/featureText").AddComponent<Text>();
        prefab.AddComponent<FeatureUI>();
        GameObject sceneUi = GameObject.Find("sceneUI");
        bool crouch = false;
        vp_GlobalEvent<bool>.Register(EventName.CROUCH, on => crouch = on);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("IsFortressFeature", true);
        EnemyModel vault = AiKit.Enemy();
        vault.transform.position = new Vector3(0f, 0f, 20f);

        Assert.Equal(TaskStatus.Success, AiKit.Run(vault, new FortressCloseScript()));
        vault.GetComponent<BehaviorTree>().DisableBehavior();
        Assert.False(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("IsFortressFeature", true));
        FeatureUI feature = Object.FindObjectOfType<FeatureUI>();
        Assert.Equal(new Vector3(0f, 3f, -5f), feature.transform.position);
        Text text = feature.transform.Find("featureCanvas/featureText").GetComponent<Text>();
        EngineLoop.RunFrames(30);
        Assert.Equal(15f, feature.transform.Find("featureCamera").GetComponent<Camera>().fieldOfView);
        Assert.True(text.gameObject.activeSelf);
        Assert.Equal("破坏金库， 炸毁基地", text.text);
        Assert.False(sceneUi.activeSelf);
        EngineLoop.RunFrames(60);
        Assert.True(crouch);
        Assert.False(text.gameObject.activeSelf);
        EngineLoop.RunFrames(30);
        Assert.True(sceneUi.activeSelf);
        Assert.True(feature == null);
    }
}
