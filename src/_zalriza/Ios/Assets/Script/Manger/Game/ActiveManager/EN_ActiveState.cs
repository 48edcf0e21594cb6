//活动开关状态，与服务器下发的 ActiveControlInfo.m_state 比较（1 开启 2 关闭 3 领奖）
public static class EN_ActiveState
{
    public const int 时限开启 = 1;
}
