using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// Warnings before an enemy's area attack: the zombie's warning UI task raises the player's alert and marks the
// landing spot for its hide time; the spider's spikes show a warning, then the spikes effect toward the target (the
// cover target, or in the story the aimed point), both gone after two seconds.
public class WarningTaskTests
{
    static TaskStatus RunOnce(EnemyModel enemy, Task task)
    {
        TaskStatus status = AiKit.Run(enemy, task);
        enemy.GetComponent<BehaviorTree>().DisableBehavior();
        return status;
    }

    [Fact]
    public void WarningUiAlertsThePlayerAndMarksTheBombSpotForItsHideTime()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        AiKit.Pools(ResoucesLoading.GRENADE_WARNING_GREEN);
        int grenade = 0, bomb = 0;
        vp_GlobalEvent.Register(EventName.GRENDALERT, () => grenade++);
        vp_GlobalEvent.Register(EventName.ZOMBIEBOME, () => bomb++);

        EnemyModel thrower = AiKit.Enemy();
        AiKit.SetVar(thrower, "m_AimTargetV", new Vector3(2f, 1f, 3f));
        Task grenadeWarn = new ACWarnningUI().With("m_IsShow", new SharedBool { Value = true }).With("m_WarnType", 0);
        Assert.Equal(TaskStatus.Success, RunOnce(thrower, grenadeWarn));
        Assert.Equal(1, grenade);
        Assert.Null(GameObject.Find(ResoucesLoading.GRENADE_WARNING_GREEN));

        EnemyModel zombie = AiKit.Enemy(1, "zombie");
        AiKit.SetVar(zombie, "m_AimTargetV", new Vector3(2f, 1f, 3f));
        Task bombWarn = new ACWarnningUI().With("m_IsShow", new SharedBool { Value = true }).With("m_WarnType", 2)
            .With("m_HideTime", new SharedFloat { Value = 1f });
        RunOnce(zombie, bombWarn);
        Assert.Equal(1, bomb);
        GameObject mark = GameObject.Find(ResoucesLoading.GRENADE_WARNING_GREEN);
        Assert.Equal(new Vector3(2f, 0.6f, 3f), mark.transform.position);
        Assert.True(mark.activeSelf);
        EngineLoop.RunFrames(32);
        Assert.False(mark.activeSelf);
    }

    [Fact]
    public void SpikesWarnFromTheSpiderThenStrikeTowardTheTarget()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        EnemyModel spider = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER);
        spider.transform.position = new Vector3(0f, 0f, 10f);
        AiKit.SetVar(spider, "SetTheCover", new Vector3(0f, 0f, 0f));
        Assert.Equal(TaskStatus.Success, RunOnce(spider, new SpikesWarnning()));
        GameObject warn = GameObject.Find("ef_King_Axe_Warn(Clone)");
        Assert.Equal(new Vector3(0f, 0.3f, 10f), warn.transform.position);
        Assert.Equal(-1f, warn.transform.forward.z, 3);

        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        EnemyModel striker = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.SPIDER, "striker");
        striker.transform.position = new Vector3(0f, 0f, 10f);
        AiKit.SetVar(striker, "SetTheCover", new Vector3(0f, 0f, 0f));
        AiKit.SetVar(striker, "m_AimTargetV", new Vector3(10f, 0f, 10f));
        AiKit.SetVar(striker, "m_curSkillId", "0");
        Assert.Equal(TaskStatus.Success, RunOnce(striker, new SpikesHit()));
        GameObject spikes = GameObject.Find("ef_Spider_dici(Clone)");
        Assert.Equal(new Vector3(0f, 0f, 10f), spikes.transform.position);
        Assert.Equal(1f, spikes.transform.forward.x, 3);
        Assert.Null(GameObject.Find("ef_M_baojun_skill01_dici(Clone)"));
        EngineLoop.RunFrames(62);
        Assert.True(warn == null);
        Assert.True(spikes == null);
    }
}
