using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The common enemy actions: animations, stop, placement, camera points, escape, new wave, self dead.
public class EnemyActionTests
{
    static bool Playing(EnemyModel e, string state)
    {
        return e.Animator.GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    [Fact]
    public void AnimationTasksPlayTheNamedOrTheSkillState()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        AiKit.Run(e, new PlayAnimByName { m_AnimName = "Base Layer.Idle" });
        Assert.True(Playing(e, "Base Layer.Idle"));
        EnemyModel f = AiKit.Enemy(1, "fade");
        Assert.Equal(TaskStatus.Success, AiKit.Run(f, new CrossFadeAnimByName { m_AnimName = "Base Layer.Run", m_TransitionTime = 0.1f }));
        Assert.True(Playing(f, "Base Layer.Run"));

        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER, "boss");
        AiKit.SetVar(boss, "m_curSkillId", "10103");
        AiKit.Run(boss, new CrossFadeAnimByParam { m_Param = "param_4" });
        string[] anims = boss_skill.Instance().getArrayById("10103", "param_4");
        Assert.Contains(anims, a => Playing(boss, "Base Layer." + a));
        EnemyModel other = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER, "other");
        AiKit.SetVar(other, "m_curSkillId", "10103");
        AiKit.Run(other, new RandomCrossFadeAnimInSkill());
        Assert.Contains(anims, a => Playing(other, a));
    }

    [Fact]
    public void AcStopAndAcSetPlacePositionTheEnemy()
    {
        EngineLoop.Reset();
        EnemyModel e = AiKit.Enemy();
        e.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        AiKit.Run(e, new AcStop());
        Assert.False(e.GetComponent<NavMeshAgent>().enabled);
        AiKit.Run(e, new AcSetPosition().With("m_target", new SharedTransform()).With("m_targetPos", (SharedVector3)new Vector3(1f, 2f, 3f)));
        Assert.Equal(new Vector3(1f, 2f, 3f), e.transform.position);
        Assert.Equal(Vector3.zero, e.transform.eulerAngles);

        EnemyModel follower = AiKit.Enemy(1, "follower");
        Transform mark = new GameObject("mark").transform;
        mark.position = new Vector3(5f, 0f, 5f);
        AiKit.Run(follower, new AcSetPosition().With("m_target", (SharedTransform)mark).With("m_targetPos", new SharedVector3()));
        Assert.Equal(mark.position, follower.transform.position);
    }

    [Fact]
    public void CamAcConfigFindsTheBossAndCameraPoints()
    {
        EngineLoop.Reset();
        GameObject bossPos = new GameObject("BossPos");
        GameObject cameraPos = new GameObject("CameraPos");
        EnemyModel boss = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER);
        SharedTransform bossTra = new SharedTransform();
        SharedTransform camTra = new SharedTransform();
        Assert.Equal(TaskStatus.Success, AiKit.Run(boss, new CamAcConfig().With("m_BossTra", bossTra).With("m_CameraTra", camTra)));
        Assert.Same(bossPos.transform, bossTra.Value);
        Assert.Same(cameraPos.transform, camTra.Value);
    }

    [Fact]
    public void EscapeSucessFailsTheLevelOnce()
    {
        EngineLoop.Reset();
        int fails = 0;
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMEFAIL_MODE, m => fails++);
        EnemyModel e = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY);
        Assert.Equal(TaskStatus.Success, AiKit.Run(e, new EscapeSucess(), 3));
        Assert.Equal(1, fails);
    }

    [Fact]
    public void IsNewWaveSucceedsOnceForEachNewWave()
    {
        EngineLoop.Reset();
        EnemyBornManager.LastWave = 1;
        EnemyModel e = AiKit.Enemy();
        AiKit.SetVar(e, "m_wave", 0);
        Task task = new IsNewWave();
        Assert.Equal(TaskStatus.Failure, AiKit.Run(e, task));
        EnemyBornManager.LastWave = 2;
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Success, task.LastStatus);
        Assert.Equal(2, AiKit.Var(e, "m_wave"));
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, task.LastStatus);
    }

    [Fact]
    public void AcSelfDeadReportsTheDeathAndUnloads()
    {
        EngineLoop.Reset();
        EnemyModel dead = null;
        vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, m => dead = m);
        EnemyModel e = AiKit.Enemy();
        e.Loaded = true;
        AiKit.Run(e, new AcSelfDead());
        Assert.Same(e, dead);
        Assert.False((bool)e.Loaded);
    }
}
