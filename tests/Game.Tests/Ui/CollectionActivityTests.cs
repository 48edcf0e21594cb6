using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The collect activity screen: one award cell per exchange of the activity; the server's info shows the activity's
// dates, rule and the collected drops in hand, and fills the cells in award-level order (a locked award shows its
// lock, an open one its exchange button, usable while enough drops are held); the rule panel opens and closes.
public class CollectionActivityTests
{
    [Fact]
    public void ActivityInfoFillsDatesRuleAndAwardsInLevelOrder()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        SaveManager.Instance.SaveCollectDropID(8105);
        ItemManager.instance.SetItemNum(8105, 12);
        PlayerPrefs.SetInt("CollectReward1", 0);
        PlayerPrefs.SetInt("CollectReward2", 0);
        CollectionManager.Instance.AwardCount = 2;

        GameObject pop = new GameObject("CollectionPop");
        GameObject go = Scenes.Child(pop, "CollectionActivity");
        foreach (string t in new[] { "TitleBg/TitleText", "TimeText", "CollecBG/CollectText", "RulePanel/bg/scrollrect/ruleInfo" }) Scenes.Child(go, t).AddComponent<Text>();
        foreach (string b in new[] { "RuleButton", "CloseButton", "RulePanel/bg/closeButton" }) Scenes.Child(go, b).AddComponent<Button>();
        GameObject cell = Scenes.Child(go, "AwardScroll/grid/CollectionItem");
        foreach (string t in new[] { "InfoText", "RestNumText", "NumText", "Notice" }) Scenes.Child(cell, t).AddComponent<Text>();
        Scenes.Child(cell, "ItemImage").AddComponent<Image>();
        Scenes.Child(cell, "ExchangeButton").AddComponent<Button>();
        foreach (string p in new[] { "ExchangeButton", "Exchanged", "Lock" }) Scenes.Child(cell, p).SetActive(false);
        cell.AddComponent<CollectionItem>();
        cell.SetActive(false);
        go.AddComponent<CollectionActivity>();
        Transform grid = go.transform.Find("AwardScroll/grid");
        Assert.Equal(3, grid.childCount);

        var info = new pvp.CollectActiveInfo { start_time_stamp = 1769875200, end_time_stamp = 1771084800, rule = "collect lanterns" };
        info.reward_info.Add(new pvp.CollectRewardInfo { reward_level = 2, reward_descripe = "big", is_unlocked = false, surplus_award_people = 5 });
        info.reward_info.Add(new pvp.CollectRewardInfo { reward_level = 1, reward_descripe = "small", is_unlocked = true, surplus_award_people = 3, consume_collect_num = 10 });
        vp_GlobalEvent<pvp.CollectActiveInfo>.Send(EventName.REFRESH_COLLECTION_ACT, info);

        Assert.Equal("2026/02/01 - 2026/02/15", go.transform.Find("TimeText").GetComponent<Text>().text);
        Assert.Equal("collect lanterns", go.transform.Find("RulePanel/bg/scrollrect/ruleInfo").GetComponent<Text>().text);
        Assert.Equal("12", go.transform.Find("CollecBG/CollectText").GetComponent<Text>().text);
        Transform first = grid.GetChild(1), second = grid.GetChild(2);
        Assert.Equal("small", first.Find("InfoText").GetComponent<Text>().text);
        Assert.Equal("奖品剩余数量：3", first.Find("RestNumText").GetComponent<Text>().text);
        Assert.True(first.Find("ExchangeButton").gameObject.activeSelf);
        Assert.True(first.Find("ExchangeButton").GetComponent<Button>().interactable);
        Assert.False(first.Find("Lock").gameObject.activeSelf);
        Assert.Equal("big", second.Find("InfoText").GetComponent<Text>().text);
        Assert.True(second.Find("Lock").gameObject.activeSelf);
        Assert.False(second.Find("ExchangeButton").gameObject.activeSelf);

        GameObject rule = go.transform.Find("RulePanel").gameObject;
        Assert.False(rule.activeSelf);
        go.transform.Find("RuleButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(rule.activeSelf);
        go.transform.Find("RulePanel/bg/closeButton").GetComponent<Button>().onClick.Invoke();
        Assert.False(rule.activeSelf);
        go.transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(pop == null);
    }
}
