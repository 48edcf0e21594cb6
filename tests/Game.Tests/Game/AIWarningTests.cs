using UnityEngine;
using Xunit;

// An enemy warned that its cover is in danger (AIWarningHandler) switches its AI state to 2 after a delay between its
// AI's gap lower and upper limits (enemyAI row 1).
public class AIWarningTests
{
    [Fact]
    public void WarnedEnemyLeavesItsCoverAfterItsGap()
    {
        EngineLoop.Reset();
        EnemyModel enemy = AiKit.Enemy();
        enemy.gameObject.layer = Layers.Enemy;
        AIWarningHandler handler = enemy.gameObject.AddComponent<AIWarningHandler>();
        AiKit.SetVar(enemy, "m_aiState", 0);
        EngineLoop.Step();

        handler.HandleCoverInDanger();
        int lower = (int)(enemy.GetAiFloatValue("gap_lowerlimit") * 30f);
        int upper = (int)(enemy.GetAiFloatValue("gap_upperlimit") * 30f);
        EngineLoop.RunFrames(lower - 2);
        Assert.Equal(0, AiKit.Var(enemy, "m_aiState"));
        EngineLoop.RunFrames(upper - lower + 4);
        Assert.Equal(2, AiKit.Var(enemy, "m_aiState"));
    }
}
