using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The welfare (common) month card's daily award (OwnCommonCardPannel): the claim is offered when the last claim is a
// day old; it asks the time server, saves the claim time, adds the card's two month_card.txt awards (diamonds and gold), tells
// "成功领取奖励!" and greys the button; reopened the same day, only the grey button shows. The panel lists the card's awards,
// one prize item each (made from the grid's template) with the award's name.
public class OwnCommonCardTests
{
    static GameObject Panel()
    {
        GameObject go = new GameObject("OwnCommonCard");
        UiKit.Build(go, "OCSubscibeB:Button", "OCGetAwardB:Button", "OCGetAward_grayB:Button", "OCGrid/OCPrizeItem/Image:Image",
            "OCGrid/OCPrizeItem/NumText:Text");
        go.transform.Find("OCGrid/OCPrizeItem").gameObject.AddComponent<OCPrizeItem>();
        go.AddComponent<OwnCommonCardPannel>();
        return go;
    }

    [Fact]
    public void PanelShowsTheCardsDailyAwards()
    {
        EngineLoop.Reset();
        GlobalData.CurrentTime = DateTime.Now;
        var award = MonthCardMag.Internals.GeteverydayAward(MonthCardMag.EN_MonthCardType.EN_COMMONCMCC);
        GameObject go = Panel();
        Transform grid = go.transform.Find("OCGrid");
        Assert.Equal(award.Count + 1, grid.childCount);
        for (int i = 0; i < award.Count; i++)
        {
            Assert.Equal((string)award[i].monthObjectName, grid.GetChild(i + 1).Find("NumText").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void DailyClaimSavesTheTimeAddsTheAwardsAndGreysTheButton()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            GameObject board = UiKit.FailDredgeMonthBoard("common/FailDredgeMonthBoard");
            UiKit.TimeRequestIdle();
            GlobalData.CurrentTime = DateTime.Now;
            MonthCardMag.Internals.SaveCommonCmccR(DateTime.Now.AddDays(-2).ToString());
            int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            var award = MonthCardMag.Internals.GeteverydayAward(MonthCardMag.EN_MonthCardType.EN_COMMONCMCC);
            GameObject go = Panel();
            GameObject getAward = go.transform.Find("OCGetAwardB").gameObject;
            Assert.True(getAward.activeSelf);
            Assert.False(UiKit.Shown(go.transform, "OCGetAward_grayB"));

            UiKit.Press(go.transform, "OCGetAwardB");
            for (int i = 0; i < 300 && getAward.activeSelf; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.False(getAward.activeSelf);
            Assert.True(UiKit.Shown(go.transform, "OCGetAward_grayB"));
            Assert.Equal(GlobalData.CurrentTime.ToString(), MonthCardMag.Internals.GetCommonCmccR().ToString());
            Assert.Equal(GameDefine.EN_ObjectType.ObjectDiamond, award[0].monthObjectInfo.objectType);
            Assert.Equal(GameDefine.EN_ObjectType.ObjectGold, award[1].monthObjectInfo.objectType);
            Assert.Equal(diamonds + award[0].monthObjectInfo.objectNum, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(gold + award[1].monthObjectInfo.objectNum, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal("成功领取奖励!", PopUiManager.GetInstance().CreatePopUI("common/FailDredgeMonthBoard").transform
                .Find("curUi/panelBg/shopSuccess/BuySuccessText").GetComponent<Text>().text);

            GameObject again = Panel();
            Assert.False(UiKit.Shown(again.transform, "OCGetAwardB"));
            Assert.True(UiKit.Shown(again.transform, "OCGetAward_grayB"));
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
