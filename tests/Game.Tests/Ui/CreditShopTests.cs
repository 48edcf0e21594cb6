using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The credit (reputation) shop: it shows the saved credit and one item per creditshop row with its name and
// price; a buy with enough credit pays the price (whole credits), one without enough credit only
// pops "声望不足"; close hides the shop's canvas.
public class CreditShopTests
{
    static GameObject Item(GameObject shop)
    {
        GameObject item = Scenes.Child(shop, "Stretch/Middile/ScrollRect/Grid/UIHonorGoods");
        item.AddComponent<RectTransform>();
        item.AddComponent<Image>();
        Scenes.Child(item, "goodIcon").AddComponent<Image>();
        item.transform.Find("goodIcon").gameObject.AddComponent<Button>();
        foreach (string t in new[] { "goodName", "moneyNum", "maxFire/maxFireText" })
        {
            Scenes.Child(item, t).AddComponent<Text>();
        }
        Scenes.Child(item, "money").AddComponent<Image>();
        Scenes.Child(item, "buy").AddComponent<Button>();
        Scenes.Child(item, "Tag/haveImg").AddComponent<Image>();
        Scenes.Child(item, "Tag/haveImg/haveText").AddComponent<Text>();
        for (int i = 1; i <= 6; i++)
        {
            Scenes.Child(item, "starPanel/z_star" + i);
        }
        item.SetActive(false);
        item.AddComponent<UICreditGoods>();
        return item;
    }

    [Fact]
    public void ShopListsTheCreditGoodsAndABuyPaysCreditOrPopsTheShortage()
    {
        EngineLoop.Reset();
        GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
        if (dialog.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText") == null)
        {
            Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        }
        PushManager.Instance.GetClosePointConfig("");
        SaveManager.Instance.AddCredit(5 - SaveManager.Instance.GetCredit());
        GameObject canvas = new GameObject("CreditCanvas");
        GameObject shop = Scenes.Child(canvas, "UICreditShop");
        Scenes.Child(shop, "HonorToggle/CloseBtn").AddComponent<Button>();
        Scenes.Child(shop, "Stretch/Down/Text").AddComponent<Text>();
        Item(shop);
        shop.AddComponent<UICreditShop>();

        Assert.Equal("5", shop.transform.Find("Stretch/Down/Text").GetComponent<Text>().text);
        UICreditGoods[] goods = shop.transform.Find("Stretch/Middile/ScrollRect/Grid").GetComponentsInChildren<UICreditGoods>();
        Assert.Equal(3, goods.Length);
        Assert.Equal("First aid kit", goods[1].transform.Find("goodName").GetComponent<Text>().text);
        Assert.Equal("2", goods[1].transform.Find("moneyNum").GetComponent<Text>().text);
        Assert.False(goods[1].transform.Find("starPanel").gameObject.activeSelf);

        goods[1].transform.Find("buy").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(3, SaveManager.Instance.GetCredit());
        goods[1].transform.Find("buy").GetComponent<Button>().onClick.Invoke();
        goods[1].transform.Find("buy").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, SaveManager.Instance.GetCredit());
        Assert.Equal("声望不足，购买失败", PopUiManager.GetInstance().CreatePopUI("common/DialogBoard")
            .transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);

        shop.transform.Find("HonorToggle/CloseBtn").GetComponent<Button>().onClick.Invoke();
        Assert.False(canvas.activeSelf);
    }
}
