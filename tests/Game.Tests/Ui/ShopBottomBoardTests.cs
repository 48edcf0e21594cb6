using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The shop's bottom tabs (BottomBoard): the shop opens on tab 4 (tab 1 while a rebate activity is open); a tab
// click (SCOLLCLICK) or a goods location (LOCATIONGOODS) lights that tab and shows its goods list; the diamond tab
// pops the first-purchase offer until the player has bought diamonds once.
public class ShopBottomBoardTests
{
    static bool On(GameObject shop, string path) => shop.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void TabsShowTheirListsAndTheDiamondTabOffersTheFirstPurchase()
    {
        EngineLoop.Reset();
        List<int> closed = PushManager.Instance.NeedClosePoint;
        PushManager.Instance.GetClosePointConfig("");
        UDActMgr.Instance.m_openRebateList.Clear();
        (Resources.Load("common/FirstBuyDiamond") as GameObject).name = "FirstBuyOffer";
        GameObject shop = new GameObject("ShopCanvas");
        shop.SetActive(false);
        GameObject lists = Scenes.Child(shop, "allScoll");
        for (int i = 1; i <= 6; i++)
        {
            UiKit.Build(lists, "scoll" + i + ":Image", "scoll" + i + "/content:Grid");
        }
        lists.transform.Find("scoll3").gameObject.AddComponent<UnityEngine.UI.ScrollRect>();
        var scrolls = lists.AddComponent<GoodScollManager>();
        scrolls.m_types = new List<int> { 5 };
        scrolls.m_waitSellPrefab = new GameObject("WaitSell");
        Scenes.Child(shop, "bottmBg").AddComponent<Animation>();
        for (int i = 1; i <= 4; i++)
        {
            Scenes.Child(shop, "bottmBg/Board" + i);
        }
        shop.AddComponent<BottomBoard>();
        shop.SetActive(true);
        try
        {
            Assert.True(On(shop, "bottmBg/Board4"));
            Assert.True(On(shop, "allScoll/scoll4"));
            Assert.False(On(shop, "bottmBg/Board1"));
            Assert.False(On(shop, "allScoll/scoll1"));

            vp_GlobalEvent<int>.Send(EventName.SCOLLCLICK, 2);
            Assert.True(On(shop, "bottmBg/Board2"));
            Assert.True(On(shop, "allScoll/scoll2"));
            Assert.False(On(shop, "bottmBg/Board4"));
            Assert.False(On(shop, "allScoll/scoll4"));
            Assert.Null(GameObject.Find("FirstBuyOffer(Clone)"));

            vp_GlobalEvent<int, BuyManager.EN_KindType>.Send(EventName.LOCATIONGOODS, 1, BuyManager.EN_KindType.e_Null);
            Assert.True(On(shop, "bottmBg/Board1"));
            Assert.True(On(shop, "allScoll/scoll1"));
            Assert.False(On(shop, "bottmBg/Board2"));
            Assert.NotNull(GameObject.Find("FirstBuyOffer(Clone)"));

            Object.DestroyImmediate(GameObject.Find("FirstBuyOffer(Clone)"));
            SaveManager.Instance.FirstBoughtDiamond();
            vp_GlobalEvent<int>.Send(EventName.SCOLLCLICK, 1);
            Assert.Null(GameObject.Find("FirstBuyOffer(Clone)"));
        }
        finally
        {
            Object.DestroyImmediate(shop);
            PushManager.Instance.NeedClosePoint = closed;
        }
    }
}
