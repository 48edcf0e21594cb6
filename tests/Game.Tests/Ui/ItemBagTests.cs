using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The item bag: it lays the owned items out as cells (a 6x6 grid filled up with empty cells), selects the first
// of the shown tab and shows its name, description, count and price; a tab shows one kind only; the sell panel
// sells the chosen count of the selected item for its items.txt price in gold. A "where to get it" row names its
// adventure level (level.txt "N_1"), normal up to level 40 and hard after, and offers the way once it is open.
public class ItemBagTests
{
    static GameObject Cell()
    {
        GameObject cell = new GameObject("ItemSingle");
        cell.AddComponent<Image>();
        Scenes.Child(cell, "ImageSelected").AddComponent<Image>();
        Scenes.Child(cell, "Image/Text").AddComponent<Text>();
        Scenes.Child(cell, "ImageItem").AddComponent<Image>();
        cell.AddComponent<ItemSingleControl>();
        return cell;
    }

    static ItemUiControl Open()
    {
        GameObject go = new GameObject("ItemUi");
        go.SetActive(false);
        foreach (string b in new[] { "ButtonItemBuy", "ButtonItemUse", "ButtonSellShow", "ButtonItemGet" })
        {
            Scenes.Child(go, "Panel/Panel/" + b).AddComponent<Image>();
            Scenes.Child(go, "Panel/Panel/" + b).AddComponent<Button>();
        }
        foreach (string t in new[] { "TextItemName1", "TextItemDes1", "TextItemNum1", "TimedWpnTime" })
        {
            Scenes.Child(go, "Panel/Panel/PanelItemDes/" + t).AddComponent<Text>();
        }
        Scenes.Child(go, "Panel/Panel/PanelItemDes/Text");
        Scenes.Child(go, "Panel/Panel/PanelPrice/TextItemPrice1").AddComponent<Text>();
        Scenes.Child(go, "Panel/Panel/PanelItemDes/ImageItemQuality1").AddComponent<Image>();
        Scenes.Child(go, "Panel/Panel/PanelItemDes/ImageItemQuality1/ImageItem1").AddComponent<RectTransform>();
        Scenes.Child(go, "Panel/Panel/PanelItemDes/ImageItemQuality1/ImageItem1").AddComponent<Image>();
        Scenes.Child(go, "Panel/PanelItemBtm/itemTypeSelected").AddComponent<Image>();
        for (int i = 1; i <= 5; i++)
        {
            Scenes.Child(go, "Panel/PanelItemBtm/itemBtn" + i).AddComponent<Image>();
            Scenes.Child(go, "Panel/PanelItemBtm/itemBtn" + i).AddComponent<Button>();
        }
        Scenes.Child(go, "Panel/Panel/ScrollItems/PanelEmpty").AddComponent<RectTransform>();
        Scenes.Child(go, "ItemGetUi");
        GameObject sell = Scenes.Child(go, "ItemSellUi");
        foreach (string t in new[] { "TextItemPrice", "TextItemNum", "TextSellName", "TextSellNum" })
        {
            Scenes.Child(sell, t).AddComponent<Text>();
        }
        Scenes.Child(sell, "ImageSellItem").AddComponent<Image>();
        Scenes.Child(sell, "ImageSellQuality").AddComponent<Image>();
        sell.AddComponent<ItemSell>();
        ItemUiControl bag = go.AddComponent<ItemUiControl>();
        bag.m_itemPrefab = Cell();
        go.SetActive(true);
        return bag;
    }

    static string Text(Component c, string path)
    {
        return c.transform.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void ShowsItemsByTabAndSellsTheSelectedOne()
    {
        EngineLoop.Reset();
        ItemManager items = ItemManager.instance;
        items.initItems();
        items.SetItemNum(1, 3);
        items.SetItemNum(201, 5);

        ItemUiControl bag = Open();
        Transform cells = bag.transform.Find("Panel/Panel/ScrollItems/PanelEmpty");
        Assert.Equal(36, cells.childCount);
        Assert.Equal(1, items.getCurrentItemId());
        Assert.Equal("Grenade", Text(bag, "Panel/Panel/PanelItemDes/TextItemName1"));
        Assert.Equal("Blows up the enemies around its fall", Text(bag, "Panel/Panel/PanelItemDes/TextItemDes1"));
        Assert.Equal("3", Text(bag, "Panel/Panel/PanelItemDes/TextItemNum1"));
        Assert.Equal("50", Text(bag, "Panel/Panel/PanelPrice/TextItemPrice1"));

        bag.transform.Find("Panel/PanelItemBtm/itemBtn3").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        Assert.Equal(201, items.getCurrentItemId());
        Assert.Equal("Upgrade part", Text(bag, "Panel/Panel/PanelItemDes/TextItemName1"));
        Assert.Equal("5", Text(bag, "Panel/Panel/PanelItemDes/TextItemNum1"));

        vp_GlobalEvent.Send(EventName.ITEMSHOWSELL);
        ItemSell sell = bag.transform.Find("ItemSellUi").GetComponent<ItemSell>();
        Assert.True(sell.gameObject.activeSelf);
        Assert.Equal("20", Text(sell, "TextItemPrice"));
        Assert.Equal("Upgrade part", Text(sell, "TextSellName"));
        sell.changeSellNum(1);
        sell.changeSellNum(1);
        Assert.Equal("3", Text(sell, "TextSellNum"));
        Assert.Equal("60", Text(sell, "TextItemPrice"));
        sell.changeSellNum(2);
        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
        sell.sell();
        Assert.Equal(gold + 40, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal(3, items.getItemNumById(201));
        Assert.Equal("3", Text(bag, "Panel/Panel/PanelItemDes/TextItemNum1"));
    }

    static ItemSingleGet GetRow(int level)
    {
        GameObject go = new GameObject("ItemSingleGet");
        Image image = Scenes.Child(go, "ButtonGet").AddComponent<Image>();
        Scenes.Child(go, "ButtonGet").AddComponent<Button>().targetGraphic = image;
        foreach (string t in new[] { "TextGetLevelType", "TextGetLevel", "TypeText" })
        {
            Scenes.Child(go, t).AddComponent<Text>();
        }
        ItemSingleGet row = go.AddComponent<ItemSingleGet>();
        row.setlevelId(level);
        return row;
    }

    [Fact]
    public void GetRowNamesTheLevelItsModeAndWhetherItIsOpen()
    {
        EngineLoop.Reset();
        int[] states = SaveManager.Instance.ModeGroup[1].LevelStates;
        int old = states[1];
        try
        {
            states[1] = 0;
            ItemSingleGet row = GetRow(2);
            Assert.Equal("解救人质", Text(row, "TextGetLevel"));
            Assert.Equal("<color=#00ff00>[普通]</color>", Text(row, "TypeText"));
            Assert.Equal("text_item7", row.transform.Find("ButtonGet").GetComponent<Image>().sprite.name);
            states[1] = 1;
            Assert.Equal("text_item5", GetRow(2).transform.Find("ButtonGet").GetComponent<Image>().sprite.name);
            Assert.Equal("<color=#ff0000>[困难]</color>", Text(GetRow(41), "TypeText"));
        }
        finally
        {
            states[1] = old;
        }
    }
}
