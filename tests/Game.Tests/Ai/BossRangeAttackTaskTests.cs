using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// Ranged boss attacks: the spider boss marks the cover of the player's side as its target and walks to it; the
// zombie boss's hand slam shows a warning under the aim point (lower in the story), and after its delay takes its
// damage from the current skill (robots from their attack) and shows the blast at the target for a second; the
// spider lobs the skill's count of grenades at its target, from its left and right hand in turn, one interval apart.
public class BossRangeAttackTaskTests
{
    const string Enemy = "BehaviorDesigner.Runtime.Tasks.Enemy.";

    [Fact]
    public void SpiderTargetsThePlayerSideCoverAndWalksThereAtItsSpeed()
    {
        EngineLoop.Reset();
        EnemyModel player = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "player");
        player.RobotData.m_team = EnemyModel.E_TEAM.Player;
        player.transform.position = new Vector3(0f, 0f, 6f);
        List<string> guide = new List<string>();
        vp_GlobalCallback<string, string> onGuide = (kind, id) => guide.Add(kind);
        vp_GlobalEvent<string, string>.Register("GuideSystemEventName", onGuide);
        EnemyModel spider = TaskEnemyKit.Enemy("spider");
        spider.Loaded = true;
        BehaviorTree tree = spider.GetComponent<BehaviorTree>();
        tree.SetVariableValue("SetTheCover", Vector3.zero);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, AiKit.New("BehaviorDesigner.Runtime.Tasks.AICMP_SetTargetCovers")));
        tree.DisableBehavior();
        vp_GlobalEvent<string, string>.Unregister("GuideSystemEventName", onGuide);
        Assert.Equal(new Vector3(0f, 0f, 6f), AiKit.Var(tree, "SetTheCover"));
        Assert.Equal(new[] { "ShieldBossAxe" }, guide.ToArray());

        tree.EnableBehavior();
        Task walk = AiKit.New("BehaviorDesigner.Runtime.Tasks.AICMP_MoveToCovers").With("moveSpeed", 3f);
        Assert.Equal(TaskStatus.Failure, AiKit.Run(tree, walk, 30));
        Assert.InRange(spider.transform.position.z, 2.9f, 3.1f);
        EngineLoop.RunFrames(32);
        Assert.Equal(TaskStatus.Success, walk.LastStatus);
        Assert.InRange(spider.transform.position.z, 5.8f, 6.05f);
        Assert.Equal(0f, spider.transform.position.x);
    }

    [Fact]
    public void HandSlamWarnsBelowTheAimPointAndDealsTheSkillDamageAfterItsDelay()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.SHBOSSHiTBOMB, ResoucesLoading.GRENADE_WARNING_GREEN);
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(2f, 0f, 8f);
        EnemyModel boss = TaskEnemyKit.Enemy("boss");
        BehaviorTree tree = boss.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_AimTargetV", new Vector3(2f, 1f, 8f));
        tree.SetVariable("m_aimTarget", (SharedTransform)target);
        tree.SetVariableValue("m_curSkillId", "2");
        tree.SetVariableValue("m_damage", 0f);
        tree.SetVariableValue("m_radius", 3f);
        Task slam = AiKit.New(Enemy + "SetRangeDamage").With("AttackSourceByHand", true).With("m_delay", 0.5f)
            .With("m_sharedDamage", tree.GetVariable("m_damage")).With("m_sharedRadius", tree.GetVariable("m_radius"));
        AiKit.Run(tree, slam);
        tree.DisableBehavior();

        Transform pool = PathologicalGames.PoolManager.Pools["MyGame"].transform;
        Transform warning = pool.Find(ResoucesLoading.GRENADE_WARNING_GREEN);
        Transform blast = pool.Find(ResoucesLoading.SHBOSSHiTBOMB);
        Assert.True(Vector3.Distance(new Vector3(2f, 0.3f, 8f), warning.position) < 1e-4f);
        Assert.Equal(target.position, blast.position);
        Assert.False(blast.gameObject.activeSelf);
        Assert.Equal(0f, AiKit.Var(tree, "m_damage"));

        EngineLoop.RunFrames(16);
        Assert.Equal(3f, AiKit.Var(tree, "m_damage"));
        Assert.True(blast.gameObject.activeSelf);
        Assert.Equal(Vector3.one * -500f, warning.position);
        EngineLoop.RunFrames(31);
        Assert.Equal(Vector3.one * -500f, blast.position);

        EnemyModel robot = TaskEnemyKit.Enemy("robot");
        robot.enemy_type = 34;
        robot.RobotData.m_attack = 12f;
        BehaviorTree robotTree = robot.GetComponent<BehaviorTree>();
        robotTree.SetVariableValue("m_damage", 0f);
        robotTree.SetVariableValue("m_radius", 3f);
        AiKit.Run(robotTree, AiKit.New(Enemy + "SetRangeDamage").With("m_sharedDamage", robotTree.GetVariable("m_damage"))
            .With("m_sharedRadius", robotTree.GetVariable("m_radius")), 2);
        Assert.Equal(12f, AiKit.Var(robotTree, "m_damage"));
    }

    [Fact]
    public void SpiderLobsItsSkillCountOfGrenadesFromAlternateHandsOneIntervalApart()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.GRENADE_WARNING_RED);
        GameObject prefab = new GameObject(ResoucesLoading.ENEMYGRENADE);
        prefab.SetActive(false);
        prefab.AddComponent<AudioSource>();
        Scenes.Child(prefab, "core");
        Scenes.Child(prefab, "tail").AddComponent<GrenadesTail>();
        prefab.AddComponent<Grenades>();
        PathologicalGames.PoolManager.Pools["MyGame"].CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        EnemyModel spider = TaskEnemyKit.Enemy("spider");
        Transform left = Scenes.Child(spider.gameObject, "model/arm_L/hand_L").transform;
        left.position = new Vector3(-1f, 2f, 0f);
        Transform right = Scenes.Child(spider.gameObject, "model/arm_R/hand_R").transform;
        right.position = new Vector3(1f, 2f, 0f);
        BehaviorTree tree = spider.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_curSkillId", "1");
        Vector3 cover = new Vector3(0f, 0f, 8f);
        tree.SetVariableValue("SetTheCover", cover);
        Task shoot = AiKit.New("BehaviorDesigner.Runtime.Tasks.AICMP_ShootBullet").With("countName", "param_6")
            .With("timeName", "param_3");
        AiKit.Run(tree, shoot);
        tree.DisableBehavior();

        Transform pool = PathologicalGames.PoolManager.Pools["MyGame"].transform;
        List<Transform> grenades = new List<Transform>();
        foreach (Transform t in pool)
        {
            if (t.name == ResoucesLoading.ENEMYGRENADE && t.gameObject.activeSelf)
            {
                grenades.Add(t);
            }
        }
        Assert.Equal(2, grenades.Count);
        Transform first = grenades.Find(g => g.position.x < 0f), second = grenades.Find(g => g.position.x > 0f);
        Assert.True(Vector3.Distance(left.position, first.position) < 0.2f);
        Assert.True(Vector3.Distance(right.position, second.position) < 0.2f);

        EngineLoop.RunFrames(128);
        Assert.Equal(cover, first.position);
        Assert.True(Vector3.Distance(right.position, second.position) < 0.2f);
        EngineLoop.RunFrames(70);
        Assert.Equal(cover, second.position);
    }
}
