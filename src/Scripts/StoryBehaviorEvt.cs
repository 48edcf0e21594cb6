public class StoryBehaviorEvt
{
    /// <summary>
    /// 行为树变量m_aiState的取值
    /// </summary>
    public enum AI_STATE
    {
        DIE = 4
    }
}
