//枪械配件，值即 wpn_promote_allot 表里 wpn_parts_N 的 N
public enum EN_WEAPONPART
{
    Barrel = 1,
    Magazine = 2,
    GunBody = 3,
    GunStock = 4,
    GunSight = 5,
    GunTrigger = 6,
    Grip = 7,
}
