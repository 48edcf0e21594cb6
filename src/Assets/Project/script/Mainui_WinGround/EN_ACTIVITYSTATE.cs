//活动条目状态
public enum EN_ACTIVITYSTATE
{
    UnBegin = 1,
    Begin = 2,
    CanGet = 3,
    GetOver = 4,
}
