//金币消耗地点（DataReportManager.useGold 的 reason，值即 DataReportManager.EN_ITEMBUY）
public enum EN_XIAOHAODIDIAN
{
    WEAPONDOWN = 44, //DataReportManager.EN_ITEMBUY.ITEM_WEAPONUP 武器升级
}
