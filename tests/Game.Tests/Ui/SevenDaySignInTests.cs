using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The seven-day sign-in board: each day shows its sign_in_award.txt award; a new player (the menu's start loads the
// saved sign-in) is on day 1, not yet signed, and the award button signs today in: the day's award is added, the day
// is shaded and the button greys.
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
            SaveManager.Instance.loadSignInDate();
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            SignInManager sign = OpenSignIn();
            Transform board = sign.transform.Find("signInCanvas/signInBoard");

            Assert.Equal("400", Item(sign, 4, "number").GetComponent<Text>().text);
            Assert.Equal("600", Item(sign, 6, "number").GetComponent<Text>().text);
            Assert.False(Item(sign, 1, "shade").gameObject.activeSelf);
            Assert.True(board.Find("getAward").gameObject.activeSelf);
            Assert.False(SignInManager.isGetOver());

            board.Find("getAward").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(gold + 200, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(1, SignInManager.m_isSignDay);
            Assert.True(SignInManager.isGetOver());
            Assert.True(Item(sign, 1, "shade").gameObject.activeSelf);
            Assert.True(Item(sign, 1, "finish").gameObject.activeSelf);
            Assert.False(Item(sign, 2, "shade").gameObject.activeSelf);
            Assert.False(board.Find("getAward").gameObject.activeSelf);
            Assert.True(board.Find("getAward_gray").gameObject.activeSelf);
            Assert.True(SaveManager.Instance.GetSignInToday());

            // a second press the same day gives nothing more
            board.Find("getAward").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(gold + 200, (int)PlayerDataManager.GetInstance().GoldMoney);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
