//EventName.SWAPWEAPON 的参数：0 收回武器 1 换武器
public enum EN_SwopWeaponType
{
    TakeBack = 0,
    ChangeWeapon = 1,
}
