using UnityEngine;
using Xunit;

// The gift view lists the gifts table, describes the selected gift, and its buy button ends unpaid.
public class GiftViewTests
{
    [Fact]
    public void GiftViewListsTheGiftsAndBuyingEndsUnpaid()
    {
        EngineLoop.Reset();
        PushManager.Instance.GetClosePointConfig("");
        GameObject root = UiKit.Build(new GameObject("GiftView"), "ScrollRect/Grid/GiftItem/NameText:Text",
            "ScrollRect/Grid/GiftItem/Select", "DesNameText:Text", "DesImage:Image", "BuyButton:Button");
        root.transform.Find("ScrollRect/Grid/GiftItem").gameObject.AddComponent<UIGiftItem>();
        var view = root.AddComponent<UIGiftView>();
        Transform grid = root.transform.Find("ScrollRect/Grid");
        Assert.Equal(1 + gifts.Instance().num(), grid.childCount);
        Assert.Equal(gifts.Instance().get(1, "name"), grid.GetChild(2).Find("NameText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(gifts.Instance().get(0, "name"), UiKit.Text(view, "DesNameText"));
        Assert.True(grid.GetChild(1).Find("Select").gameObject.activeSelf);
        var kind = (BuyManager.EN_KindType)gifts.Instance().getInt(0, "goods_ID");
        UiKit.Press(view, "BuyButton");
        EngineLoop.RunFrames(5);
        Assert.False(BuyManager.GetInstance().IsHavedByKindId(kind));
        Assert.True(grid.GetChild(1).gameObject.activeSelf);
    }
}
