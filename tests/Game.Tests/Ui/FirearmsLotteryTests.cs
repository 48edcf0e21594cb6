using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The limited gun lottery board: it shows the activity's dates and rules from the server's activity control, the
// buy button while the activity's gun (1212 for the wizards mark "1") is not owned, and the draw button once a
// paid purchase has been recorded; a purchase ends unpaid; close hides the board and removes it shortly after.
// The standing recharge lottery board shows its activity's dates, name and rules and closes.
public class FirearmsLotteryTests
{
    [Fact]
    public void ShowsDatesRulesAndTheDrawButtonAfterAPaidPurchase()
    {
        EngineLoop.Reset();
        var type = PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw;
        var info = new PopGiftManager.ActiveControl.ActiveControlInfo
        {
            m_active_type = (int)type,
            m_strart_time = new DateTime(2026, 1, 1),
            m_end_time = new DateTime(2026, 1, 31),
            m_rule = "规则",
            m_reward_rule = "奖励",
            extra_string_data = new System.Collections.Generic.List<string> { "1" }
        };
        var controls = PopGiftManager.Internals.ActiveControls;
        controls.Active_info_Dic[type] = info;
        info.SaveMobilephone(0);
        try
        {
            GameObject canvas = new GameObject("FirearmsLotteryBoard");
            GameObject go = Scenes.Child(canvas, "CurUi");
            foreach (string b in new[] { "DrawButton", "BuyButton", "CloseButton" })
            {
                Scenes.Child(go, b).AddComponent<Image>();
                Scenes.Child(go, b).AddComponent<Button>();
            }
            Scenes.Child(go, "Background").AddComponent<Image>();
            Scenes.Child(go, "scroll/ActContent").AddComponent<Text>();
            Scenes.Child(go, "TimeText").AddComponent<Text>();
            go.AddComponent<FirearmsLotteryBoard>();
            Assert.Equal("2026/01/01 - 2026/01/31", go.transform.Find("TimeText").GetComponent<Text>().text);
            Assert.Equal("规则\n奖励", go.transform.Find("scroll/ActContent").GetComponent<Text>().text);
            Assert.Equal(1212, (int)FirearmsLotteryMag.Internals.GetWnpId());
            GameObject draw = go.transform.Find("DrawButton").gameObject;
            Assert.True(go.transform.Find("BuyButton").gameObject.activeSelf);
            Assert.False(draw.activeSelf);

            go.transform.Find("BuyButton").GetComponent<Button>().onClick.Invoke();
            EngineLoop.Step();
            Assert.False(draw.activeSelf);
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE,
                BuyManager.EN_KindType.e_WizardsWho, EN_PAYSTATE.success);
            Assert.True(draw.activeSelf);
            Assert.Equal(1, info.GetMobilephones());

            go.transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
            Assert.False(canvas.activeSelf);
            float start = Time.time;
            while (Time.time - start < 0.5f)
            {
                EngineLoop.Step();
            }
            Assert.True(canvas == null);
        }
        finally
        {
            controls.Active_info_Dic.Remove(type);
        }
    }

    [Fact]
    public void RechargeLotteryShowsItsActivityAndCloses()
    {
        EngineLoop.Reset();
        var type = PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw;
        var info = new PopGiftManager.ActiveControl.ActiveControlInfo
        {
            m_active_type = (int)type,
            m_strart_time = new DateTime(2026, 2, 1),
            m_end_time = new DateTime(2026, 2, 28),
            m_active_name = "充值抽奖",
            m_rule = "规则",
            m_reward_rule = "奖励"
        };
        var controls = PopGiftManager.Internals.ActiveControls;
        controls.Active_info_Dic[type] = info;
        try
        {
            GameObject canvas = new GameObject("BuyDrawBoard");
            GameObject go = Scenes.Child(canvas, "CurUi");
            Scenes.Child(go, "TitleBg/CloseButton").AddComponent<Button>();
            Scenes.Child(go, "ShopButton").AddComponent<Button>();
            foreach (string t in new[] { "TimeText", "JoinDes", "ActDes", "scrollrect/AwardDes" })
            {
                Scenes.Child(go, t).AddComponent<Text>();
            }
            go.AddComponent<BuyDrawBoard>();
            EngineLoop.Step();
            Assert.Equal("活动时间：2026/02/01 - 2026/02/28", go.transform.Find("TimeText").GetComponent<Text>().text);
            Assert.Equal("充值抽奖", go.transform.Find("JoinDes").GetComponent<Text>().text);
            Assert.Equal("奖励", go.transform.Find("scrollrect/AwardDes").GetComponent<Text>().text);

            go.transform.Find("TitleBg/CloseButton").GetComponent<Button>().onClick.Invoke();
            EngineLoop.Step();
            Assert.True(canvas == null);
        }
        finally
        {
            controls.Active_info_Dic.Remove(type);
        }
    }
}
