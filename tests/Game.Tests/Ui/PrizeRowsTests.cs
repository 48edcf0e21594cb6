using UnityEngine;
using Xunit;
using static GameDefine;

// Two list rows: the gold-mine ranking row shows a server rank entry (place, name, score); the mid-autumn lottery
// prize cell names its prize, adds the count only for a real-world prize, and sizes the icon by the prize kind.
public class PrizeRowsTests
{
    [Fact]
    public void RankingRowAndLotteryPrizeCellShowTheirEntry()
    {
        EngineLoop.Reset();
        GameObject row = UiKit.Build(new GameObject("GoldenRankingItem"), "Num:Text", "Name:Text", "Ranking:Text");
        GoldenRankingItem rank = row.AddComponent<GoldenRankingItem>();
        rank.executeInit(new PopGiftManager.ActiveQueryRank.RankInfo { m_ranking = "3", m_nanel = "老兵", m_score = "8800" });
        Assert.Equal("3", UiKit.Text(rank, "Ranking"));
        Assert.Equal("老兵", UiKit.Text(rank, "Name"));
        Assert.Equal("8800", UiKit.Text(rank, "Num"));

        GameObject cell = UiKit.Build(new GameObject("PrizeItem"), "Image:Image", "Text:Text");
        AutumnLuckDrawPrizeItem prize = cell.AddComponent<AutumnLuckDrawPrizeItem>();
        prize.zAwake(0);
        prize.mReset(new AutumnLuckDarwMag.AutumnDrawObjectInfo { objectInfo = ObjectInfo.ObjectInfos(EN_ObjectType.ObjectTrueThing, 1, 2), goodsName = "月饼礼盒" });
        Assert.Equal("月饼礼盒*2", UiKit.Text(prize, "Text"));
        Assert.Equal(Vector3.one * 0.8f, cell.transform.Find("Image").localScale);
        prize.mReset(new AutumnLuckDarwMag.AutumnDrawObjectInfo { objectInfo = ObjectInfo.ObjectInfos(EN_ObjectType.ObjectDiamond, 0, 88), goodsName = "钻石88" });
        Assert.Equal("钻石88", UiKit.Text(prize, "Text"));
        Assert.Equal(Vector3.one * 0.6f, cell.transform.Find("Image").localScale);
    }
}
