using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

// Components on an enemy: a pvp robot counts its death for the other team, stops, and comes back with full health at
// its next place 3 s later (invincible for 5 s); a healed enemy gains a share of its health up to full and shows the
// cure effect; a non-fighting role (BaseEnemy) plays its action animations by its facing; the invincible event
// shows the enemy's shield effect; blood bars go back to the pool when the game hides enemy blood.
public class EnemyLifeComponentTests
{
    [Fact]
    public void PvpRobotDeathCountsForThePlayersAndItRevivesAtItsNextPlace()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        PvpGameStatistics.ClearData();
        EnemyModel robot = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "robot");
        robot.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        robot.RobotData.m_firstSpawn = true;
        robot.RobotData.m_nextPos = new Vector3(4f, 0f, 6f);
        robot.enemy_HP = 200f;
        robot.Enemy_CurrentHp = 0f;
        Robot.PvpEnemy pvp = robot.gameObject.AddComponent<Robot.PvpEnemy>();
        int refilled = 0;
        System.Action onFull = () => refilled++;
        vp_TargetEvent.Register(robot.gameObject, EventName.FULL_ROBOT_HP, onFull);
        BehaviorTree tree = robot.GetComponent<BehaviorTree>();
        EngineLoop.Step();

        pvp.Dead();
        Assert.Equal(1, (int)PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Player));
        Assert.Equal(0, (int)PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Enemy));
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, robot.State);
        Assert.False((bool)robot.RobotData.m_firstSpawn);
        Assert.False(tree.IsRunning);
        Assert.False(robot.GetComponent<NavMeshAgent>().enabled);
        Assert.True(robot.Animator.GetCurrentAnimatorStateInfo(0).IsName("BaseLayer.Dead"));

        EngineLoop.RunFrames(92);
        Assert.Equal(200f, (float)robot.Enemy_CurrentHp);
        Assert.Equal(new Vector3(4f, 0f, 6f), robot.transform.position);
        Assert.Equal(1, refilled);
        Assert.True(tree.IsRunning);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, robot.State);
        EngineLoop.RunFrames(60);
        vp_TargetEvent.Unregister(robot.gameObject, EventName.FULL_ROBOT_HP, onFull);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Normal, robot.State);
    }

    [Fact]
    public void HealingAddsAShareOfTheHealthUpToFullAndShowsTheCureEffect()
    {
        EngineLoop.Reset();
        EnemyModel enemy = AiKit.Enemy();
        enemy.enemy_HP = 200f;
        enemy.Enemy_CurrentHp = 100f;
        GameObject prefab = new GameObject("cure");
        CureEnemy cure = enemy.gameObject.AddComponent<CureEnemy>();
        cure.m_curePrefeb = prefab;
        EngineLoop.Step();
        GameObject effect = enemy.transform.Find("cure(Clone)").gameObject;
        Assert.False(effect.activeSelf);

        vp_TargetEvent<float>.Send(enemy.gameObject, EventName.ADDENEMYHP, 0.25f);
        Assert.Equal(150f, (float)enemy.Enemy_CurrentHp);
        Assert.True(effect.activeSelf);
        vp_TargetEvent<float>.Send(enemy.gameObject, EventName.ADDENEMYHP, 0.5f);
        Assert.Equal(200f, (float)enemy.Enemy_CurrentHp);
    }

    [Fact]
    public void BaseEnemyPlaysItsActionsByFacingAndGoesBackToIdleAfterTheSwap()
    {
        EngineLoop.Reset();
        GameObject role = new GameObject("merchant");
        Animator animator = role.AddComponent<Animator>();
        BaseEnemy actor = role.AddComponent<BaseEnemy>();
        EngineLoop.Step();

        actor.RoleRun();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("RunRight"));
        Assert.Equal(GameDefine.RoleActionType.E_RunRight, actor.m_RoleActionType);
        actor.RoleCrouch();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("crouchrightforword"));
        actor.RoleReload();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("ReloadLeft"));

        actor.RoleSwapWeapon();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("SwapWeapon"));
        EngineLoop.RunFrames(6);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Empty"));

        role.transform.position = new Vector3(0f, 5f, 0f);
        Assert.False(actor.CheckIsArrived(new Vector3(1.2f, 0f, 0f)));
        Assert.True(actor.CheckIsArrived(new Vector3(0.5f, 0f, 0.5f)));
    }

    [Fact]
    public void InvincibleEventSetsTheStateAndShowsTheShieldOnlyForState1()
    {
        EngineLoop.Reset();
        EnemyModel enemy = AiKit.Enemy();
        enemy.gameObject.AddComponent(typeof(EnemyModel).Assembly.GetType("EffectOnEnemy", true));
        GameObject shield = enemy.transform.Find("wudi").gameObject;
        Assert.False(shield.activeSelf);
        vp_TargetEvent<EnemyModel, int>.Send(enemy.transform, EventName.ENEMY_EFFECT_INVICCIBLE, enemy, 1);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, enemy.State);
        Assert.True(shield.activeSelf);
        vp_TargetEvent<EnemyModel, int>.Send(enemy.transform, EventName.ENEMY_EFFECT_INVICCIBLE, enemy, 0);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Normal, enemy.State);
        Assert.False(shield.activeSelf);
    }

    [Fact]
    public void EnemyBloodBarsGoBackToThePoolWhenTheGameHidesThem()
    {
        EngineLoop.Reset();
        AiKit.Pools("EnemyBlood");
        GameObject bar = ResoucesLoading.Instance.Instantiate("EnemyBlood", new Vector3(1f, 2f, 3f));
        bar.AddComponent<HideEnemyBlood>();
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SHOWUIMASK, null);
        Assert.Equal(new Vector3(1f, 2f, 3f), bar.transform.position);
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_HIDEENEMYBLOOD, null);
        Assert.Equal(Vector3.one * -500f, bar.transform.position);
        Assert.False(PathologicalGames.PoolManager.Pools["MyGame"].IsSpawned(bar.transform));
    }
}
