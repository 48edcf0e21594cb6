using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The seven-day sign-in board: each day shows its sign_in_award.txt award, the days already signed are shaded,
// and the award button signs today in: the day's award is added, the day is shaded and the button greys.
public class SevenDaySignInTests
{
    static Transform Item(SignInManager s, int day, string child)
    {
        return s.transform.Find("signInCanvas/signInBoard/AwardScroll/grid/SignInItem" + day + "/" + child);
    }

    [Fact]
    public void TodaysAwardIsAddedAndTheDayShaded()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            UiKit.GetBoard();
            PushManager.Instance.GetClosePointConfig("");
            GlobalLevelData.Instance.m_curScene = "MenuScene";
            // the fourth day, not yet signed; last signed on the server's today, so the time reply changes nothing
            System.DateTime today = HttpUtility.StrToDateTime(System.DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
            SignInManager.m_signDay = 3;
            SignInManager.m_isSignDay = 0;
            SignInManager.m_lastYear = today.Year;
            SignInManager.m_lastMonth = today.Month;
            SignInManager.m_lastDay = today.Day;

            GameObject go = new GameObject("signInSystem");
            GameObject board = Scenes.Child(go, "signInCanvas/signInBoard");
            ScrollRect scroll = Scenes.Child(board, "AwardScroll").AddComponent<ScrollRect>();
            scroll.content = Scenes.Child(board, "AwardScroll/grid").AddComponent<RectTransform>();
            for (int i = 1; i <= 7; i++)
            {
                foreach (string c in new[] { "itemImg", "BG", "shade", "finish" }) Scenes.Child(board, "AwardScroll/grid/SignInItem" + i + "/" + c).AddComponent<Image>();
                foreach (string c in new[] { "shade", "finish" }) Scenes.Child(board, "AwardScroll/grid/SignInItem" + i + "/" + c).SetActive(false);
                Scenes.Child(board, "AwardScroll/grid/SignInItem" + i + "/number").AddComponent<Text>();
            }
            Scenes.Child(board, "checkText");
            foreach (string b in new[] { "getAward", "getAward_gray" })
            {
                Scenes.Child(board, b).AddComponent<Image>();
                Scenes.Child(board, b).AddComponent<Button>();
            }
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            var sign = go.AddComponent<SignInManager>();
            EngineLoop.Step();

            Assert.Equal("400", Item(sign, 4, "number").GetComponent<Text>().text);
            Assert.Equal("600", Item(sign, 6, "number").GetComponent<Text>().text);
            Assert.True(Item(sign, 3, "shade").gameObject.activeSelf);
            Assert.False(Item(sign, 4, "shade").gameObject.activeSelf);
            Assert.True(board.transform.Find("getAward").gameObject.activeSelf);
            Assert.False(SignInManager.isGetOver());

            board.transform.Find("getAward").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(gold + 400, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(1, SignInManager.m_isSignDay);
            Assert.True(SignInManager.isGetOver());
            Assert.True(Item(sign, 4, "shade").gameObject.activeSelf);
            Assert.True(Item(sign, 4, "finish").gameObject.activeSelf);
            Assert.False(board.transform.Find("getAward").gameObject.activeSelf);
            Assert.True(board.transform.Find("getAward_gray").gameObject.activeSelf);
            Assert.True(SaveManager.Instance.GetSignInToday());

            // a second press the same day gives nothing more
            board.transform.Find("getAward").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(gold + 400, (int)PlayerDataManager.GetInstance().GoldMoney);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
