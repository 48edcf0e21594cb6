using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The tasks that follow CoversManager's covers: zombie cover points, target index, attack check and the RPG target point.
public class CoverTaskTests
{
    [Fact]
    public void ZombieTakesTheCurrentCoverIndexAndAttacksOnlyThere()
    {
        EngineLoop.Reset();
        CoversManager covers = new GameObject("covers").AddComponent<CoversManager>();
        covers.curIndex = 2;
        EnemyModel zombie = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_NM1);
        AiKit.SetVar(zombie, "m_nextTargetIndex", 0);
        Task check = new IsCanAttack();
        zombie.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().AddTask(check);
        Assert.Equal(TaskStatus.Success, AiKit.Run(zombie, new SetNextTargetIndex()));
        Assert.Equal(TaskStatus.Failure, check.LastStatus);
        Assert.Equal(2, AiKit.Var(zombie, "m_nextTargetIndex"));
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, check.LastStatus);
    }

    [Fact]
    public void SetAiRpgTargetAimsAtTheCoverTargetAtBodyHeight()
    {
        EngineLoop.Reset();
        CoversManager covers = new GameObject("covers").AddComponent<CoversManager>();
        covers.curIndex = 1;
        EnemyModel rpg = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.RPG);
        AiKit.SetVar(rpg, "m_rpg_target", Vector3.zero);
        AiKit.SetVar(rpg, "m_rpg_target_index", 0);
        Task task = new SetAiRpgTarget();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(rpg, task));

        EnemyModel ally = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        ally.RobotData.m_team = EnemyModel.E_TEAM.Player;
        ally.transform.position = new Vector3(4f, 0f, 9f);
        Scenes.Child(ally.gameObject, "body").transform.localPosition = new Vector3(0f, 1.2f, 0f);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, task.LastStatus);
        Assert.Equal(new Vector3(4f, 1.2f, 9f), AiKit.Var(rpg, "m_rpg_target"));
        Assert.Equal(2, AiKit.Var(rpg, "m_rpg_target_index"));
    }

    static CoversManager TwoCovers()
    {
        CoversManager covers = new GameObject("covers").AddComponent<CoversManager>();
        covers.AddEndItem(new CoversManager.CoverPointEntry { targetTransform = At("cover_b", 10f), targetPosition = new Vector3(10f, 0f, 1f) });
        covers.AddEndItem(new CoversManager.CoverPointEntry { targetTransform = At("cover_a", 0f), targetPosition = new Vector3(0f, 0f, 1f) });
        return covers;
    }

    static Transform At(string name, float x)
    {
        Transform t = new GameObject(name).transform;
        t.position = new Vector3(x, 0f, 0f);
        return t;
    }

    [Fact]
    public void ZombieListsNinePointsBehindEachCoverAndGoesToTheCurrentOne()
    {
        EngineLoop.Reset();
        CoversManager covers = TwoCovers();
        EnemyModel zombie = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_NM1);
        zombie.atk_distance = 2f;
        AiKit.SetVar(zombie, "m_allBlindageTarget", new System.Collections.Generic.List<Vector3>());
        AiKit.SetVar(zombie, "m_allBlindageDic", new System.Collections.Generic.Dictionary<Vector3, Blindage>());
        Task all = new SetAiBlindageAllTarget();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(zombie, all));
        zombie.Loaded = true;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, all.LastStatus);
        System.Collections.Generic.List<Vector3> points = (System.Collections.Generic.List<Vector3>)AiKit.Var(zombie, "m_allBlindageTarget");
        Assert.Equal(18, points.Count);
        Assert.Equal(new Vector3(10f, 0f, -2f), points[0]);
        Assert.Equal(9, AiKit.Var(zombie, "m_blindCount"));
        Blindage first = ((System.Collections.Generic.Dictionary<Vector3, Blindage>)AiKit.Var(zombie, "m_allBlindageDic"))[points[9]];
        Assert.Equal("cover_a", first.name);
        Assert.Equal(1, first.blindage);

        covers.curIndex = 1;
        AiKit.SetVar(zombie, "m_nextTarget", Vector3.zero);
        AiKit.Run(zombie, new SetNextTarget());
        Assert.Equal(new Vector3(0f, 0f, 1f), AiKit.Var(zombie, "m_nextTarget"));
    }
}
