using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The moon-cake upgrade board: the activity info the server sends (read by MidAutumnMag) lists the two upgrades;
// the board shows the three moon-cake counts and one prize item per upgrade with its cost, price and stock, the
// middle upgrade greyed after three upgrades a day until the server time shows a new day; the info's goods become
// the collect drop range.
public class MoonCakeBoardTests
{
    static pvp.NewCollectActiveInfo.ExchangeInfo Upgrade(int id, int from, int to, int diamonds)
    {
        var info = new pvp.NewCollectActiveInfo.ExchangeInfo { id = id };
        info.goods_list.Add(new pvp.GoodsInfo { id = to, type = 4, num = 1 });
        info.cost_element_list.Add(new pvp.GoodsInfo { id = from, type = 4, num = 5 });
        info.cost_element_list.Add(new pvp.GoodsInfo { id = 1, type = 1, num = diamonds });
        return info;
    }

    static void Item(GameObject go)
    {
        Scenes.Child(go, "Receive").AddComponent<Image>();
        Scenes.Child(go, "Receive").AddComponent<Button>();
        Scenes.Child(go, "GiftImg").AddComponent<Image>();
        Scenes.Child(go, "MaterialImg").AddComponent<Image>();
        foreach (string t in new[] { "HaveText", "HaveText_2", "RequireText", "NumText" })
        {
            Scenes.Child(go, t).AddComponent<Text>();
        }
        go.AddComponent<MoonCakePrizeItem>();
    }

    static string Text(Transform item, string path)
    {
        return item.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void ShowsCountsAndOnePrizeItemPerUpgrade()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            MidAutumnMag mag = MidAutumnMag.Internals;
            if (ItemManager.instance.m_dicOther == null)
            {
                ItemManager.instance.initItems();
            }
            ItemManager.instance.SetItemNum(mag.m_CommonMoonCakeId, 7);
            ItemManager.instance.SetItemNum(mag.m_MiddleMoonCakeId, 4);
            ItemManager.instance.SetItemNum(mag.m_AdvanceMoonCakeId, 0);
            var info = new pvp.NewCollectActiveInfo { collect_goods_id = mag.GetNewCollectDropId() };
            info.all_goods_id.AddRange(new[] { 8033, 8034 });
            info.exchange_prop_info_list.Add(Upgrade(1, 8033, 8034, 10));
            info.exchange_prop_info_list.Add(Upgrade(2, 8034, 8035, 20));
            typeof(MidAutumnMag).GetMethod("SetAccumulativeinfoMidAutumn", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(mag, new object[] { info });
            Assert.True(CollectionManager.Instance.InDropIDRange(8034));
            Assert.False(CollectionManager.Instance.InDropIDRange(8035));
            mag.ResetMoonCakeNum();
            mag.SaveMoonCakeNum(3);
            SaveManager.Instance.SaveMoonCakeTime(DateTime.Now.AddDays(-2).ToString());

            GameObject go = new GameObject("MoonCakeBoard");
            Scenes.Child(go, "titleCommon/CommonNumTxt").AddComponent<Text>();
            Scenes.Child(go, "titleMiddle/MiddleNumTxt").AddComponent<Text>();
            Scenes.Child(go, "titleAdvanced/AdvanceNumTxt").AddComponent<Text>();
            GameObject prize = Scenes.Child(go, "scroll/Grid/PrizeItem");
            Item(prize);
            go.AddComponent<MoonCakeBoard>();
            Assert.Equal("7", Text(go.transform, "titleCommon/CommonNumTxt"));
            Assert.Equal("4", Text(go.transform, "titleMiddle/MiddleNumTxt"));
            Assert.Equal("0", Text(go.transform, "titleAdvanced/AdvanceNumTxt"));

            Transform grid = go.transform.Find("scroll/Grid");
            Assert.Equal(3, grid.childCount);
            Transform common = grid.GetChild(1);
            Transform middle = grid.GetChild(2);
            Assert.Equal("5个南瓜灯可晋升为1个巫帽", Text(common, "RequireText"));
            Assert.Equal("10钻石", Text(common, "NumText"));
            Assert.Equal("/5", Text(common, "HaveText_2"));
            Assert.Equal("5个巫帽可晋升为1个鬼魂（每日升级上限次数为3次）", Text(middle, "RequireText"));
            Assert.Equal("20钻石", Text(middle, "NumText"));
            Assert.Equal("4", Text(middle, "HaveText"));
            Assert.False(middle.Find("Receive").GetComponent<Button>().enabled);
            Assert.True(common.Find("Receive").GetComponent<Button>().enabled);
            for (int i = 0; i < 300 && mag.GetMoonCakeNum() != 0; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal(0, (int)mag.GetMoonCakeNum());
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
