using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The New Year exchange shop (NewYearsShopBoard with its NewYearsShopPrizeItem cells): one cell per reward the
// server's collect info lists (read by NewYearsMag), named by its kind (gold, diamonds, item x count) with its
// cost; a reward already exchanged shows a grey, disabled button; opening the shop again reuses the cells.
public class NewYearsShopTests
{
    static pvp.CollectRewardInfo Reward(int level, GameDefine.EN_ObjectType type, int id, int num, int cost)
    {
        var r = new pvp.CollectRewardInfo { reward_level = level, consume_collect_num = cost, surplus_award_people = 9 };
        r.rewards.Add(new pvp.GoodsInfo { id = id, type = (int)type, num = num });
        return r;
    }

    [Fact]
    public void ShopListsRewardsAndGreysTheExchangedOne()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SetNewYearShopExchange(2);
        var info = new pvp.CollectActiveInfo { collect_goods_id = 8037 };
        info.reward_info.Add(Reward(1, GameDefine.EN_ObjectType.ObjectGold, 0, 500, 10));
        info.reward_info.Add(Reward(2, GameDefine.EN_ObjectType.ObjectDiamond, 0, 20, 30));
        info.reward_info.Add(Reward(3, GameDefine.EN_ObjectType.ObjectItem, 2, 3, 50));
        typeof(NewYearsMag).GetMethod("SetNewYearsShopinfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(NewYearsMag.Internals, new object[] { info });

        GameObject go = new GameObject("NewYearsShop");
        GameObject cell = Build(Scenes.Child(go, "scroll/Grid/PrizeItem"), "ChangeBtn:Button", "PrizeObjectImg:Image", "titleImg:Image",
            "titleImg/NameTxt:Text", "titleImg/RemainText:Text", "RequireMoonTxt:Text", "UnlockBtn:Button");
        cell.AddComponent<NewYearsShopPrizeItem>();
        cell.SetActive(false);
        go.AddComponent<NewYearsShopBoard>();
        Transform grid = go.transform.Find("scroll/Grid");

        Assert.Equal(4, grid.childCount);
        Assert.Equal("500金币", grid.GetChild(1).Find("titleImg/NameTxt").GetComponent<Text>().text);
        Assert.Equal("消耗：10", grid.GetChild(1).Find("RequireMoonTxt").GetComponent<Text>().text);
        Assert.Equal("库存充足", grid.GetChild(1).Find("titleImg/RemainText").GetComponent<Text>().text);
        Assert.Equal("20钻石", grid.GetChild(2).Find("titleImg/NameTxt").GetComponent<Text>().text);
        Assert.Equal("RPGx3", grid.GetChild(3).Find("titleImg/NameTxt").GetComponent<Text>().text);
        Button fresh = grid.GetChild(1).Find("ChangeBtn").GetComponent<Button>();
        Button taken = grid.GetChild(2).Find("ChangeBtn").GetComponent<Button>();
        Assert.True(fresh.enabled);
        Assert.Equal(new Color(1f, 1f, 1f), fresh.GetComponent<Image>().color);
        Assert.False(taken.enabled);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), taken.GetComponent<Image>().color);

        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal(4, grid.childCount);
    }
}
