//声望阶段奖励状态（ST_POWERSTAGE.m_state）
public enum PowerStageState
{
    NotReach = 0,
    CanGet = 1,
    Geted = 2,
}
