/// <summary>
/// 话费宝箱活动的数据类型（GetActiveInfoRes 中的字段号）
/// </summary>
public enum EnmActivePhoneRateBoxDataType
{
    EnmActivePhoneRateBoxDataType_turntable_info = 5,
}
