/// <summary>
/// 敌人特效表的一行：特效Id和资源路径
/// </summary>
internal class EnemyEffectItem
{
    public string Id;
    public string Path;
}
