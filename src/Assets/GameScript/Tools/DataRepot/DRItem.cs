/// <summary>
/// 道具数据接口
/// </summary>
public class DRItem
{
    public static void get(string itemId, string itemType, int count, string reason)
    {
        DCItem.get(itemId, itemType, count, reason);
    }

    public static void buy(string itemId, string itemType, int count, double virtualCurrency, string currencyType, string consumePoint)
    {
        DCItem.buy(itemId, itemType, count, virtualCurrency, currencyType, consumePoint);
    }
}
