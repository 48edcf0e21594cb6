//游戏模式类型（E_Adventure 即 SaveManager.ModeGroup 里的冒险模式 ID，金币模式的值是 golden_mode 表的 ID）
public enum EN_MODETYPE
{
    E_Adventure = 1,
    E_Infinite = 2,
    E_Golden1 = 3,
    E_Golden2 = 4,
    E_Golden3 = 5,
    E_Golden4 = 6,
    E_Golden5 = 7,
    E_PvpAsyn = 8,
    E_Pve = 9,
    E_Pung = 10,
    E_Pvp = 11,
    E_BossChallenge = 12,
}
