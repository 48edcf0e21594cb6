using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The second-anniversary online gift screen: the gifts claimed today show as received (their buttons off); when the
// countdown has run out it names the next gift to claim and remembers the time-out, else it counts down; it shows
// the activity's reward dates and rule while the activity is open, else that it has ended.
public class SecondAnniversaryUiTests
{
    static GameObject Open(List<GameObject> received)
    {
        GameObject canvas = new GameObject("SecondAnniversary");
        GameObject go = Scenes.Child(canvas, "CurUi");
        go.SetActive(false);
        Scenes.Child(go, "panel/TimeInterval/TimeIntervalT").AddComponent<Text>();
        Scenes.Child(go, "panel/activetitle/ActiveIntroduce").AddComponent<Text>();
        Scenes.Child(go, "panel/tidemark/integralT ").AddComponent<Text>();
        Scenes.Child(go, "panel/CloseB").AddComponent<Button>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject button = Scenes.Child(go, "panel/Button_" + i);
            button.AddComponent<Button>();
            Scenes.Child(button, "Text").AddComponent<Text>();
            GameObject image = Scenes.Child(button, "ReceiveImg");
            image.SetActive(false);
            received.Add(image);
            button.AddComponent<SecondAnniversaryPItem>();
        }
        go.AddComponent<SecondAnniversaryUi>().m_ReceiveImgList = received;
        go.SetActive(true);
        return go;
    }

    static string Text(GameObject go, string path)
    {
        return go.transform.Find("panel/" + path).GetComponent<Text>().text;
    }

    [Fact]
    public void ShowsClaimedGiftsTheNextGiftAndTheActivity()
    {
        EngineLoop.Reset();
        var type = PopGiftManager.ActiveType.EnmActiveType2thAnniversary;
        DateTime now = DateTime.Now;
        var info = new PopGiftManager.ActiveControl.ActiveControlInfo
        {
            m_IsInit = true,
            m_strart_time = now.AddDays(-1),
            m_end_time = now.AddDays(1),
            m_reward_str_time = new DateTime(2026, 10, 1),
            m_reward_end_time = new DateTime(2026, 10, 7),
            m_rule = "在线领宝箱"
        };
        var controls = PopGiftManager.Internals.ActiveControls;
        controls.Active_info_Dic[type] = info;
        try
        {
            SaveManager save = SaveManager.Instance;
            save.SaveSecondAReward(2 - save.GetSecondAReward());
            save.SaveSecondCountDownTime(now.AddSeconds(-1).ToString());
            SecondAnniversaryMag.m_IsReadTime = false;
            var received = new List<GameObject>();
            GameObject go = Open(received);
            Assert.True(received[1].activeSelf);
            Assert.False(received[2].activeSelf);
            Assert.False(go.transform.Find("panel/Button_2").GetComponent<Button>().enabled);
            Assert.True(go.transform.Find("panel/Button_3").GetComponent<Button>().enabled);
            Assert.Equal("可领取玄武宝箱奖励！", Text(go, "tidemark/integralT "));
            Assert.True(save.GetSecondTimeOutBool());
            Assert.Equal("10月01日-10月07日", Text(go, "TimeInterval/TimeIntervalT"));
            Assert.Equal("在线领宝箱", Text(go, "activetitle/ActiveIntroduce"));

            save.SaveSecondCountDownTime(now.AddMinutes(10).ToString());
            info.m_end_time = now.AddDays(-1);
            go = Open(new List<GameObject>());
            Assert.StartsWith("奖励:0:9:", Text(go, "tidemark/integralT "));
            Assert.Equal("活动已结束", Text(go, "activetitle/ActiveIntroduce"));
        }
        finally
        {
            controls.Active_info_Dic.Remove(type);
        }
    }
}
