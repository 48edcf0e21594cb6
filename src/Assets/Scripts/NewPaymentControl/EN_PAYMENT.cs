//付费方式：SDK 表示按 NewPayManager 当前设定取付费类型
public enum EN_PAYMENT
{
    SDK = 0,
    SMS_ADD = 1,
    SMS_MINUS = 2,
    EXCEED = 3,
}
