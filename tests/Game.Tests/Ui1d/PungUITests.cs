using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The survival (PUBG) mode screen: it shows the player's name, the rule text and the grade of the saved score;
// with the survival rank closed it offers to reconnect; the server time offers the daily reward a day after
// the last one; the rule panel opens and closes.
public class PungUITests
{
    static PungUI Open()
    {
        GameObject go = new GameObject("PungUI");
        foreach (string b in new[] { "notice/firstBattleButton", "powerStageButton", "notice/connectButton",
            "name/refreshbutton", "RuleBut", "RuleInfoPanel/Background/closeButton" })
        {
            Scenes.Child(go, "root/" + b).AddComponent<Image>();
            Scenes.Child(go, "root/" + b).AddComponent<Button>();
        }
        foreach (string i in new[] { "DivisionLogo", "DivisionType", "DivisionLv" })
        {
            Scenes.Child(go, "root/DivisionPanel/" + i).AddComponent<Image>();
        }
        foreach (string t in new[] { "name/nameText", "DivisionPanel/Rank", "DivisionPanel/ScoreText",
            "RuleInfoPanel/ruleDesc/scrollrect/Text" })
        {
            Scenes.Child(go, "root/" + t).AddComponent<Text>();
        }
        GameObject advanced = Scenes.Child(go, "root/PUBGAdvanced");
        advanced.SetActive(false);
        advanced.AddComponent<PubgAdvancedBoard>();
        Scenes.Child(go, "root/notice/scrollrect/grid/rankItem");
        Scenes.Child(go, "root/notice/rankNeterror");
        return go.AddComponent<PungUI>();
    }

    static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
    }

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
            PungUI ui = Open();
            Transform root = ui.transform.Find("root");
            GameObject daily = root.Find("powerStageButton").gameObject;
            daily.SetActive(false);
            EngineLoop.Step();
            Assert.Equal("老兵", root.Find("name/nameText").GetComponent<Text>().text);
            Assert.Equal("1.每局共有多名玩家参加\n2.安全区会不断缩小，留在安全区外会持续掉血\n3.最后存活的玩家获胜", root.Find("RuleInfoPanel/ruleDesc/scrollrect/Text").GetComponent<Text>().text);
            Assert.Equal(PUBGDataMag.PUBGGrade.GoldGrade, PUBGDataMag.Instance.M_PUBGGrade);
            Assert.True(root.Find("notice/connectButton").gameObject.activeSelf);
            Assert.True(root.Find("notice/rankNeterror").gameObject.activeSelf);

            StepUntil(() => daily.activeSelf);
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
