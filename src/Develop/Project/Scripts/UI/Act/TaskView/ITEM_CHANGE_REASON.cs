//物品变化原因（AddObjectManager 的 reason），值即 DataReportManager.EN_ITEMSOURCE
public static class ITEM_CHANGE_REASON
{
    public const int ACT_TASK_AWARD = 11; //ITEM_ACTIVITY 活动
}
