using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Attacks and alerts: the shield zombie's hand, the robot's rocket, the rocket alert, the UAV item, the helicopter reset.
public class AttackTaskTests
{
    [Fact]
    public void SetZombieAttackShowsTheHandAttackAfterItsDelay()
    {
        EngineLoop.Reset();
        int hand = -1;
        EnemyModel attacker = null;
        vp_GlobalEvent<EnemyModel, int, bool>.Register(EventName.SHOW_ZOMBIE_ATTACK, (m, h, show) => { attacker = m; hand = h; });
        EnemyModel zombie = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_SHEILD);
        Task task = AiKit.New("SetZombieAttack").With("m_hand", 2).With("m_delay", 0.5f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(zombie, task));
        zombie.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().DisableBehavior();
        Assert.Equal(-1, hand);
        EngineLoop.RunFrames(16);
        Assert.Equal(2, hand);
        Assert.Same(zombie, attacker);
    }

    [Fact]
    public void AcRocketFireSpendsARobotRocketAndFires()
    {
        EngineLoop.Reset();
        EnemyModel robot = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT);
        robot.RpgGun = new GameObject("rpg").AddComponent<RPGGun>();
        robot.RobotData.m_rpgCount = 3;
        AiKit.SetVar(robot, "m_rpgCount", 3);
        AiKit.SetVar(robot, "m_rpg_target", new Vector3(0f, 0f, 5f));
        Assert.Equal(TaskStatus.Success, AiKit.Run(robot, new AcRocketFire()));
        Assert.Equal(2, AiKit.Var(robot, "m_rpgCount"));
        Assert.Equal(2, (int)robot.RobotData.m_rpgCount);
        Assert.True(robot.RpgGun.m_IsRPGFireOut);
    }

    [Fact]
    public void AcAlertWarnsOfRocketsOnlyForRocketEnemies()
    {
        EngineLoop.Reset();
        int alerts = 0;
        vp_GlobalEvent.Register(EventName.RPGALERT, () => alerts++);
        Assert.Equal(TaskStatus.Success, AiKit.Run(AiKit.Enemy(1, "rifle"), new AcAlert()));
        Assert.Equal(0, alerts);
        AiKit.Run(AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK, "tank"), new AcAlert());
        Assert.Equal(1, alerts);
    }

    [Fact]
    public void AcUseItemFailsWithoutAUsableItem()
    {
        EngineLoop.Reset();
        EnemyModel uav = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.UAV);
        uav.enemy_ID = "1";
        Assert.NotEqual(402, uav.GetItemValue());
        Assert.NotEqual(403, uav.GetItemValue());
        Assert.Equal(TaskStatus.Failure, AiKit.Run(uav, new AcUseItem()));
    }

    [Fact]
    public void ResetHelicopterDataClearsTheCooldownsAndDrawsTheAimOffset()
    {
        EngineLoop.Reset();
        EnemyModel heli = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.HELICOPTER);
        Scenes.Child(heli.gameObject, "helicopter").AddComponent<AudioSource>();
        AiKit.SetVar(heli, "m_skillCdTime", new System.Collections.Generic.Dictionary<string, float> { { "1", 5f } });
        AiKit.SetVar(heli, "m_r_aim", 9f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(heli, new ResetHelicopterData()));
        Assert.Empty((System.Collections.Generic.Dictionary<string, float>)AiKit.Var(heli, "m_skillCdTime"));
        Assert.InRange((float)AiKit.Var(heli, "m_r_aim"), -0.3f, 0.3f);
    }
}
