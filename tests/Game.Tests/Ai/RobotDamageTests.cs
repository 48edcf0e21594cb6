using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A robot's damage handler: a hit from the player's side on its enemy-layer body takes the attack less its defence
// (at least 1), an invincible robot takes nothing, healing adds 3% of its health a second, and at zero health its
// robot component dies (the pvp robot counts the kill for the players).
public class RobotDamageTests
{
    static DamageInfo Blast(Collider body, float amount)
    {
        DamageInfo info = new DamageInfo(null, DamageInfo.DamageType.PlayerExplosion, body.transform, amount);
        info.Hit = new Hit { hit = body };
        return info;
    }

    // A pvp robot of the enemy team (health out of 100, defence) with its damage handler and an enemy-layer body, woken
    // by the engine.
    static EnemyModel Robot(float hp, float def)
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        EnemyModel robot = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "robot");
        robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        robot.Loaded = true;
        robot.enemy_HP = 100f;
        robot.Enemy_CurrentHp = hp;
        robot.Enemy_def = def;
        robot.gameObject.AddComponent<Robot.PvpEnemy>();
        robot.gameObject.AddComponent<Robot.RobotDamage>();
        GameObject bodyObject = robot.transform.Find("body").gameObject;
        bodyObject.layer = Layers.Enemy;
        bodyObject.AddComponent<BoxCollider>();
        EngineLoop.Step();
        return robot;
    }

    [Fact]
    public void HitsTakeTheAttackLessDefenceAndTheLastOneKillsTheRobot()
    {
        PvpGameStatistics.ClearData();
        EnemyModel robot = Robot(100f, 5f);
        Collider body = robot.transform.Find("body").GetComponent<Collider>();

        vp_TargetEvent<DamageInfo>.Send(robot.gameObject, EventName.DAMAGE, Blast(body, 30f));
        Assert.Equal(75f, (float)robot.Enemy_CurrentHp);
        vp_TargetEvent<DamageInfo>.Send(robot.gameObject, EventName.DAMAGE, Blast(body, 3f));
        Assert.Equal(74f, (float)robot.Enemy_CurrentHp);

        vp_TargetEvent.Send(robot.gameObject, EventName.HEALING);
        Assert.Equal(74f + 100f * 0.03f * Time.deltaTime, (float)robot.Enemy_CurrentHp, 4);

        robot.State = EnemyModel.E_ENEMY_STATE.Invincible;
        float before = robot.Enemy_CurrentHp;
        vp_TargetEvent<DamageInfo>.Send(robot.gameObject, EventName.DAMAGE, Blast(body, 50f));
        Assert.Equal(before, (float)robot.Enemy_CurrentHp);

        robot.State = EnemyModel.E_ENEMY_STATE.Normal;
        vp_TargetEvent<DamageInfo>.Send(robot.gameObject, EventName.DAMAGE, Blast(body, 500f));
        Assert.Equal(0f, (float)robot.Enemy_CurrentHp);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, robot.State);
        Assert.Equal(1, (int)PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Player));
    }

    // A crate's ground spikes under the enemy team poison its robots (3% of their health a second); the tick that takes
    // a nearly dead robot to zero kills it.
    [Fact]
    public void GroundSpikePoisonKillsARobotItTakesToZero()
    {
        var saved = new Dictionary<PvpManager.PVP_Team, List<RobotData>>(PvpManager.PvpTeamDic);
        PvpManager.PvpTeamDic.Clear();
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam] = new List<RobotData> { new RobotData { m_id = 1 } };
        EnemyModel robot = Robot(0.15f, 0f);
        robot.m_Idrobot = "1";

        new GameObject("spike").AddComponent<GroundSpike>();
        EngineLoop.RunFrames(5);
        Assert.Equal(0f, (float)robot.Enemy_CurrentHp);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, robot.State);
        PvpManager.PvpTeamDic.Clear();
        foreach (var team in saved)
        {
            PvpManager.PvpTeamDic[team.Key] = team.Value;
        }
    }
}
