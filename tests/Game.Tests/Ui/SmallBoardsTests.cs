using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Small pop-up boards. Buying energy: the board shows the energy, price, today's buys and recovery time; buy
// spends the diamonds for the energy and closes. Division change: the board shows the up- or down-grade art
// against the saved division and saves the new one; close removes it. Weapon description: star, name and
// introduction from wpnConfig.txt and the skill from SkillConfig.txt. Gift tip: a diamond gift spends its price
// for the goods.txt goods and closes; a money gift ends unpaid and closes on the buy-state answer. A 3D tip shows
// the text and picture its message gives and is gone after 0.75 s. The main menu's 3D background hides and shows
// with the screens that ask for it and swaps to the survival-mode picture and back.
public class SmallBoardsTests
{
    static string Text(GameObject go, string path)
    {
        return go.transform.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void BuyEnergyBoardSpendsDiamondsForEnergyAndCloses()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("UIBuyEnergy");
        GameObject go = Scenes.Child(canvas, "CurUi");
        foreach (string t in new[] { "TitleText", "LittleTitleText", "NeedDiamondText", "BuyCountText", "TipText" })
        {
            Scenes.Child(go, t).AddComponent<Text>();
        }
        Scenes.Child(go, "BuyButton").AddComponent<Button>();
        Scenes.Child(go, "CancelButton").AddComponent<Button>();
        UIBuyEnergy board = go.AddComponent<UIBuyEnergy>();
        EnergyMgr energy = EnergyMgr.Instance;
        energy.Init();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(30 - (int)player.Diamonds);

        board.SetInfo("购买行动力", EnergyMgr.BUY_ENERGY, EnergyMgr.BUY_DIAMOND, energy.m_buyCount, EnergyMgr.RECOVER_MINUTES);
        Assert.Equal("是否确认购买<color=#28ff00>10点</color>行动力,需消耗", Text(go, "LittleTitleText"));
        Assert.Equal("20", Text(go, "NeedDiamondText"));
        Assert.Equal("(今日已购买0次)", Text(go, "BuyCountText"));
        Assert.Equal("小提示：行动力每6分钟恢复1点", Text(go, "TipText"));
        int before = energy.m_energy;
        go.transform.Find("BuyButton").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        Assert.Equal(10, (int)player.Diamonds);
        Assert.Equal(before + 10, energy.m_energy);
        Assert.Equal(1, energy.m_buyCount);
        Assert.True(canvas == null);
    }

    [Fact]
    public void DivisionBoardShowsUpOrDownGradeAndSavesTheDivision()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("DivisionUpdateBoard");
        GameObject go = Scenes.Child(canvas, "CurUi");
        foreach (string i in new[] { "BG", "Title", "DivisionLogo", "DivisionType", "DivisionLv" })
        {
            Scenes.Child(go, "PanelBg/Board/" + i).AddComponent<Image>();
        }
        Scenes.Child(go, "PanelBg/Board/CloseButton").AddComponent<Button>();
        go.AddComponent<AudioSource>();
        go.AddComponent<DivisionUpdate>();
        Image bg = go.transform.Find("PanelBg/Board/BG").GetComponent<Image>();
        SaveManager.Instance.SavePlayerDivision(3);

        vp_GlobalEvent<int>.Send(EventName.DIVISION_UPDATE, 4);
        Assert.Equal("UpgradeSuccessBG", bg.sprite.name);
        Assert.Equal(4, SaveManager.Instance.GetPlayerDivision());
        vp_GlobalEvent<int>.Send(EventName.DIVISION_UPDATE, 2);
        Assert.Equal("UpgradeFailBG", bg.sprite.name);
        Assert.Equal(2, SaveManager.Instance.GetPlayerDivision());

