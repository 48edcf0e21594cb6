//武器界面里的武器序号（WeaponDataManager.m_currentDataIndex）
public enum WeaponType
{
    Biandanqiang = 0,
    Duojizhanshotgun = 1,
    Rentiqiang = 2,
    Yaoskar = 3,
    Yongfenshenjideqiang = 4,
    Yuxin = 5,
    Zhuoyuan = 6,
    Penjiguang = 7,
    Tianlong = 8,
}
