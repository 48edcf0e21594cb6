//敌人选择攻击目标的方式（GameModeManager.GetEnemyTarget）
public enum TARGET_TYPE
{
    NEAREST = 0,
    FORCAST = 1,
}
