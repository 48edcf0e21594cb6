//活动条目状态
public enum EN_ACTIVITYSTATE
{
    UnBegin = 0,
    Begin = 1,
    CanGet = 2,
    GetOver = 3,
}
