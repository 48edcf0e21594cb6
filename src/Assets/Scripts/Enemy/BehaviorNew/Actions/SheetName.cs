namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    /// <summary>
    /// GetValueFromSheet读取的表
    /// </summary>
    public enum SheetName
    {
        EnemyAI,
        Skill
    }
}
