using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Buying more bounty (golden) challenges: the board names the price of the day's buy; a paid buy goes
// to the SDK and ends unpaid (no times added); a diamond buy without diamonds pops the diamond gift.
public class ShopPaymentTests
{
    static GoldenBuyBoard Open()
    {
        GameObject go = new GameObject("GoldenBuyBoard");
        foreach (string t in new[] { "NeedDiamondText", "BuyCountText", "LittleTitleText", "TitleText" })
        {
            Scenes.Child(go, "Canvas/" + t).AddComponent<Text>();
        }
        Scenes.Child(go, "Canvas/BuyButton").AddComponent<Button>();
        Scenes.Child(go, "Canvas/CancelButton").AddComponent<Button>();
        Scenes.Child(go, "Canvas/TipText");
        Scenes.Child(go, "Canvas/TipText_CatDog");
        return go.AddComponent<GoldenBuyBoard>();
    }

    static void Press(GoldenBuyBoard board)
    {
        board.transform.Find("Canvas/BuyButton").GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void GoldenBuyIsPricedByTheDaysCountAndEndsUnpaid()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SaveGoldenTimesBuyCount(EN_MODETYPE.E_Golden1, 1);
        GoldenBuyBoard board = Open();
        board.Refresh(EN_MODETYPE.E_Golden1);
        Assert.Equal("每日首次购买次数仅需2元", board.transform.Find("Canvas/NeedDiamondText").GetComponent<Text>().text);
        Assert.Equal("赏金次数购买一", board.transform.Find("Canvas/TitleText").GetComponent<Text>().text);

        Press(board);
        Assert.False(board.gameObject.activeSelf);
        Assert.Equal(EN_MODETYPE.E_Golden1, GoldenStatic.m_curModeType);
        Assert.Equal(1, SaveManager.Instance.LoadGoldenTimesBuyCount(EN_MODETYPE.E_Golden1));
        Assert.Equal(0, SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden1));
    }

    [Fact]
    public void DiamondBuyWithoutDiamondsPopsTheDiamondGift()
    {
        EngineLoop.Reset();
        PlayerDataManager.GetInstance().DiamondsChange(-(int)PlayerDataManager.GetInstance().Diamonds);
        GoldenBuyBoard board = Open();
        board.Refresh(EN_MODETYPE.E_Golden5);
        Assert.Equal("1000钻石购买一次", board.transform.Find("Canvas/NeedDiamondText").GetComponent<Text>().text);

        Press(board);
        PresentModel gift = Object.FindObjectOfType<PresentModel>();
        Assert.NotNull(gift);
        Assert.Equal(BuyManager.EN_KindType.e_VeryBigDiamond, gift.m_kindType);
        Assert.Equal(0, SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden5));
    }
}
