using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The Mid-Autumn exchange shop (AutumnShopBoard with an AutumnShopPrizeItem per good): one row per good of the
// activity the server sent (MidAutumnMag), named after the weapon or "N钻石", with its moon-cake cost; a good not
// exchanged yet can be exchanged, one saved as exchanged is greyed and off.
public class AutumnShopBoardTests
{
    static pvp.NewCollectActiveInfo.ExchangeInfo Good(int id, int type, int goodId, int num, int cake, int cost)
    {
        var good = new pvp.NewCollectActiveInfo.ExchangeInfo { id = id, rest_exchange_num = 5, total_exchange_num = 5 };
        good.goods_list.Add(new pvp.GoodsInfo { id = goodId, type = type, num = num });
        good.cost_element_list.Add(new pvp.GoodsInfo { id = cake, type = (int)GameDefine.EN_ObjectType.ObjectItem, num = cost });
        return good;
    }

    [Fact]
    public void RowsShowGoodsAndCostsAndOnlyUnexchangedGoodsCanBeTaken()
    {
        EngineLoop.Reset();
        var activity = new pvp.NewCollectActiveInfo { collect_goods_id = MidAutumnMag.Internals.GetNewCollectDropId() };
        activity.exchange_info_list.Add(Good(901, (int)GameDefine.EN_ObjectType.ObjectWeapen, 1103, 1, 8033, 5));
        activity.exchange_info_list.Add(Good(902, (int)GameDefine.EN_ObjectType.ObjectDiamond, 0, 100, 8035, 3));
        typeof(MidAutumnMag).GetMethod("SetAccumulativeinfoMidAutumn", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(MidAutumnMag.Internals, new object[] { activity });
        PlayerPrefs.DeleteKey("MidAutunm901");
        MidAutumnMag.Internals.SaveExchange(902);

        GameObject go = Build(new GameObject("AutumumPanel"), "scroll/Grid/PrizeItem/ChangeBtn:Button", "scroll/Grid/PrizeItem/PrizeObjectImg:Image",
            "scroll/Grid/PrizeItem/titleImg:Image", "scroll/Grid/PrizeItem/titleImg/NameTxt:Text", "scroll/Grid/PrizeItem/titleImg/RemainText:Text",
            "scroll/Grid/PrizeItem/RequireMoonTxt:Text", "scroll/Grid/PrizeItem/RequireMoonTxt/RequireImg:Image");
        go.transform.Find("scroll/Grid/PrizeItem").gameObject.AddComponent<AutumnShopPrizeItem>();
        go.AddComponent<AutumnShopBoard>();
        Transform grid = go.transform.Find("scroll/Grid");
        Assert.Equal(3, grid.childCount);

        Transform gun = grid.GetChild(1);
        Assert.Equal("SCAR", gun.Find("titleImg/NameTxt").GetComponent<Text>().text);
        Assert.Equal("库存充足", gun.Find("titleImg/RemainText").GetComponent<Text>().text);
        Assert.Equal("消耗：5", gun.Find("RequireMoonTxt").GetComponent<Text>().text);
        Assert.True(gun.Find("ChangeBtn").GetComponent<Button>().enabled);
        Assert.Equal(new Color(1, 1, 1), gun.Find("ChangeBtn").GetComponent<Image>().color);

        Transform diamonds = grid.GetChild(2);
        Assert.Equal("100钻石", diamonds.Find("titleImg/NameTxt").GetComponent<Text>().text);
        Assert.Equal("消耗：3", diamonds.Find("RequireMoonTxt").GetComponent<Text>().text);
        Assert.False(diamonds.Find("ChangeBtn").GetComponent<Button>().enabled);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), diamonds.Find("ChangeBtn").GetComponent<Image>().color);
        PlayerPrefs.DeleteKey("MidAutunm902");
    }
}
