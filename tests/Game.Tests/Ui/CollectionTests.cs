using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The collect activity's rules on the server's activity info: a new activity id clears the last activity's drop
// items and claimed rewards; a new drop id (same activity) clears the drops of the saved range; the info's goods
// become the range of items the battles drop. A reward item of the activity is locked, offered while enough
// collected items and prizes are left, and once exchanged on the server it adds its goods, keeps the rest of the
// collected items and is remembered as exchanged.
public class CollectionTests
{
    static pvp.GetActiveInfoRes Info(int activity, int drop, params int[] range)
    {
        var res = new pvp.GetActiveInfoRes { newest_active_id = activity, collect_info = new pvp.CollectActiveInfo() };
        res.collect_info.collect_goods_id = drop;
        res.collect_info.all_goods_id.AddRange(range);
        return res;
    }

    [Fact]
    public void NewActivityOrDropIdClearsTheOldDrops()
    {
        EngineLoop.Reset();
        ItemManager items = ItemManager.instance;
        items.initItems();
        SaveManager save = SaveManager.Instance;
        save.SaveCollectActID(1);
        save.SaveCollectDropID(8100);
        items.SetItemNum(8100, 4);
        PlayerPrefs.SetInt("CollectReward1", 1);
        CollectionManager collect = CollectionManager.Instance;

        collect.NewActJudge(Info(2, 8101, 8101, 8102));
        Assert.Equal(2, save.GetCollectActID());
        Assert.Equal(8101, save.GetCollectDropID());
        Assert.Equal(0, items.getItemNumById(8100));
        Assert.Equal(0, PlayerPrefs.GetInt("CollectReward1"));
        Assert.True(collect.InDropIDRange(8102));
        Assert.False(collect.InDropIDRange(8100));

        items.SetItemNum(8101, 3);
        items.SetItemNum(8102, 2);
        PlayerPrefs.SetInt("CollectReward1", 1);
        collect.NewActJudge(Info(2, 8103, 8103));
        Assert.Equal(8103, save.GetCollectDropID());
        Assert.Equal(0, items.getItemNumById(8101));
        Assert.Equal(0, items.getItemNumById(8102));
        Assert.Equal(1, PlayerPrefs.GetInt("CollectReward1"));
        Assert.True(collect.InDropIDRange(8103));
        Assert.False(collect.InDropIDRange(8102));
    }

    static CollectionItem Item(pvp.CollectRewardInfo data)
    {
        GameObject go = new GameObject("CollectionItem");
        foreach (string t in new[] { "InfoText", "RestNumText", "NumText", "Notice" })
        {
            Scenes.Child(go, t).AddComponent<Text>();
        }
        Scenes.Child(go, "ItemImage").AddComponent<Image>();
        Scenes.Child(go, "ExchangeButton").AddComponent<Button>();
        foreach (string hidden in new[] { "ExchangeButton", "Exchanged", "Lock" })
        {
            Scenes.Child(go, hidden).SetActive(false);
        }
        CollectionItem item = go.AddComponent<CollectionItem>();
        item.GetData(data);
        return item;
    }

    static pvp.CollectRewardInfo Reward(int level, bool unlocked, int left, int cost)
    {
        var data = new pvp.CollectRewardInfo { reward_level = level, is_unlocked = unlocked, surplus_award_people = left,
            consume_collect_num = cost, reward_descripe = "金币大礼", reward_descripe2 = "500&金币", pic_id = "pic" };
        data.rewards.Add(new pvp.GoodsInfo { id = 1, type = 2, num = 500 });
        return data;
    }

    static bool Shown(CollectionItem item, string path)
    {
        return item.transform.Find(path).gameObject.activeSelf;
    }

    [Fact]
    public void RewardItemIsLockedOfferedAndExchangedOnTheServer()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
            Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
            ItemManager.instance.initItems();
            SaveManager.Instance.SaveCollectDropID(8101);
            ItemManager.instance.SetItemNum(8101, 30);

            Assert.True(Shown(Item(Reward(1, false, 5, 20)), "Lock"));
            Assert.False(Item(Reward(2, true, 5, 40)).transform.Find("ExchangeButton").GetComponent<Button>().interactable);
            Assert.False(Item(Reward(2, true, 0, 20)).transform.Find("ExchangeButton").GetComponent<Button>().interactable);

            CollectionItem item = Item(Reward(3, true, 5, 20));
            Assert.Equal("奖品剩余数量：5", item.transform.Find("RestNumText").GetComponent<Text>().text);
            Assert.Equal("500\n金币", item.transform.Find("NumText").GetComponent<Text>().text);
            Button exchange = item.transform.Find("ExchangeButton").GetComponent<Button>();
            Assert.True(exchange.gameObject.activeSelf && exchange.interactable);
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            exchange.onClick.Invoke();
            for (int i = 0; i < 300 && !Shown(item, "Exchanged"); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.True(Shown(item, "Exchanged"));
            Assert.False(exchange.gameObject.activeSelf);
            Assert.Equal(gold + 500, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(10, ItemManager.instance.getItemNumById(8101));
            Assert.Equal(1, PlayerPrefs.GetInt("CollectReward3"));
            Assert.True(Shown(Item(Reward(3, true, 5, 20)), "Exchanged"));
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
