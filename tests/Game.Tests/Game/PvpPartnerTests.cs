using Robot;
using UnityEngine;
using Xunit;

// A PVP team mate that dies counts one death and one kill for the enemy team, is invincible, comes back with
// full blood at its next spawn point after three seconds, and can be hit again after five.
public class PvpPartnerTests
{
    [Fact]
    public void DeadPartnerCountsTheKillAndRespawnsWithFullBlood()
    {
        EngineLoop.Reset();
        PvpGameStatistics.ClearData();
        GameObject go = new GameObject("partner");
        Scenes.Child(go, "model").AddComponent<Animator>();
        Scenes.Child(go, "head").AddComponent<HitPoint>();
        Scenes.Child(go, "body").AddComponent<BodyPoint>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        EnemyModel model = go.AddComponent<EnemyModel>();
        model.enemy_type = 1;
        model.enemyAI_ID = "1";
        model.RobotData = new RobotData();
        model.RobotData.m_team = EnemyModel.E_TEAM.Player;
        model.RobotData.m_nextPos = new Vector3(5f, 0f, 7f);
        PvpPartner partner = go.AddComponent<PvpPartner>();
        EngineLoop.Step();
        model.Enemy_CurrentHp = 0;

        partner.Dead();
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, model.State);
        Assert.Equal(1, (int)model.RobotData.m_dead);
        Assert.False((bool)model.RobotData.m_firstSpawn);
        Assert.Equal(1, (int)PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Enemy));
        Assert.Equal(0, (int)PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Player));

        EngineLoop.RunFrames(95);
        Assert.Equal((float)model.enemy_HP, (float)model.Enemy_CurrentHp);
        Assert.Equal(new Vector3(5f, 0f, 7f), go.transform.position);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, model.State);
        EngineLoop.RunFrames(60);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Normal, model.State);
        PvpGameStatistics.ClearData();
    }
}
