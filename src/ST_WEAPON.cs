using CodeStage.AntiCheat.ObscuredTypes;

//枪械属性（wpn_star 星级数据，与枪械等级、配件数据相加后即枪械当前属性）
public struct ST_WEAPON
{
    public string ID;
    public ObscuredInt Star;
    public ObscuredInt Type;
    public string TypeName;
    public string Name;
    public ObscuredInt Show;
    public ObscuredInt NeedDiamond;
    public ObscuredInt NeedGold;
    public string CostID;
    public string IconName;
    public string PicName;
    public ObscuredInt ShopID;
    public string Introduce;
    public ObscuredInt HighestStar;
    public ObscuredInt HighestLevel;
    public string Model;
    public string TextureName;

    public ObscuredInt CE;
    public ObscuredInt Attack;
    public ObscuredFloat Penetrate;
    public ObscuredFloat Crit;
    public ObscuredFloat FireRate;
    public ObscuredFloat MagazineSize;
    public ObscuredFloat ReloadSpeed;
    public ObscuredFloat Accuracy;
    public ObscuredFloat Recoil;

    //升星消耗
    public ObscuredInt m_needGold;
    public ObscuredInt m_needDiamond;
    public string m_costID;
    public ObscuredInt m_reqestCount;
    public ST_MATERS[] m_requestMaters;

    //突破消耗
    public bool m_loadBreak;
    public string m_breakID;
    public ObscuredInt m_breakCount;
    public ObscuredInt m_breakGold;
    public ObscuredInt m_breakDiamond;
    public ST_MATERS[] m_breakMaters;
}
