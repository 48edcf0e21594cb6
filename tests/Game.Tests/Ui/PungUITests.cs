using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The survival (PUBG) mode screen: it shows the player's name, the rule text and the grade of the saved score;
// with the survival rank closed it offers to reconnect; the server time offers the daily reward a day after
// the last one; the rule panel opens and closes.
public class PungUITests
{
    [Fact]
    public void ShowsGradeRuleAndDailyRewardAfterADay()
    {
        EngineLoop.Reset();
        // A fresh PopGiftManager: an earlier test that ended with a server ask open (time, activity control, rank)
        // leaves its one-at-a-time flag set, and the next ask would return without calling back.
        PopGiftManager.Internals = null;
        GameServerSetting.Url = GameServer.Start();
        try
        {
            SaveManager.Instance.SavePlayerNetName("老兵");
            SaveManager.Instance.SetPUBGScore(chiji_points.Instance().getIntById("2", "total_points"));
            SaveManager.Instance.SaveForTheLastTime(EN_MODETYPE.E_Pung, DateTime.Now.AddDays(-2).ToString());
            PopGiftManager.Internals.ActiveControls.Active_info_Dic.Remove(PopGiftManager.ActiveType.EnmActiveTypeSurvivalMode);
            PungUI ui = UiKit.PungUI();
            Transform root = ui.transform.Find("root");
            GameObject daily = root.Find("powerStageButton").gameObject;
            daily.SetActive(false);
            EngineLoop.Step();
            Assert.Equal("老兵", root.Find("name/nameText").GetComponent<Text>().text);
            Assert.Equal("1.每局共有多名玩家参加\n2.安全区会不断缩小，留在安全区外会持续掉血\n3.最后存活的玩家获胜", root.Find("RuleInfoPanel/ruleDesc/scrollrect/Text").GetComponent<Text>().text);
            Assert.Equal(PUBGDataMag.PUBGGrade.GoldGrade, PUBGDataMag.Instance.M_PUBGGrade);
            Assert.True(root.Find("notice/connectButton").gameObject.activeSelf);
            Assert.True(root.Find("notice/rankNeterror").gameObject.activeSelf);

            UiKit.StepUntil(() => daily.activeSelf, 300);
            Assert.True(daily.activeSelf);
            vp_GlobalEvent.Send(EventName.PUBG_HIDEDAILY);
            Assert.False(daily.activeSelf);

            root.Find("RuleBut").GetComponent<Button>().onClick.Invoke();
            Assert.True(root.Find("RuleInfoPanel").gameObject.activeSelf);
            root.Find("RuleInfoPanel/Background/closeButton").GetComponent<Button>().onClick.Invoke();
            Assert.False(root.Find("RuleInfoPanel").gameObject.activeSelf);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
