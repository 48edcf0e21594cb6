//获得新武器提示的标题类型（NewWeaponBoard）
public enum EN_WEAPONTIPTYPE
{
    e_BuySuccess = 0,
    e_GetSuccess = 1,
}
