//EquipUIData.GetOtherInfo 的数据类型：0 基础、1 当前级、2 下一级、3 满级
public enum EN_EQUIP_OPTION
{
    CURPER = 0,
    CURVALUE = 1,
    NEXTVALUE = 2,
    NEXTPER = 3,
}
