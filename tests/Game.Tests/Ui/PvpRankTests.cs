using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A PVP rank row: the first three show a medal instead of the number, the player's own row is lit.
public class PvpRankTests
{
    [Fact]
    public void RankRowShowsMedalForTopThreeAndLightsThePlayersRow()
    {
        EngineLoop.Reset();
        var item = ScreenKit.Open<PVP_RankItem>("nameText:Text", "scoreText:Text", "rankText:Text", "rankIcon:Image", "PlayerBg");
        BaseData.Instance.PlayerRank = 7;
        item.RefreshData(new PVP_RankData { m_name = "ann", m_score = 900, m_rank = 2 });
        Assert.Equal("ann", ScreenKit.Get<Text>(item, "nameText").text);
        Assert.Equal("900", ScreenKit.Get<Text>(item, "scoreText").text);
        Assert.True(item.transform.Find("rankIcon").gameObject.activeSelf);
        Assert.False(item.transform.Find("rankText").gameObject.activeSelf);
        Assert.False(item.transform.Find("PlayerBg").gameObject.activeSelf);
        item.RefreshData(new PVP_RankData { m_name = "me", m_score = 10, m_rank = 7 });
        Assert.Equal("7", ScreenKit.Get<Text>(item, "rankText").text);
        Assert.True(item.transform.Find("rankText").gameObject.activeSelf);
        Assert.True(item.transform.Find("PlayerBg").gameObject.activeSelf);
    }
}
