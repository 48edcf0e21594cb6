using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop's pages: opening the discount shop shows only the diamond list and tells the page arrows which list is
// current; the arrows reset that list to its first page, hide when it has one page, and otherwise page right by
// 1280 units, locked while the list moves, then enabled as the page number allows.
public class ShopPagesTests
{
    [Fact]
    public void DiscountShopShowsTheDiamondListAndTheArrowsPageIt()
    {
        EngineLoop.Reset();
        List<int> closed = PushManager.Instance.NeedClosePoint;
        PushManager.Instance.GetClosePointConfig("");
        GameObject shop = new GameObject("ShopCanvas");
        GameObject lists = Scenes.Child(shop, "allScoll");
        for (int i = 1; i <= 6; i++)
        {
            UiKit.Build(lists, "scoll" + i + ":Image", "scoll" + i + "/content:Grid");
        }
        lists.transform.Find("scoll3").gameObject.AddComponent<ScrollRect>();
        GameObject arrows = UiKit.Build(Scenes.Child(shop, "dragEvent"), "shopLeftButton:Button", "shopRightButton:Button");
        var drag = arrows.AddComponent<DragEvent>();
        lists.SetActive(false);
        var scrolls = lists.AddComponent<GoodScollManager>();
        scrolls.m_types = new List<int> { 5, 6 };
        scrolls.m_waitSellPrefab = new GameObject("WaitSell");
        lists.SetActive(true);
        Assert.Equal(1, lists.transform.Find("scoll2/content").childCount);

        GameObject page = new GameObject("DiscountShop");
        page.SetActive(false);
        page.AddComponent<UIDiscountShop>().m_son = scrolls;
        page.SetActive(true);
        Assert.True(lists.transform.Find("scoll1").gameObject.activeSelf);
        for (int i = 2; i <= 6; i++)
        {
            Assert.False(lists.transform.Find("scoll" + i).gameObject.activeSelf);
        }
        Transform content = lists.transform.Find("scoll1/content");
        Assert.Equal(new Vector3(-640, 20, 0), content.localPosition);
        Button left = arrows.transform.Find("shopLeftButton").GetComponent<Button>();
        Button right = arrows.transform.Find("shopRightButton").GetComponent<Button>();
        Assert.False(left.gameObject.activeSelf);
        Assert.False(right.gameObject.activeSelf);

        drag.SetCurrentContentMaxPage(3);
        scrolls.ShowCurrentScoll(GameDefine.EN_GoodType.GoodDiamond);
        Assert.True(right.gameObject.activeSelf);
        Assert.False(left.interactable);
        Assert.True(right.interactable);
        drag.rightButtonClick();
        Assert.False(right.interactable);
        Assert.Equal(2, drag.GetCurrentContentPage());
        EngineLoop.RunFrames(30);
        Assert.Equal(-640 - 1280, content.localPosition.x, 3);
        Assert.True(left.interactable);
        Assert.True(right.interactable);
        Object.DestroyImmediate(shop);
        Object.DestroyImmediate(page);
        PushManager.Instance.NeedClosePoint = closed;
    }
}
