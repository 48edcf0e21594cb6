//每日领体力的时段
public enum EN_TASKENERGY
{
    Morning = 0,
    Noon = 1,
    Afternoon = 2,
}
