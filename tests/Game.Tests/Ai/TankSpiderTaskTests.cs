using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Tank and spider tasks, each run in the enemy's tree; targets come from GameModeManager.
public class TankSpiderTaskTests
{
    static EnemyModel Ally(Vector3 at)
    {
        EnemyModel ally = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        ally.RobotData.m_team = EnemyModel.E_TEAM.Player;
        ally.transform.position = at;
        return ally;
    }

    [Fact]
    public void TankSetCurSkillIdPicksASkillOutOfCooldown()
    {
        EngineLoop.Reset();
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        Dictionary<string, float> cd = new Dictionary<string, float> { { "17", 1000f }, { "18", -1f } };
        AiKit.SetVar(tank, "m_skillCdTime", cd);
        AiKit.SetVar(tank, "m_curSkillId", "0");
        Task task = AiKit.New("TankSetCurSkillId");
        Assert.Equal(TaskStatus.Success, AiKit.Run(tank, task));
        Assert.Equal("18", AiKit.Var(tank, "m_curSkillId"));
        cd["18"] = 1000f;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
        Assert.Equal("0", AiKit.Var(tank, "m_curSkillId"));
    }

    [Fact]
    public void TankSkillStatusFallsBackToTheShootState()
    {
        EngineLoop.Reset();
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        AiKit.SetVar(tank, "m_curSkillId", "10103");
        AiKit.SetVar(tank, "m_aiState", 0);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tank, new TankSetSkillStatusScript().With("m_grenadeState", 7)));
        Assert.Equal(4, AiKit.Var(tank, "m_aiState"));
    }

    [Fact]
    public void TankResetDataClearsTheStateAndDropsTheLaser()
    {
        EngineLoop.Reset();
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        Scenes.Child(tank.gameObject, "tank").AddComponent<Animation>();
        GameObject laser = new GameObject("laser");
        AiKit.SetVar(tank, "m_laser", laser);
        AiKit.SetVar(tank, "m_aiState", 5);
        AiKit.Run(tank, AiKit.New("TankResetData"));
        Assert.Equal(0, AiKit.Var(tank, "m_aiState"));
        Assert.Equal("0", AiKit.Var(tank, "m_curSkillId"));
        Assert.True(laser == null);
    }

    [Fact]
    public void TankAimScriptAimsAtThePlayerSide()
    {
        EngineLoop.Reset();
        EnemyModel ally = Ally(new Vector3(10f, 0f, 0f));
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        Scenes.Child(tank.gameObject, "foot").AddComponent<FootPoint>();
        Scenes.Child(tank.gameObject, "tank_gun");
        AiKit.Declare(tank, "m_laser", new SharedGameObject());
        Assert.Equal(TaskStatus.Success, AiKit.Run(tank, new TankAimScript()));
        Assert.Equal(ally.HitPoint.transform.position, AiKit.Var(tank, "m_rpg_target"));
        Assert.True(tank.transform.forward.x > 0f);
    }

    [Fact]
    public void SpiderGoesToThePlayerSideCoverAndFacesIt()
    {
        EngineLoop.Reset();
        EnemyModel ally = Ally(new Vector3(0f, 0f, 8f));
        EnemyModel spider = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER);
        AiKit.SetVar(spider, "m_nextTarget", Vector3.zero);
        Assert.Equal(TaskStatus.Success, AiKit.Run(spider, new SpiderSetTarget()));
        Assert.Equal(ally.transform.position, AiKit.Var(spider, "m_nextTarget"));

        EnemyModel turner = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER, "turner");
        AiKit.SetVar(turner, "SetTheCover", new Vector3(-5f, 0f, 0f));
        AiKit.Run(turner, new SpiderTurnToCover());
        Assert.True(turner.transform.forward.x < -0.9f);
    }

    [Fact]
    public void TankAnimationScriptRollsAndStopsTheWheels()
    {
        EngineLoop.Reset();
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        Animation wheel = Scenes.Child(tank.gameObject, "tank_wheel").AddComponent<Animation>();
        Scenes.Child(tank.gameObject, "tank_track").AddComponent<Animation>();
        Scenes.Child(tank.gameObject, "tank_gun").AddComponent<Animation>();
        Assert.Equal(TaskStatus.Success, AiKit.Run(tank, AiKit.New("TankAnimationScript").With("m_wheelDirection", "forward")));
        Assert.True(wheel.isPlaying);

        EnemyModel stopped = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK, "stopped");
        Animation still = Scenes.Child(stopped.gameObject, "tank_wheel").AddComponent<Animation>();
        Scenes.Child(stopped.gameObject, "tank_track").AddComponent<Animation>();
        Scenes.Child(stopped.gameObject, "tank_gun").AddComponent<Animation>();
        still.Play("forward");
        AiKit.Run(stopped, AiKit.New("TankAnimationScript").With("m_stopFlag", true));
        Assert.False(still.isPlaying);
    }

    [Fact]
    public void TankLaserAimShowsTheLaserForFourSeconds()
    {
        EngineLoop.Reset();
        Ally(new Vector3(0f, 0f, 10f));
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        Scenes.Child(tank.gameObject, "foot").AddComponent<FootPoint>();
        AiKit.Declare(tank, "m_laser", new SharedGameObject());
        Task laser = new TankLaserAim();
        AiKit.Run(tank, laser);
        GameObject shown = (GameObject)AiKit.Var(tank, "m_laser");
        Assert.True(shown != null);
        Assert.Same(tank.transform, shown.transform.parent);
        tank.GetComponent<BehaviorTree>().DisableBehavior();
        EngineLoop.RunFrames(4 * 30 + 2);
        Assert.True(AiKit.Var(tank, "m_laser") as GameObject == null);
    }

    static List<Transform> SummonEffects()
    {
        List<Transform> found = new List<Transform>();
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            if (t.name.StartsWith(ResoucesLoading.SPIDER_SUMMON_EFFECT) && t.gameObject.activeSelf && t.parent != null)
            {
                found.Add(t);
            }
        }
        return found;
    }

    [Fact]
    public void AcSummonSpidersCallsSpidersInALineInFrontOfTheBoss()
    {
        EngineLoop.Reset();
        AiKit.Pools(ResoucesLoading.SPIDER_SUMMON_EFFECT);
        SummonManager.Instance.Clear();
        SummonManager.Instance.AddPrefab("spider", "actor/enemy/enemy46");
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER);
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new AcSummonSpiders().With("_minNum", 3).With("_maxNum", 3)));
        boss.GetComponent<BehaviorTree>().DisableBehavior();
        List<Transform> effects = SummonEffects();
        Assert.Equal(3, effects.Count);
        Assert.All(effects, t => Assert.Equal(2f, t.position.z, 3));
        Assert.Contains(effects, t => Mathf.Abs(t.position.x + 1.5f) < 0.01f);
        Assert.Contains(effects, t => Mathf.Abs(t.position.x - 1.5f) < 0.01f);
        EngineLoop.RunFrames(32);
        Assert.Empty(SummonEffects());
    }
}

