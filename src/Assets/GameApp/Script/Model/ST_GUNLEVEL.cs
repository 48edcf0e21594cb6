using CodeStage.AntiCheat.ObscuredTypes;

//枪械等级数据：该等级增加的属性和升级消耗（GunLevelManager.GetGunLevelData）
public struct ST_GUNLEVEL
{
    public ObscuredInt Level;
    public ObscuredInt CE;
    public ObscuredInt Attack;
    public ObscuredFloat Penetrate;
    public ObscuredFloat Crit;
    public ObscuredFloat Fire_rate;
    public ObscuredFloat Magazine_size;
    public ObscuredFloat Reload_speed;
    public ObscuredFloat Accuracy;
    public ObscuredFloat Recoil;
    public ObscuredInt NeedGold;
    public ObscuredInt NeedDiamond;
    public ObscuredFloat Success;
    public string CostID;
    public ObscuredInt RequsetCount;
    public ST_MATERS[] RequsetMaters;
}
