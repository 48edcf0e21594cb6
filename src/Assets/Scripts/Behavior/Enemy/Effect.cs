namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    /// <summary>
    /// boss狂暴时播放的特效
    /// </summary>
    public enum Effect
    {
        Fire,
        PoSui,
        FenChen
    }
}
