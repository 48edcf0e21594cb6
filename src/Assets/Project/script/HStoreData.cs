using UnityEngine;
using static GameDefine;

public class HStoreData 
{
    public BuyManager.EN_KindType KindID; //品类ID
    public string KindName; //品类名称
    public float Price; //商品价格
    public float SalePrice; //商品优惠后价格
    public float SalePercent; //商品折扣
    public int GoodTag; //标记
}
