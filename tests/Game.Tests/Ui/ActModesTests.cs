using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The server activity views (UIActMode): a text mode shows the activity's tips, title, dates and text.
public class ActModesTests
{
    [Fact]
    public void TextModesShowTheActivity()
    {
        EngineLoop.Reset();
        var act = new UDAct { m_tips = "tip", m_title = "Spring", m_beginTime = "2026-01-02", m_endTime = "2026-02-03", m_description = "desc" };
        var five = ScreenKit.Open<ActModeFive>("TipsText:Text", "TitleText:Text", "TimeText:Text", "ScrollRect/DescribeText:Text");
        five.Refresh(act);
        Assert.Equal(5, five.m_modeID);
        Assert.Equal("Spring", ScreenKit.Get<Text>(five, "TitleText").text);
        Assert.Equal("2026-01-02 - 2026-02-03", ScreenKit.Get<Text>(five, "TimeText").text);
        Assert.Equal("desc", ScreenKit.Get<Text>(five, "ScrollRect/DescribeText").text);
        var eight = ScreenKit.Open<ActModeEight>("TipsText:Text", "TitleText:Text", "TimeText:Text", "DescribeText:Text");
        eight.Refresh(act);
        Assert.Equal(8, eight.m_modeID);
        Assert.Equal("tip", ScreenKit.Get<Text>(eight, "TipsText").text);
    }

    [Fact]
    public void NoticeItemMarksAnOpenActivityAndGreysAPastOne()
    {
        EngineLoop.Reset();
        var item = ScreenKit.Open<UINoticeItem>("NameText:Text", "Select", "New", "Hot", "Limit", "Return", "Past");
        var now = System.DateTime.Now;
        item.Refresh(new UDAct { m_name = "Hot act", m_mark = 2, m_beginTime = now.AddDays(-1).ToString("yyyy-MM-dd"), m_endTime = now.AddDays(2).ToString("yyyy-MM-dd") });
        Assert.Equal("Hot act", ScreenKit.Get<Text>(item, "NameText").text);
        Assert.True(item.transform.Find("Hot").gameObject.activeSelf);
        Assert.False(item.transform.Find("New").gameObject.activeSelf);
        Assert.False(item.transform.Find("Past").gameObject.activeSelf);
        item.Refresh(new UDAct { m_name = "Old", m_mark = 2, m_beginTime = "2020-01-01", m_endTime = "2020-02-01" });
        Assert.True(item.transform.Find("Past").gameObject.activeSelf);
        Assert.False(item.transform.Find("Hot").gameObject.activeSelf);
    }
}
