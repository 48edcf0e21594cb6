using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A prize cell of the Christmas (cat and dog) exchange: it names its prize (amount and kind, or the item's name)
// and the score it costs; a prize not yet exchanged shows the exchange button while the saved score covers the cost
// and the "not enough" button otherwise; an exchanged prize shows only the "exchanged" button.
public class ChristmasPrizeTests
{
    static ChristmasPrizeItem Cell()
    {
        GameObject go = new GameObject("PrizeItem");
        foreach (string b in new[] { "ChangeBtn", "NotchangeBtn", "HaschangeBtn", "UnlockchangeBtn" }) { Scenes.Child(go, b).AddComponent<Image>(); Scenes.Child(go, b).AddComponent<Button>(); }
        Scenes.Child(go, "PrizeObjectImg").AddComponent<Image>();
        Scenes.Child(go, "titleImg").AddComponent<Image>();
        Scenes.Child(go, "titleImg/NameTxt").AddComponent<Text>();
        Scenes.Child(go, "RequireImg/RequireMoonTxt").AddComponent<Text>();
        var cell = go.AddComponent<ChristmasPrizeItem>();
        cell.zAwake();
        return cell;
    }

    static CatDagMag.CatChristmasInfo Prize(int shopId, GameDefine.EN_ObjectType type, int id, int num, int cost)
    {
        return new CatDagMag.CatChristmasInfo { shopId = shopId,
            Good_list = new List<GameDefine.ObjectInfo> { new GameDefine.ObjectInfo { objectType = type, objectId = id, objectNum = num } },
            Cost_obj = new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectItem, objectId = 8200, objectNum = cost } };
    }

    static bool On(Component c, string path) => c.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void PrizeShowsItsButtonByScoreAndExchange()
    {
        EngineLoop.Reset();
        SaveManager.Instance.ResetCatDogScore();
        SaveManager.Instance.SaveCatDogScore(50);
        foreach (int id in new[] { 901, 902, 903 }) PlayerPrefs.SetInt("ChristmasExchange" + id, 0);

        ChristmasPrizeItem gold = Cell();
        gold.mReset(Prize(901, GameDefine.EN_ObjectType.ObjectGold, 0, 5000, 40));
        Assert.Equal("5000金币", gold.transform.Find("titleImg/NameTxt").GetComponent<Text>().text);
        Assert.Equal("40积分", gold.transform.Find("RequireImg/RequireMoonTxt").GetComponent<Text>().text);
        Assert.True(On(gold, "ChangeBtn"));
        Assert.False(On(gold, "NotchangeBtn") || On(gold, "HaschangeBtn") || On(gold, "UnlockchangeBtn"));

        ChristmasPrizeItem item = Cell();
        item.mReset(Prize(902, GameDefine.EN_ObjectType.ObjectItem, 2, 3, 80));
        Assert.Equal("3xRPG", item.transform.Find("titleImg/NameTxt").GetComponent<Text>().text);
        Assert.True(On(item, "NotchangeBtn"));
        Assert.False(On(item, "ChangeBtn") || On(item, "HaschangeBtn"));

        SaveManager.Instance.SetChristmasExchange(903);
        ChristmasPrizeItem taken = Cell();
        taken.mReset(Prize(903, GameDefine.EN_ObjectType.ObjectDiamond, 0, 20, 10));
        Assert.Equal("20钻石", taken.transform.Find("titleImg/NameTxt").GetComponent<Text>().text);
        Assert.True(On(taken, "HaschangeBtn"));
        Assert.False(On(taken, "ChangeBtn"));
        Assert.False(On(taken, "NotchangeBtn"));
    }
}
