// Kinds of the mode components that ModeCompMag holds (ModeCompBase.GetComponentType).
public enum ModeComponentType
{
    COMP_None,
    COMP_BattleDropComp,
    COMP_BattleRandomEnemyComp
}
