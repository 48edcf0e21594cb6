using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The Qixi activity board (SeventheveningBoard): while the activity is open it shows the reward dates and rule, and
// one box row per package the server sent, each in its package's slot with the tokens owned/needed; a closed activity
// says it has ended; close removes the board.
public class SeventheveningBoardTests
{
    static pvp.CollectRewardInfo Package(int type, int need)
    {
        var package = new pvp.CollectRewardInfo { server_package_id = type, consume_collect_num = need };
        package.rewards.Add(new pvp.GoodsInfo { id = 1, type = (int)GameDefine.EN_ObjectType.ObjectGold, num = 100 });
        return package;
    }

    [Fact]
    public void OpenBoardShowsDatesRuleAndABoxPerPackage()
    {
        EngineLoop.Reset();
        if (ItemManager.instance.m_dicOther == null)
        {
            ItemManager.instance.initItems();
        }
        var type = PopGiftManager.ActiveType.EnmActiveTypeChineseValentine;
        DateTime now = DateTime.Now;
        var info = new PopGiftManager.ActiveControl.ActiveControlInfo
        {
            m_IsInit = true,
            m_strart_time = now.AddDays(-1),
            m_end_time = now.AddDays(1),
            m_reward_str_time = new DateTime(2026, 8, 1),
            m_reward_end_time = new DateTime(2026, 8, 20),
            m_rule = "七夕兑换"
        };
        var controls = PopGiftManager.Internals.ActiveControls;
        controls.Active_info_Dic[type] = info;
        try
        {
            var activity = new pvp.CollectActiveInfo { collect_goods_id = 8037 };
            activity.reward_info.Add(Package(3, 20));
            activity.reward_info.Add(Package(1, 30));
            activity.reward_info.Add(Package(2, 10));
            typeof(SeventheveningMag).GetMethod("SetAccumulative", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(SeventheveningMag.Internals, new object[] { activity });
            ItemManager.instance.AddItem(8037, 12 - ItemManager.instance.getItemNumById(8037));
            GlobalData.CurrentTime = now;

            GameObject go = Build(new GameObject("SeventheveningBoard"), "CloseButton:Button", "activetitle/ActiveIntroduce:Text", "TimeText:Text",
                "StarAwardPg", "scroll/Grid/PrizeItem/Receive:Button", "scroll/Grid/PrizeItem/Already:Button", "scroll/Grid/PrizeItem/GiftImg:Image",
                "scroll/Grid/PrizeItem/MaterialImg:Image", "scroll/Grid/PrizeItem/MaterialImg/Explain:Text", "scroll/Grid/PrizeItem/NumText:Text");
            go.transform.Find("scroll/Grid/PrizeItem").gameObject.AddComponent<SeventheveningItem>();
            SeventheveningBoard board = go.AddComponent<SeventheveningBoard>();
            Assert.Equal("08月01日-08月20日", Text(board, "TimeText"));
            Assert.Equal("七夕兑换", Text(board, "activetitle/ActiveIntroduce"));
            Transform grid = go.transform.Find("scroll/Grid");
            Assert.Equal(4, grid.childCount);
            Assert.Equal("12/30", grid.GetChild(1).Find("MaterialImg/Explain").GetComponent<Text>().text);
            Assert.Equal("12/10", grid.GetChild(2).Find("MaterialImg/Explain").GetComponent<Text>().text);
            Assert.Equal("12/20", grid.GetChild(3).Find("MaterialImg/Explain").GetComponent<Text>().text);
            Assert.Same(go, SeventheveningMag.Internals.m_Root);

            info.m_end_time = now.AddDays(-1);
            board.mReset();
            Assert.Equal("活动已结束", Text(board, "activetitle/ActiveIntroduce"));
            Press(board, "CloseButton");
            Assert.True(go == null);
        }
        finally
        {
            controls.Active_info_Dic.Remove(type);
        }
    }
}
