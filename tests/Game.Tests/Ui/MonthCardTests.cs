using System;
using UnityEngine;
using Xunit;

// Month cards: the daily gift is due again the day after the last claim; the dredge boards show the card's awards.
public class MonthCardTests
{
    [Fact]
    public void DailyGiftIsDueTheDayAfterTheSavedClaimAndChannelFollowsTheOperator()
    {
        EngineLoop.Reset();
        var mag = MonthCardMag.Internals;
        DateTime now = new DateTime(2026, 12, 10, 12, 0, 0);
        mag.SaveCommonCmccR(now.ToString());
        mag.SaveCuccR(now.AddDays(-2).ToString());
        Assert.False(mag.IsCommonSetLastSign(now.AddHours(3)));
        Assert.True(mag.IsCommonSetLastSign(now.AddDays(1)));
        Assert.True(mag.IsCuccSetLastSign(now));
        mag.SetCommonCmcc(2);
        Assert.Equal(2, (int)SaveManager.Instance.GetCommonCmcc());
        string old = FunctionSwitch.CHANNEL_MONO;
        FunctionSwitch.CHANNEL_MONO = "3";
        Assert.Equal(MonthCardMag.Channel.CTCC, mag.GetChannel());
        FunctionSwitch.CHANNEL_MONO = "9";
        Assert.Equal(MonthCardMag.Channel.CMCC, mag.GetChannel());
        FunctionSwitch.CHANNEL_MONO = old;
    }

    [Fact]
    public void SuccessBoardListsTheDailyAwardsAndSureCloses()
    {
        EngineLoop.Reset();
        const string p = "curUi/panelBg/shopSuccess/";
        var board = UiKit.SuccessDredgeMonth(new GameObject("SuccessDredgeMonth"));
        var mag = MonthCardMag.Internals;
        mag.isHaveGun = true;
        var first = mag.GetFirstAward(BuyManager.EN_KindType.e_SmallGold, MonthCardMag.EN_MonthCardType.EN_COMMONCMCC);
        var daily = mag.GeteverydayAward(MonthCardMag.EN_MonthCardType.EN_COMMONCMCC);
        board.mReset("bought", first, daily);
        Assert.Equal("bought", UiKit.Text(board, p + "buySuccessText"));
        Assert.Equal("300 diamonds", UiKit.Text(board, p + "WeaponImgText"));
        Transform grid = board.transform.Find(p + "Gird");
        Assert.Equal(3, grid.childCount);
        Assert.Equal("10 diamonds", grid.GetChild(1).Find("EveryText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("2000 gold", grid.GetChild(2).Find("EveryText").GetComponent<UnityEngine.UI.Text>().text);
        bool sent = false;
        vp_GlobalCallback got = () => sent = true;
        vp_GlobalEvent.Register(EventName.AWARD_SUCCESS, got);
        UiKit.Press(board, p + "Sure");
        vp_GlobalEvent.Unregister(EventName.AWARD_SUCCESS, got);
        EngineLoop.Step();
        Assert.True(sent);
        Assert.True(board == null);
    }

    [Fact]
    public void FailBoardShowsTheMessageAndSureCloses()
    {
        EngineLoop.Reset();
        const string p = "curUi/panelBg/shopSuccess/";
        GameObject root = UiKit.Build(new GameObject("FailDredgeMonth"), p + "Sure:Button", p + "BuySuccessText:Text", p + "contenttitle/Text:Text");
        var board = root.AddComponent<FailDredgeMonth>();
        board.mReset("not paid", "month card");
        Assert.Equal("not paid", UiKit.Text(board, p + "BuySuccessText"));
        Assert.Equal("month card", UiKit.Text(board, p + "contenttitle/Text"));
        UiKit.Press(board, p + "Sure");
        Assert.True(board == null);
    }
}
