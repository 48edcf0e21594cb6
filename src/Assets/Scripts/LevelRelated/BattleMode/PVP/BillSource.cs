// Reasons of a currency change, passed as the int reason of CurrencyManager.
public static class BillSource
{
    public const int SOURCE_COMMON = 0;
}
