using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The carrier month-card panels for a first subscription (FirstCommonCardPannel: welfare card, FirstsupremacyCardPannel:
// honour card): they open with only the subscribe button; subscribing goes to the SDK for the card and ends unpaid
// (nothing saved); a failed payment shows the failure tip and keeps the subscribe button.
public class FirstMonthCardTests
{
    static string TipText()
    {
        return PopUiManager.GetInstance().CreatePopUI("common/MidAutumnTipBoard").transform.Find("curUi/panelBg/shopSuccess/BuySuccessText").GetComponent<Text>().text;
    }

    [Theory]
    [InlineData("FC", typeof(FirstCommonCardPannel), BuyManager.EN_KindType.e_WelfareMonthCard)]
    [InlineData("FS", typeof(FirstsupremacyCardPannel), BuyManager.EN_KindType.e_HonourMonthCard)]
    public void SubscribeGoesToTheSdkUnpaidAndAFailedPaymentKeepsTheButton(string p, System.Type type, BuyManager.EN_KindType kind)
    {
        EngineLoop.Reset();
        GameObject tip = UiKit.FailDredgeMonthBoard("common/MidAutumnTipBoard");
        int common = MonthCardMag.Internals.GetCommonCmcc();
        int supremacy = MonthCardMag.Internals.GetSupremacyCmcc();
        GameObject panel = UiKit.MonthCardPanel(p, type);
        Assert.True(UiKit.Shown(panel.transform, p + "SubscibeB"));
        Assert.False(UiKit.Shown(panel.transform, p + "GetAwardB"));
        Assert.False(UiKit.Shown(panel.transform, p + "GetAward_grayB"));

        UiKit.Press(panel.transform, p + "SubscibeB");
        Assert.Equal(kind, BuyManager.GetInstance().CurBuyKindType);
        Assert.Equal(common, MonthCardMag.Internals.GetCommonCmcc());
        Assert.Equal(supremacy, MonthCardMag.Internals.GetSupremacyCmcc());

        panel.transform.Find(p + "SubscibeB").gameObject.SetActive(false);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, kind, EN_PAYSTATE.e_failed);
        Assert.Equal("订阅月卡失败，请稍后重试!", TipText());
        Assert.True(UiKit.Shown(panel.transform, p + "SubscibeB"));
        Assert.False(UiKit.Shown(panel.transform, p + "GetAward_grayB"));
        Object.Destroy(panel);
        EngineLoop.Step();
    }
}
