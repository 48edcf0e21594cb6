using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The carrier (China Unicom) VIP subscription board: its rule button shows the carrier's rule under the
// "VIP会员礼包" title; subscribing goes to the SDK and ends unpaid (no subscription saved); a failed payment
// shows the failure notice and keeps the subscribe button; the close button removes the board.
public class CuccBoardTests
{
    static string BoardText(string path)
    {
        return PopUiManager.GetInstance().CreatePopUI("common/FailDredgeMonthBoard").transform.Find("curUi/panelBg/shopSuccess/" + path).GetComponent<Text>().text;
    }

    [Fact]
    public void RuleSubscribeAndFailedPayment()
    {
        EngineLoop.Reset();
        GameObject fail = Resources.Load("common/FailDredgeMonthBoard") as GameObject;
        if (fail.GetComponent<FailDredgeMonth>() == null)
        {
            Scenes.Child(fail, "curUi/panelBg/shopSuccess/Sure").AddComponent<Button>();
            Scenes.Child(fail, "curUi/panelBg/shopSuccess/BuySuccessText").AddComponent<Text>();
            Scenes.Child(fail, "curUi/panelBg/shopSuccess/contenttitle/Text").AddComponent<Text>();
            fail.AddComponent<FailDredgeMonth>();
        }
        FunctionSwitch.CHANNEL_MONO = "2";
        Assert.Equal(MonthCardMag.Channel.CUCC, MonthCardMag.Internals.GetChannel());
        int subscribed = MonthCardMag.Internals.GetCucc();

        GameObject go = new GameObject("CuccBoard");
        foreach (string b in new[] { "SRuleB", "CloseButton", "SubscribeB" }) { Scenes.Child(go, "root/" + b).AddComponent<Image>(); Scenes.Child(go, "root/" + b).AddComponent<Button>(); }
        Scenes.Child(go, "root/Bgimage").AddComponent<Image>();
        var board = go.AddComponent<CuccBoard>();
        board.zAwake();

        go.transform.Find("root/SRuleB").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("VIP会员礼包", BoardText("contenttitle/Text"));
        Assert.StartsWith("1.本业务为沃商店沃玩+会员业务", BoardText("BuySuccessText"));

        go.transform.Find("root/SubscribeB").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(BuyManager.EN_KindType.e_VipCucc, BuyManager.GetInstance().CurBuyKindType);
        Assert.Equal(subscribed, MonthCardMag.Internals.GetCucc());

        go.transform.Find("root/SubscribeB").gameObject.SetActive(false);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_VipCucc, EN_PAYSTATE.e_failed);
        Assert.Equal("订阅月卡失败，请稍后重试", BoardText("BuySuccessText"));
        Assert.True(go.transform.Find("root/SubscribeB").gameObject.activeSelf);
        Assert.Equal(subscribed, MonthCardMag.Internals.GetCucc());

        go.transform.Find("root/CloseButton").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        Assert.True(go == null);
    }
}
