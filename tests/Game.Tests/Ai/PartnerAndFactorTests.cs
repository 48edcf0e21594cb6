using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// A pve partner robot (PvePartner) counts its death for the team, lies dead and comes back at its next place after
// 10 s (invincible for 2 s more), crouches for the boss once it stops running, and is moved by a scene run; in the
// endless mode an enemy's health and attack grow 2% for each wave past 66 (EnemyFactor).
public class PartnerAndFactorTests
{
    [Fact]
    public void PartnerRevivesAtItsNextPlaceTenSecondsAfterDying()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pve);
        PveManager.Instance.TotalDieNum = 0;
        EnemyModel partner = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "partner");
        partner.enemy_HP = 80f;
        partner.Enemy_CurrentHp = 0f;
        partner.RobotData.m_nextPos = new Vector3(2f, 0f, 3f);
        Robot.PvePartner pve = partner.gameObject.AddComponent<Robot.PvePartner>();
        BehaviorTree tree = partner.GetComponent<BehaviorTree>();

        pve.Dead();
        Assert.Equal(1, (int)PveManager.Instance.TotalDieNum);
        Assert.Equal(1, (int)partner.RobotData.m_dead);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, partner.State);
        Assert.False(tree.IsRunning);
        Assert.True(partner.Animator.GetCurrentAnimatorStateInfo(0).IsName("BaseLayer.Dead"));
        EngineLoop.RunFrames(298);
        Assert.True((bool)partner.EnemyDead);

        EngineLoop.RunFrames(3);
        Assert.False((bool)partner.EnemyDead);
        Assert.Equal(0, (int)PveManager.Instance.TotalDieNum);
        Assert.Equal(80f, (float)partner.Enemy_CurrentHp);
        Assert.Equal(new Vector3(2f, 0f, 3f), partner.transform.position);
        Assert.True(tree.IsRunning);
        EngineLoop.RunFrames(62);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Normal, partner.State);
    }

    [Fact]
    public void PartnerCrouchesForTheBossOnceItStopsRunningAndTheSceneRunMovesIt()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pve);
        EnemyModel partner = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "partner");
        partner.gameObject.AddComponent<Robot.PvePartner>();
        BehaviorTree tree = partner.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_aiState", 0);
        vp_TargetEvent<bool>.Send(partner.transform, EventName.PVE_BOSS_CROUCH, true);
        EngineLoop.RunFrames(2);
        Assert.True(tree.IsRunning);

        tree.SetVariableValue("m_aiState", 3);
        EngineLoop.Step();
        Assert.False(tree.IsRunning);
        Assert.False((bool)partner.RobotData.m_firstSpawn);
        Assert.True(partner.Animator.GetCurrentAnimatorStateInfo(0).IsName("BaseLayer.crouchrightforword"));
        vp_TargetEvent<bool>.Send(partner.transform, EventName.PVE_BOSS_CROUCH, false);
        Assert.True(tree.IsRunning);

        vp_TargetEvent<Vector3, Quaternion>.Send(partner.transform, EventName.PVE_SCENE_RUN, new Vector3(0f, 0f, 40f),
            Quaternion.Euler(0f, 90f, 0f));
        Assert.Equal(new Vector3(0f, 0f, 40f), partner.transform.position);
        Assert.True(partner.transform.forward.x > 0.99f);
        Assert.True((bool)partner.RobotData.m_firstSpawn);
        Assert.True(tree.IsRunning);
    }

    [Fact]
    public void EndlessEnemiesGrowTwoPercentForEachWavePast66()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        EnemyModel enemy = AiKit.Enemy();
        enemy.gameObject.AddComponent<EnemyFactor>();
        GlobalLevelData.Instance.SetScrollLevelCount(40);
        enemy.enemy_HP = 100f;
        enemy.enemy_atk = 10f;
        vp_TargetEvent<EnemyModel>.Send(enemy.gameObject, EventName.SET_ENEMY_OTHER_DATA, enemy);
        Assert.Equal(100f, (float)enemy.enemy_HP);

        GlobalLevelData.Instance.SetScrollLevelCount(76);
        vp_TargetEvent<EnemyModel>.Send(enemy.gameObject, EventName.SET_ENEMY_OTHER_DATA, enemy);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        Assert.Equal(120f, (float)enemy.enemy_HP, 3);
        Assert.Equal(120f, (float)enemy.Enemy_CurrentHp, 3);
        Assert.Equal(12f, (float)enemy.enemy_atk, 3);
    }
}
