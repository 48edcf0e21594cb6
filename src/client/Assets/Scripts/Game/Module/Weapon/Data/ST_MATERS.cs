using CodeStage.AntiCheat.ObscuredTypes;

//消耗材料：物品 ID 和数量（cost 表 obj_ID_N、obj_nub_N）
public struct ST_MATERS
{
    public ObscuredInt m_id;
    public ObscuredInt m_count;
}