        go.transform.Find("PanelBg/Board/CloseButton").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        Assert.True(canvas == null);
    }

    [Fact]
    public void WeaponDescriptionComposesStarNameIntroductionAndSkill()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("WeaponDesBoard");
        GameObject go = Scenes.Child(canvas, "CurUi");
        Scenes.Child(go, "PanelBg/shopSuccess/CloseButton").AddComponent<Button>();
        Scenes.Child(go, "PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        go.AddComponent<UIWeaponDesBoard>().Refresh("2");
        Assert.Equal("<color=#FFA300>3星品质</color>  AWM\n<color=#AFAFAF>One shot, one kill</color>"
            + "\n\n<color=#FFA300>技能</color>  Laser Beam\n<color=#AFAFAF>Fires a laser that freezes what it hits</color>",
            Text(go, "PanelBg/shopSuccess/buySuccessText"));
        go.transform.Find("PanelBg/shopSuccess/CloseButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(canvas == null);
    }

    static GiftTipBoard Gift(BuyManager.KindsInfo kind)
    {
        GameObject go = new GameObject("GiftTipBoard");
        Scenes.Child(go, "CurUi/GiftBoard/GiftIcon").AddComponent<Image>();
        Scenes.Child(go, "CurUi/GiftBoard/BuyButton").AddComponent<Button>();
        Scenes.Child(go, "CurUi/GiftBoard/CloseButton").AddComponent<Button>();
        GiftTipBoard board = go.AddComponent<GiftTipBoard>();
        board.SetKindInfo(kind);
        return board;
    }

    [Fact]
    public void GiftTipSellsADiamondGiftAndWaitsOnAMoneyGift()
    {
        EngineLoop.Reset();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(100 - (int)player.Diamonds);
        // no goods left waiting for another purchase's return (BuyManager keeps them until a buy ends)
        BuyManager.GetInstance().ClearReturnBuy();
        int gold = (int)player.GoldMoney;
        BuyManager.KindsInfo forDiamonds = BuyManager.GetInstance().GetKindsById(BuyManager.EN_KindType.e_SmallGold);
        Assert.Equal("presentUI/gold_5000", forDiamonds.preName);
        GiftTipBoard board = Gift(forDiamonds);
        Assert.Equal("gold_5000", board.transform.Find("CurUi/GiftBoard/GiftIcon").GetComponent<Image>().sprite.name);
        board.transform.Find("CurUi/GiftBoard/BuyButton").GetComponent<Button>().onClick.Invoke();
        int left = 100 - (int)(float)forDiamonds.goodPrice;
        Assert.Equal(left, (int)player.Diamonds);
        Assert.Equal(gold + 5000, (int)player.GoldMoney);
        Assert.True(board == null);

        board = Gift(BuyManager.GetInstance().GetKindsById(BuyManager.EN_KindType.e_SmallDiamond));
        board.transform.Find("CurUi/GiftBoard/BuyButton").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        Assert.False(board == null);
        Assert.Equal(left, (int)player.Diamonds);
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        EngineLoop.Step();
        Assert.True(board == null);
    }

    [Fact]
    public void TipShowsItsMessageAndGoesAway()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("ShowTips3D");
        Scenes.Child(go, "TipsContent/tipsImage").AddComponent<Image>();
        Scenes.Child(go, "TipsContent/TipsTextInfo").AddComponent<Text>();
        go.AddComponent<ShowTips3D>();
        EngineLoop.Step();
        vp_TargetEvent<GameDefine.MessageType, object>.Send(go, "TargetMessageType", GameDefine.MessageType.MSG_SHOWTIPS3D,
            new ShowTips3D.TipsInfo { textinfo = "小心油桶", imagename = "tips/oil" });
        Assert.Equal("小心油桶", Text(go, "TipsContent/TipsTextInfo"));
        Assert.Equal("oil", go.transform.Find("TipsContent/tipsImage").GetComponent<Image>().sprite.name);
        float start = Time.time;
        while (Time.time - start < 0.6f)
        {
            EngineLoop.Step();
        }
        Assert.False(go == null);
        while (Time.time - start < 0.9f)
        {
            EngineLoop.Step();
        }
        Assert.True(go == null);
    }

    [Fact]
    public void MenuBackgroundHidesShowsAndSwapsForSurvival()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("Background3D");
        Image bg = Scenes.Child(go, "PanelBg").AddComponent<Image>();
        GameObject player = Scenes.Child(go, "playerPanel");
        go.AddComponent<Background3DUI>();
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        Assert.False(bg.gameObject.activeSelf || player.activeSelf);
        vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
        Assert.True(bg.gameObject.activeSelf && player.activeSelf);
        vp_GlobalEvent.Send(EventName.CHANGEPUBGBG);
        Assert.Equal("PUNGBg", bg.sprite.name);
        vp_GlobalEvent.Send(EventName.BACKOLDBG);
        Assert.Equal("bg_mian", bg.sprite.name);
    }
}
