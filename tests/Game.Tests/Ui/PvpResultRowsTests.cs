using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PVP result pieces: the end banner shows the victory or the defeat half; an award row of the result names
// diamonds (8888), gold (9999) and honor (5555) itself and other items by items.txt, with the count; a ranking row
// shows the rank, name and score of its server rank info.
public class PvpResultRowsTests
{
    static PvpVictoryItem Award()
    {
        GameObject go = new GameObject("award");
        Scenes.Child(go, "Icon").AddComponent<Image>();
        Scenes.Child(go, "Num").AddComponent<Text>();
        Scenes.Child(go, "Name").AddComponent<Text>();
        return go.AddComponent<PvpVictoryItem>();
    }

    static string Text(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

    [Fact]
    public void BannerAwardRowsAndRankingRowShowTheirData()
    {
        EngineLoop.Reset();
        GameObject end = new GameObject("PvpEndBoard");
        Scenes.Child(end, "Success");
        Scenes.Child(end, "Fail");
        var banner = end.AddComponent<PvpEndBoard>();
        banner.Init(false, 0);
        Assert.False(end.transform.Find("Success").gameObject.activeSelf);
        Assert.True(end.transform.Find("Fail").gameObject.activeSelf);
        banner.Init(true, 0);
        Assert.True(end.transform.Find("Success").gameObject.activeSelf);
        Assert.False(end.transform.Find("Fail").gameObject.activeSelf);

        PvpVictoryItem award = Award();
        award.init(8888, 30);
        Assert.Equal("钻石", Text(award, "Name"));
        Assert.Equal("30", Text(award, "Num"));
        award.init(9999, 500);
        Assert.Equal("金币", Text(award, "Name"));
        award.init(5555, 8);
        Assert.Equal("荣誉币", Text(award, "Name"));
        award.init(2, 4);
        Assert.Equal("RPG", Text(award, "Name"));
        Assert.Equal("4", Text(award, "Num"));

        GameObject row = new GameObject("rankingItem");
        foreach (string t in new[] { "Num", "Name", "Ranking" }) Scenes.Child(row, t).AddComponent<Text>();
        var rank = row.AddComponent<RankingItem>();
        rank.executeInit(new PopGiftManager.ActiveQueryRank.RankInfo { m_ranking = "3", m_nanel = "Ace", m_score = "1200" });
        Assert.Equal("3", Text(rank, "Ranking"));
        Assert.Equal("Ace", Text(rank, "Name"));
        Assert.Equal("1200", Text(rank, "Num"));
    }
}
