//奖励状态，值与 PowerStageState 一致：未完成、可领取、已领取
public enum EN_AWARDSTATE
{
    e_UnComplete = 0,
    e_Complete = 1,
    e_GetAward = 2,
    e_GetOver = e_GetAward,
}
