//声望阶段：达到的波次、奖励状态（PowerStageState）和奖励 ID
public struct ST_POWERSTAGE
{
    public int m_id;
    public int m_wave;
    public int m_state;
    public int m_rewardID;
    public string m_describe;
}
