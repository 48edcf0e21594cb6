//活动任务的条件类型（活动表 cdt 类型列的值；5、8、11、12、17~22 由 UDActMgr.ReadDefault 直接读取）
public enum EN_CDTYPE
{
    KillEnemy = 1,
    HeadShoot = 2,
    Grenade = 3,
    CureBag = 4,
    UpgradeWeaponPart = 6,
    UpgradeEquip = 7,
    UpgradeWeaponStar = 9,
    CostDiamond = 10,
    joinEndless = 13,
}
