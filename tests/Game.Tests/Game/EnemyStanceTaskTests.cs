using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The enemy's stance tasks: idle (AcPlayIdle) and machine-gunner idle (AcPlayMachiIdle) fade to their stand and
// clear the lower mask; the RPG aim (AcPlayRpgAim) fades to "RpgAimed", clears both masks and sets a new aim sway
// m_r_aim within ±0.3. Each succeeds at once.
public class EnemyStanceTaskTests
{
    // The stand-in animator keeps the last fade of a layer: each task ends by clearing a mask ("...Empty0").
    static bool MaskCleared(EnemyModel enemy)
    {
        return enemy.Animator.GetCurrentAnimatorStateInfo(0).IsName("Empty0");
    }

    [Fact]
    public void IdleAndRpgAimFadeToTheirStatesAndSucceed()
    {
        EngineLoop.Reset();
        EnemyModel idle = TaskEnemyKit.Enemy("idle");
        Assert.Equal(TaskStatus.Success, AiKit.Run(idle, new AcPlayIdle()));
        Assert.True(MaskCleared(idle));
        EnemyModel gunner = TaskEnemyKit.Enemy("gunner");
        Assert.Equal(TaskStatus.Success, AiKit.Run(gunner, new AcPlayMachiIdle()));
        Assert.True(MaskCleared(gunner));

        EnemyModel rpg = TaskEnemyKit.Enemy("rpg");
        AiKit.SetVar(rpg, "m_r_aim", 5f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(rpg, new AcPlayRpgAim()));
        Assert.True(MaskCleared(rpg));
        float sway = (float)AiKit.Var(rpg, "m_r_aim");
        Assert.InRange(sway, -0.3f, 0.3f);
        EngineLoop.Step();
        Assert.NotEqual(sway, (float)AiKit.Var(rpg, "m_r_aim"));
    }
}
