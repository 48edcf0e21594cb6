/// <summary>
/// Pairs a shop good's data with an integer sort key.
/// </summary>
public class UGoodData
{

    public int sortID;
    public ShopManager.GoodInfor data;
}
