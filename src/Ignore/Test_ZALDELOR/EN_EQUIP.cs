//装备部位，值即装备界面按钮的索引和 EquipUIData.GetOtherInfo 的属性索引（暴击、换弹、冷却、移速、道具加成）
public enum EN_EQUIP
{
    EQUIP_GLASS = 0,
    EQUIP_GLOVE = 1,
    EQUIP_ARMOR = 2,
    EQUIP_SHOES = 3,
    EQUIP_HELMET = 4,
}
