using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Gun debris: the board lists the manager's debris, an item's sell button opens the sell panel for it;
// the first server list puts the composable debris first and drops abandoned and unknown ones; the success board shows the stars.
public class WeaponCompositionTests
{
    // A prefab is an asset: it sits under an inactive holder so it is never woken itself.
    static GameObject ItemPrefab()
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        GameObject item = UiKit.Build(Scenes.Child(holder, "Item"), "Name:Text", "Progress:Text", "Quality:Text", "ItemBG/ItemImage:Image",
            "Congzu", "Insufficient", "select", "noCPS", "CPSButton:Button", "SellButton:Button", "have");
        item.AddComponent<Image>();
        item.AddComponent<Button>();
        item.AddComponent<WeaponCompositionItem>();
        return item;
    }

    static WeaponCompositionBoard OpenBoard()
    {
        GameObject canvas = new GameObject("DebrisCanvas");
        GameObject root = UiKit.Build(Scenes.Child(canvas, "Board"), "ContentBG/ScrollRect/Grid:Grid", "SellButton:Button",
            "CloseButton:Button", "PlunderButton:Button", "PlunderNumText:Text");
        const string s = "UISell/Panel/";
        GameObject sell = UiKit.Build(root, s + "TitleBg/Title:Text", s + "Panel/TextSellName:Text", s + "Panel/TextItemNum:Text",
            s + "Panel/Panel/Image/TextSellNum:Text", s + "Panel/Panel/Price/TextItemPrice:Text", s + "Panel/ImageSellQuality/ImageSellItem:Image",
            s + "Panel/ImageSellQuality:Image", s + "Panel/Panel/Price/Image:Image", s + "Panel/Panel/Image/ButtonSellAdd:Button",
            s + "Panel/Panel/Image/ButtonSellDec:Button", s + "Panel/Panel/ButtonSellMax:Button", s + "Panel/ButtonSell:Button",
            s + "TitleBg/Close:Button").transform.Find("UISell").gameObject;
        sell.SetActive(false);
        sell.AddComponent<UISell>();
        root.SetActive(false);
        MainFunc.m_currentMenu = canvas;
        var board = root.AddComponent<WeaponCompositionBoard>();
        board.Item = ItemPrefab();
        return board;
    }

    [Fact]
    public void BoardListsTheDebrisAndSellOpensTheSellPanel()
    {
        EngineLoop.Reset();
        GunDataManager.Instance.InitData();
        BaseManager.Instance.PlunderNumber = 2;
        WeaponCompositionManager.Instance.debrisList = new List<Debris>
        {
            new Debris { id = 102, num = 1, compound_num = 3 },
            new Debris { id = 103, num = 5, compound_num = 3 },
        };
        var board = OpenBoard();
        board.gameObject.SetActive(true);
        Transform grid = board.transform.Find("ContentBG/ScrollRect/Grid");
        Assert.Equal(2, grid.childCount);
        var first = grid.GetChild(0).GetComponent<WeaponCompositionItem>();
        var second = grid.GetChild(1).GetComponent<WeaponCompositionItem>();
        Assert.Equal("AWM debris", UiKit.Text(first, "Name"));
        Assert.Equal("1/3", UiKit.Text(first, "Progress"));
        Assert.Equal("1", UiKit.Text(second, "Quality"));
        Assert.True(UiKit.Shown(first, "select"));
        Assert.True(UiKit.Shown(first, "Insufficient"));
        Assert.True(UiKit.Shown(second, "Congzu"));
        Assert.Equal("剩余进攻次数: 3", UiKit.Text(board, "PlunderNumText"));
        second.GetComponent<Button>().onClick.Invoke();
        Assert.True(UiKit.Shown(second, "select"));
        Assert.False(UiKit.Shown(first, "select"));
        UiKit.Press(second, "SellButton");
        Assert.True(UiKit.Shown(board, "UISell"));
        Assert.Equal("M249 debris", UiKit.Text(board, "UISell/Panel/Panel/TextSellName"));
        Assert.Equal("5", UiKit.Text(board, "UISell/Panel/Panel/TextItemNum"));
        UiKit.Press(board, "UISell/Panel/Panel/Panel/Image/ButtonSellAdd");
        Assert.Equal("2", UiKit.Text(board, "UISell/Panel/Panel/Panel/Image/TextSellNum"));
        Assert.Equal("100", UiKit.Text(board, "UISell/Panel/Panel/Panel/Price/TextItemPrice"));
        UiKit.Press(board, "UISell/Panel/TitleBg/Close");
        Assert.False(UiKit.Shown(board, "UISell"));
        GameObject canvas = board.transform.parent.gameObject;
        UiKit.Press(board, "CloseButton");
        EngineLoop.Step();
        Assert.True(canvas == null);
    }

    [Fact]
    public void FirstServerListPutsComposableDebrisFirstAndDropsAbandoned()
    {
        EngineLoop.Reset();
        GunDataManager.Instance.InitData();
        var res = new pvp.GetGunDebrisRes();
        res.debris.Add(new pvp.Debris { id = 100, num = 9, compound_num = 1 });
        res.debris.Add(new pvp.Debris { id = 102, num = 7, compound_num = 9 });
        res.debris.Add(new pvp.Debris { id = 103, num = 5, compound_num = 5 });
        res.debris.Add(new pvp.Debris { id = 104, num = 4, compound_num = 1 });
        Assert.False(SaveManager.Instance.GetDebrisLocalize());
        WeaponCompositionManager.Instance.InitData(res);
        var ids = WeaponCompositionManager.Instance.debrisList.ConvertAll(d => (int)d.id);
        Assert.Equal(new List<int> { 103, 102 }, ids);
        Assert.True(SaveManager.Instance.GetDebrisLocalize());
    }

    [Fact]
    public void SuccessBoardShowsTheWeaponsStarsAndCloses()
    {
        EngineLoop.Reset();
        GameObject root = UiKit.Build(new GameObject("CompositionSuccessBoard"), "CompositionSuccess/weaponImage:Image",
            "CompositionSuccess/closeButton:Button", "CompositionSuccess/start/s1", "CompositionSuccess/start/s2",
            "CompositionSuccess/start/s3", "CompositionSuccess/start/s4");
        var board = root.AddComponent<UICompositionSuccess>();
        int stars = wpnConfig.Instance().getIntById("2", "highest_star");
        board.UpdateUI(2);
        for (int i = 1; i <= 4; i++)
        {
            Assert.Equal(i <= stars, UiKit.Shown(board, "CompositionSuccess/start/s" + i));
        }
        UiKit.Press(board, "CompositionSuccess/closeButton");
        Assert.True(board == null);
    }
}
