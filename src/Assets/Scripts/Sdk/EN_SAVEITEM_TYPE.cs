//物品来源（AddObjectManager 的 reason），值即 DataReportManager.EN_ITEMSOURCE
public static class EN_SAVEITEM_TYPE
{
    public const int GETBYMONTHCARD = 85; //ITEM_CMCCMONTHCARD 月卡活动
}
