using CodeStage.AntiCheat.ObscuredTypes;

//无人机等级数据：升级消耗（DroneLevelManager.GetDroneLevelData）
public struct ST_DroneLevel
{
    public ObscuredInt Level;
    public ObscuredInt NeedGold;
    public ObscuredInt NeedDiamond;
    public ObscuredFloat Success;
    public ObscuredString CostID;
    public ObscuredInt RequsetCount;
    public ST_MATERS[] RequsetMaters;
}
