using UnityEngine;
using Xunit;

// The endless mode's score: each enemy death scores the enemy's points (x1.5 for a head shot) plus 20 per combo,
// at most 4000 for a non-boss; the total, head shots and best combo are kept.
public class EndlessScoreTests
{
    [Fact]
    public void EnemyDeathScoresPointsHeadShotAndComboCapped()
    {
        EngineLoop.Reset();
        EndlessCalculation calc = new GameObject("EndlessCalculation").AddComponent<EndlessCalculation>();
        int shown = -1;
        vp_GlobalCallback<EnemyModel, int, int> onShow = (m, head, score) => shown = score;
        vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.SCORE_SHOW, onShow);
        try
        {
            EnemyModel model = AiKit.Enemy(1);
            model.enemy_ID = "2";
            int head = (int)(enemy.Instance().getIntById("2", "enemy_points") * 1.5f) + 20 * 3;
            vp_GlobalEvent<int>.Send(EventName.SETSCORE, 100);
            vp_GlobalEvent<EnemyModel, int, int>.Send(EventName.ENEMYDEAD_SHOW2, model, 1, 3);
            Assert.Equal(head, shown);
            vp_GlobalEvent<EnemyModel, int, int>.Send(EventName.ENEMYDEAD_SHOW2, model, 0, 250);
            Assert.Equal(4000, shown);
            Assert.Equal(100 + head + 4000, (int)calc.TotalScore);
            Assert.Equal(1, (int)calc.HeadCount);
            Assert.Equal(250, (int)calc.ComboMax);
        }
        finally
        {
            vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.SCORE_SHOW, onShow);
        }
    }
}
