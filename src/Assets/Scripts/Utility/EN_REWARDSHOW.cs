//奖励弹窗的显示方式（RewardManager.ShowReward）
public enum EN_REWARDSHOW
{
    e_ShowAndGet = 0,
    e_ShowNoGet = 1,
    e_ShowPhone = 2,
}
