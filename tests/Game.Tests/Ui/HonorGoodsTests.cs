using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A goods cell of the honor shop: it shows the honorshop.txt goods with its goods.txt price, and its buy button
// follows the goods' unit and buy limit: a paid goods in limit goes to the SDK and ends unpaid, at its limit it
// shows the limit dialog; an honor goods is paid in honor, given and counted against the day's limit.
public class HonorGoodsTests
{
    static readonly string[] Texts = { "buyLimit/Text", "goodName", "moneyNum", "vipmoneyNum", "Tag/haveImg/haveText",
        "Tag/discount/discountText", "Tag/songboard/songnum", "nosellText", "DesText", "maxFire/maxFireText" };
    static readonly string[] Images = { "money", "moneyNum/Image", "Tag/haveImg", "Tag/discount" };
    static readonly string[] Plain = { "Tag/sellout", "Num/buyName", "Tag/nosell", "Tag/nosellGold", "Tag/double", "Tag/news",
        "Tag/hot", "Tag/limit", "Tag/return", "Tag/weixin", "Num/diamond7700", "Num/gold770000", "starPanel/z_star1",
        "starPanel/z_star2", "starPanel/z_star3", "starPanel/z_star4", "starPanel/z_star5", "starPanel/z_star6" };

    static UIHonorGoods Open() => Build(new GameObject("goods"));

    static UIHonorGoods Build(GameObject go)
    {
        go.AddComponent<Image>();
        foreach (string p in Texts) Scenes.Child(go, p).AddComponent<Text>();
        foreach (string p in Images) Scenes.Child(go, p).AddComponent<Image>();
        foreach (string p in Plain) Scenes.Child(go, p);
        foreach (string p in new[] { "goodIcon", "buy", "buy/text" }) { Scenes.Child(go, p).AddComponent<Image>(); Scenes.Child(go, p).AddComponent<Button>(); }
        return go.AddComponent<UIHonorGoods>();
    }

    static string Text(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

    [Fact]
    public void HonorGoodsShowsPriceAndBuyEndsUnpaidOrAtLimit()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();   // the player's items, as the title's set-up loads them
        GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
        Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();

        HonorGoods paid = HonorShopManager.Instance.GetGoddsList(3).First();
        int kind = paid.GoodsID;
        int boughtBefore = HonorShopManager.Instance.GetHonorShopBuyNum(kind);
        int countBefore = SaveManager.Instance.LoadSGoodById(kind).m_count;
        UIHonorGoods cell = Open();
        cell.Refesh(paid);
        Assert.Equal(paid.GoodsTypeDes + " " + paid.Name, Text(cell, "goodName"));
        Assert.Equal(goods.Instance().getFloatById(kind.ToString(), "price").ToString(), Text(cell, "moneyNum"));
        Assert.Equal(paid.GoodsTag == 2, cell.transform.Find("Tag/hot").gameObject.activeSelf);
        cell.transform.Find("buy").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(boughtBefore, (int)HonorShopManager.Instance.GetHonorShopBuyNum(kind));
        Assert.Equal(countBefore, SaveManager.Instance.LoadSGoodById(kind).m_count);

        // the pack bought once already (its limit is one): the limit dialog shows
        HonorShopManager.Instance.SaveHonorShopBuyNum(kind, 1);
        HonorShopManager.Instance.SetGoodsBuyNum();
        cell.transform.Find("buy").GetComponent<Button>().onClick.Invoke();
        GameObject shown = PopUiManager.GetInstance().CreatePopUI("common/DialogBoard");
        Assert.Equal("已经超出购买上限", Text(shown.transform, "CurUi/PanelBg/shopSuccess/buySuccessText"));
        HonorShopManager.Instance.SaveHonorShopBuyNum(kind, boughtBefore);

        HonorGoods item = HonorShopManager.Instance.GetGoddsList(2).First();
        int kits = ItemManager.instance.getItemNumById(3);
        int left = 5 - (int)item.CurBuyNumber;
        UIHonorGoods itemCell = Open();
        itemCell.Refesh(item);
        Assert.True(itemCell.transform.Find("DesText").gameObject.activeSelf);
        Assert.Equal(item.GoodsDes, Text(itemCell, "DesText"));
        Assert.Equal("今日可购次数:" + left, Text(itemCell, "buyLimit/Text"));
        CurrencyManager.Instance.SetHonor(100, 0);
        itemCell.transform.Find("buy").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0f, (float)CurrencyManager.Instance.Honor);
        Assert.Equal(kits + 1, ItemManager.instance.getItemNumById(3));
        Assert.Equal("今日可购次数:" + (left - 1), Text(itemCell, "buyLimit/Text"));
    }

    [Fact]
    public void HonorShopListsTheGoodsOfTheChosenTab()
    {
        EngineLoop.Reset();
        GameObject prefab = Resources.Load("common/UIHonorGoods") as GameObject;
        if (prefab.GetComponent<UIHonorGoods>() == null) Build(prefab);
        GlobalData.OpenHonorItem = false;
        PushManager.Instance.GetClosePointConfig("");
        GameObject go = new GameObject("UIHonorShop");
        Transform grid = Scenes.Child(go, "Stretch/Middile/ScrollRect/Grid").AddComponent<GridLayoutGroup>().transform;
        foreach (string b in new[] { "weaponButton", "itemButton" })
        {
            Scenes.Child(go, "Stretch/Down/Grid/" + b).AddComponent<Image>();
            Scenes.Child(go, "Stretch/Down/Grid/" + b).AddComponent<Button>();
            Scenes.Child(go, "Stretch/Down/Grid/" + b + "/selectImage").AddComponent<Image>();
        }
        go.AddComponent<UIHonorShop>();

        var weapons = HonorShopManager.Instance.GetGoddsList(1);
        Assert.Equal(weapons.Count, grid.childCount);
        Assert.Equal(weapons[0].GoodsTypeDes + " " + weapons[0].Name, Text(grid.GetChild(0), "goodName"));
        Assert.Equal(weapons[0].MaxFire, Text(grid.GetChild(0), "maxFire/maxFireText"));
        Assert.True(go.transform.Find("Stretch/Down/Grid/weaponButton/selectImage").gameObject.activeSelf);

        go.transform.Find("Stretch/Down/Grid/itemButton").GetComponent<Button>().onClick.Invoke();
        var items = HonorShopManager.Instance.GetGoddsList(2);
        Assert.Equal(items[0].GoodsDes, Text(grid.GetChild(0), "DesText"));
        Assert.True(go.transform.Find("Stretch/Down/Grid/itemButton/selectImage").gameObject.activeSelf);
        Assert.False(go.transform.Find("Stretch/Down/Grid/weaponButton/selectImage").gameObject.activeSelf);
        for (int i = 0; i < grid.childCount; i++) Assert.Equal(i < items.Count, grid.GetChild(i).gameObject.activeSelf);
    }
}
