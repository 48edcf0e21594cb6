using CodeStage.AntiCheat.ObscuredTypes;

//枪械配件某一等级的数据（WeaponPartManager.GetPartData）
public struct ST_WEAPONPART
{
    public EN_WEAPONPART PartId;
    public ObscuredInt Level;
    public ObscuredInt Attack;
    public ObscuredFloat Addition;
    public ObscuredInt CE;
    public string IconName;
    public string PartName;
    public ObscuredFloat Success;
    public ObscuredInt NeedGold;
    public ObscuredInt NeedDiamond;
    public string CostID;
    public ObscuredInt RequsetCount;
    public ST_MATERS[] RequsetMaters;
}
