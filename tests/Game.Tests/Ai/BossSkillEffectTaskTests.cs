using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Boss skills that leave an object in the scene: the zombie boss's storm (warning after param_2 s, storm after
// param_3 s more, lasting param_4 s, only with a player-side target, none if the target is gone at the warning), and
// the cowboy's fire bomb, held in his hand, thrown at the rpg target in the skill's flight time (param_3) and burning
// the ground where it lands; the challenge boss's crazy turn: dust rises at the third zone, then its storm (skill
// 4105) starts from it toward the player.
public class BossSkillEffectTaskTests
{
    static GameObject PoolPrefab(string name, params System.Type[] components)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        Scenes.Child(prefab, "core");
        foreach (System.Type type in components)
        {
            prefab.AddComponent(type);
        }
        PathologicalGames.PoolManager.Pools["MyGame"].CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        return prefab;
    }

    // A zombie boss in an adventure about to cast its storm (skill 10301), the storm and its blow in the pool.
    static EnemyModel StormBoss()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools("ef_M_zombie_boss1@storm");
        PoolPrefab("Storm", typeof(AudioSource), typeof(StormSkill));
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1);
        AiKit.SetVar(boss, "m_curSkillId", "10301");
        AiKit.SetVar(boss, "m_AimTargetV", Vector3.zero);
        return boss;
    }

    [Fact]
    public void StormWarnsThenBlowsOnTheBossAndEnds()
    {
        EnemyModel boss = StormBoss();
        boss.transform.position = new Vector3(0f, 0f, 10f);
        Task task = new AcPlayStormSkill();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(boss, task));

        EnemyModel player = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        player.RobotData.m_team = EnemyModel.E_TEAM.Player;
        player.transform.position = new Vector3(4f, 0f, 0f);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, task.LastStatus);
        boss.GetComponent<BehaviorTree>().DisableBehavior();
        GameObject storm = GameObject.Find("Storm");
        Assert.Equal(boss.HitPoint.transform.position, storm.transform.position);
        EngineLoop.RunFrames(47);
        Assert.Equal(new Vector3(4f, 0f, 0f), AiKit.Var(boss, "m_AimTargetV"));
        Assert.Null(GameObject.Find("ef_M_zombie_boss1@storm"));
        EngineLoop.RunFrames(46);
        GameObject blow = GameObject.Find("ef_M_zombie_boss1@storm");
        Assert.Same(boss.HitPoint.transform, blow.transform.parent);
        EngineLoop.RunFrames(200);
        Assert.True(blow.activeSelf);
        EngineLoop.RunFrames(20);
        Assert.False(blow.activeSelf);
        Assert.False(storm.activeSelf);
    }

    // The storm's target gone when its warning comes (the only player-side robot removed): it warns of nothing and
    // never blows, and nothing fails.
    [Fact]
    public void StormWhoseTargetIsGoneAtTheWarningNeverBlows()
    {
        EnemyModel boss = StormBoss();
        EnemyModel player = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        player.RobotData.m_team = EnemyModel.E_TEAM.Player;
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new AcPlayStormSkill()));
        boss.GetComponent<BehaviorTree>().DisableBehavior();
        Object.DestroyImmediate(player.gameObject);
        int errors = 0;
        Application.LogCallback log = (text, stack, type) => errors += type == LogType.Error || type == LogType.Exception ? 1 : 0;
        Application.logMessageReceived += log;
        try
        {
            EngineLoop.RunFrames(200);
        }
        finally
        {
            Application.logMessageReceived -= log;
        }
        Assert.Equal(0, errors);
        Assert.Null(GameObject.Find("ef_M_zombie_boss1@storm"));
    }

    [Fact]
    public void CowboyThrowsTheFireBombFromHisHandAndTheGroundBurns()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        AiKit.Pools(ResoucesLoading.ENEMYFIREGROUND);
        PoolPrefab(ResoucesLoading.ENEMYFIREBOMB, typeof(AudioSource), typeof(FireBomb));
        EnemyModel cowboy = AiKit.Enemy();
        Transform hand = Scenes.Child(cowboy.gameObject, "Bip001/Bip001 R Hand").transform;
        hand.position = new Vector3(1f, 1.5f, 0f);
        Vector3 target = new Vector3(0f, 0f, 8f);
        AiKit.SetVar(cowboy, "m_curSkillId", "1");
        AiKit.SetVar(cowboy, "m_rpg_target", target);
        BehaviorTree tree = cowboy.GetComponent<BehaviorTree>();
        AiKit.Run(tree, new AcCreateFireBomb().With("m_itemParam", "param_6").With("m_param", "param_3"));
        Assert.Same(hand, cowboy.m_FireBomb.transform.parent);
        Assert.Equal(hand.position, cowboy.m_FireBomb.transform.position);

        Assert.Equal(TaskStatus.Success, AiKit.Run(tree, new AcFireFireBomb()));
        tree.DisableBehavior();
        GameObject bomb = cowboy.m_FireBomb;
        EngineLoop.RunFrames(70);
        Assert.Null(GameObject.Find(ResoucesLoading.ENEMYFIREGROUND));
        EngineLoop.RunFrames(8);
        Assert.Equal(target, bomb.transform.position);
        Assert.Equal(target, GameObject.Find(ResoucesLoading.ENEMYFIREGROUND).transform.position);
        Assert.False(bomb.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void CrazyBossRaisesDustAtTheLastZoneThenSendsItsStormAtThePlayer()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_BossChallenge);
        AiKit.Pools(ResoucesLoading.SHBOSSHiTBOMB, "ef_dunwang@slash_1");
        PoolPrefab("Storm", typeof(AudioSource), typeof(StormSkill));
        new GameObject("hud").AddComponent<BattleUIManager>();
        BossCLGSceneMgr scene = new GameObject("BossCLGScene").AddComponent<BossCLGSceneMgr>();
        scene.m_Zone = new System.Collections.Generic.List<GameObject> { new GameObject("z1"), new GameObject("z2"), new GameObject("z3") };
        Scenes.Child(scene.m_Zone[2], "crazy").transform.position = new Vector3(20f, 0f, 15f);
        EnemyModel player = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        player.RobotData.m_team = EnemyModel.E_TEAM.Player;
        player.transform.position = new Vector3(0f, 0f, -5f);
        EnemyModel boss = AiKit.Enemy();
        boss.transform.position = new Vector3(0f, 0f, 12f);
        AiKit.SetVar(boss, "m_AimTargetV", Vector3.zero);
        AiKit.Run(boss, new ACBossCrazy());
        boss.GetComponent<BehaviorTree>().DisableBehavior();
        Transform pool = PathologicalGames.PoolManager.Pools["MyGame"].transform;
        bool Shown(string name, Vector3 at) => pool.Cast<Transform>().Any(t => t.name == name && t.position == at);

        EngineLoop.RunFrames(50);
        Assert.False(Shown(ResoucesLoading.SHBOSSHiTBOMB, new Vector3(20f, 0f, 15f)));
        EngineLoop.RunFrames(5);
        Assert.True(Shown(ResoucesLoading.SHBOSSHiTBOMB, new Vector3(20f, 0f, 15f)));
        Assert.Null(GameObject.Find("Storm"));
        EngineLoop.RunFrames(25);
        Assert.Equal(boss.HitPoint.transform.position, GameObject.Find("Storm").transform.position);
        Assert.Equal(player.transform.position, AiKit.Var(boss, "m_AimTargetV"));
        Assert.True(Shown("ef_dunwang@slash_1", boss.transform.position));
    }
}
