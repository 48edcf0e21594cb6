using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Drops of a bounty (golden) battle: each drop counter of the HUD adds the drops of its type (diamonds 8888, or
// the plain drops such as the bounty gold 99999, which also count as real items); the bounty victory board shows
// the gold dropped, and pays it out with the finishing card pack (item 7001); the board of the other bounty modes
// pays the gold dropped and one diamond per 100 gold.
public class GoldenDropsTests
{
    static DropItemHandle Counter(DropItemDataManger.EN_DropItemType type)
    {
        GameObject go = new GameObject("drop" + type);
        Scenes.Child(go, "dropDiamondIcon");
        Scenes.Child(go, "dropDiamondNum").AddComponent<Text>();
        Scenes.Child(go, "item_icon").AddComponent<Image>();
        var handle = go.AddComponent<DropItemHandle>();
        handle.type = type;
        return handle;
    }

    static string Num(Component c) => c.transform.Find("dropDiamondNum").GetComponent<Text>().text;

    [Fact]
    public void DropCountersAddUpAndTheBountyBoardPaysTheGold()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        PushManager.Instance.GetClosePointConfig("");
        DropItemDataManger.Instance.ClearItemNum();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden1);
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden1;
        var diamonds = Counter(DropItemDataManger.EN_DropItemType.e_diamond);
        var plain = Counter(DropItemDataManger.EN_DropItemType.e_null);
        EngineLoop.Step();
        Assert.Equal("0", Num(diamonds));

        vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, new DropItem { itemId = 8888, itemCount = 5 });
        vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, new DropItem { itemId = 99999, itemCount = 40 });
        vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, new DropItem { itemId = 99999, itemCount = 35 });
        vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, new DropItem { itemId = 99999, itemCount = 0 });
        Assert.Equal("5", Num(diamonds));
        Assert.Equal("75", Num(plain));
        Assert.Equal(0, (int)DropItemDataManger.Instance.GetDropRealItemNumByType(8888));
        Assert.Equal(75, (int)DropItemDataManger.Instance.GetDropRealItemNumByType(99999));

        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
        int packs = ItemManager.instance.getItemNumById(7001);
        GameObject board = new GameObject("GoldenSuccess");
        board.AddComponent<AudioSource>();
        foreach (string g in new[] { "Gold", "Diamond", "Lucky" }) Scenes.Child(board, "GoldenSuccessImage/Grid/" + g + "Group/" + g + "Text").AddComponent<Text>();
        Scenes.Child(board, "GoldenSuccessImage/exit").AddComponent<Button>();
        board.AddComponent<SucessBoardManager3>();
        EngineLoop.Step();

        Transform grid = board.transform.Find("GoldenSuccessImage/Grid");
        Assert.True(grid.Find("GoldGroup").gameObject.activeSelf);
        Assert.False(grid.Find("DiamondGroup").gameObject.activeSelf);
        Assert.Equal("75", grid.Find("GoldGroup/GoldText").GetComponent<Text>().text);
        Assert.Equal("1", grid.Find("LuckyGroup/LuckyText").GetComponent<Text>().text);
        Assert.Equal(gold + 75, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal(packs + 1, ItemManager.instance.getItemNumById(7001));
    }

    [Fact]
    public void OtherBountyBoardPaysGoldAndADiamondPerHundred()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        PushManager.Instance.GetClosePointConfig("");
        DropItemDataManger.Instance.ClearItemNum();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden3);
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden3;
        DropItemDataManger.Instance.AddDropRealItemNumByType(99999, 250);
        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
        int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
        int packs = ItemManager.instance.getItemNumById(7001);

        GameObject board = new GameObject("GoldenSuccess");
        board.AddComponent<AudioSource>();
        foreach (string g in new[] { "Gold", "Diamond", "Lucky" }) Scenes.Child(board, "GoldenSuccessImage/" + g + "Group/" + g + "Text").AddComponent<Text>();
        Scenes.Child(board, "GoldenSuccessImage/exit").AddComponent<Button>();
        board.AddComponent<SucessBoardManager4>();
        EngineLoop.Step();

        Assert.Equal("250", board.transform.Find("GoldenSuccessImage/GoldGroup/GoldText").GetComponent<Text>().text);
        Assert.Equal("2", board.transform.Find("GoldenSuccessImage/DiamondGroup/DiamondText").GetComponent<Text>().text);
        Assert.Equal(gold + 250, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal(diamonds + 2, (int)PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(packs + 1, ItemManager.instance.getItemNumById(7001));
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden1;
    }
}
