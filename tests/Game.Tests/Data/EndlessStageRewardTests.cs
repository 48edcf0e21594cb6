using UnityEngine;
using Xunit;

// The endless mode's power stages (endless_level_reward's rows) drawn again (RankManager.ResetPowerStage): each stage is
// unreached and its reward one of the reward rows its endless_reward row names (stage 1: 1-2, 2: 5-6, 3: 6-7).
public class EndlessStageRewardTests
{
    [Fact]
    public void StagesDrawTheirRewardsFromTheirRows()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SaveMaxScrollLevel("maxInfinite", 2);
        RankManager.Instance.Load();
        RankManager.Instance.GetPowerStage(1);

        RankManager.Instance.ResetPowerStage();
        ST_POWERSTAGE[] stages = RankManager.Instance.PowerStages;
        Assert.InRange(stages[0].m_rewardID, 1, 2);
        Assert.InRange(stages[1].m_rewardID, 5, 6);
        Assert.InRange(stages[2].m_rewardID, 6, 7);
        Assert.All(stages, s => Assert.Equal((int)PowerStageState.NotReach, s.m_state));
        Assert.All(stages, s => Assert.NotEmpty(RankManager.Instance.GetReward(s.m_rewardID)));
    }
}
