using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shipped economy tables as a new player meets them: each money good goes to the
// payment by its own pay code at its own price, goods priced in diamonds and in gold are paid in them; the main-line
// mission list opens on its first mission; the welfare month card shows its gun and pays its daily awards; a plunder
// grants gun 1's part (items type 9) into the debris store; the month's sign-in calendar pays its day's award.
public class NewPlayerTablesTests
{
    // A new player's data as the title's first start sets it (initial_info), on the menu's engine loop.
    static void NewPlayer()
    {
        EngineLoop.Reset();
        // The title reads the weapon table with the save's gun parts and the item lists first (an earlier test may
        // have left no gun parts, or its own items).
        WeaponDataManager.instance.weaponDataInitLocal();
        ItemManager.instance.initItems();
        PlayerDataManager.GetInstance().initDefaultData();
        PlayerDataManager.GetInstance().Init();
    }

    static PlayerDataManager Player => PlayerDataManager.GetInstance();

    [Fact]
    public void EachGoodIsPaidByItsOwnCodeOrInDiamondsOrGold()
    {
        NewPlayer();
        BuyManager buy = BuyManager.GetInstance();
        var codes = new HashSet<string>();
        foreach (Dictionary<string, string> row in goods.Instance().DataList)
        {
            var kind = (BuyManager.EN_KindType)int.Parse(row["goods_ID"]);
            Assert.True(codes.Add(buy.GetBuyIdBuKindId(kind)));
            if (row["unit"] == "1")
            {
                buy.ShopBuy(kind);
                Assert.Equal(float.Parse(row["price"]), SdkManager.GetInstance().m_goodPrice);
            }
        }

        // the table's prices (a server sale may lower a price for a while)
        BuyManager.KindsInfo forDiamonds = buy.GetKindsByIdNoServer(BuyManager.EN_KindType.e_SmallGold);
        Assert.Equal(GameDefine.EN_UnitType.UnitDiamond, forDiamonds.goodUnit);
        Assert.Equal(50f, (float)forDiamonds.goodPrice);
        int gold = (int)Player.GoldMoney;
        buy.ShopBuy(forDiamonds.kindId, forDiamonds.goodUnit, (float)forDiamonds.goodPrice, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
        Assert.Equal(gold + 5000, (int)Player.GoldMoney);
        BuyManager.KindsInfo forGold = buy.GetKindsByIdNoServer(BuyManager.EN_KindType.e_CureBag);
        Assert.Equal(GameDefine.EN_UnitType.UnitGold, forGold.goodUnit);
        Assert.Equal(2000f, (float)forGold.goodPrice);
        int kits = ItemManager.instance.getItemNumById(3);
        buy.ShopBuy(forGold.kindId, forGold.goodUnit, (float)forGold.goodPrice, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
        Assert.Equal(gold + 3000, (int)Player.GoldMoney);
        Assert.Equal(kits + 3, ItemManager.instance.getItemNumById(3));
    }

    [Fact]
    public void TheMainLineListOpensOnItsFirstMission()
    {
        NewPlayer();
        UiKit.FreshMissions();
        MissionUIManager screen = UiKit.MissionScreen();
        screen.ClickButton(2);

        Assert.True(UiKit.Shown(screen, "MissionScoll/Scoll2"));
        Transform rows = screen.transform.Find("MissionScoll/Scoll2/Content");
        Assert.Equal(2, rows.childCount);
        // rows of the same state come in no set order
        MissionModel first = Enumerable.Range(0, 2).Select(i => rows.GetChild(i).GetComponent<MissionModel>())
            .Single(m => UiKit.Text(m, "Describe") == "Own 4 guns");
        Assert.Equal("*20", UiKit.Text(first, "AwardPanel/Award1/Num"));
        Assert.Equal("*1000", UiKit.Text(first, "AwardPanel/Award2/Num"));
        Assert.False(UiKit.Shown(first, "AwardPanel/Award3"));
    }

    [Fact]
    public void TheWelfareMonthCardShowsItsGunAndPaysItsDailyAwards()
    {
        NewPlayer();
        GameObject board = Resources.Load("common/SuccessDredgeMonthBoard") as GameObject;
        if (board.GetComponent<SuccessDredgeMonth>() == null)
        {
            UiKit.SuccessDredgeMonth(board);
        }
        GameObject panel = UiKit.MonthCardPanel("FC", typeof(FirstCommonCardPannel));
        Assert.Equal(wpnConfig.Instance().getById("1103", "wpn_name"), UiKit.Text(panel.transform, "FCImageText"));
        UiKit.Press(panel.transform, "FCSubscibeB");
        Assert.Equal(30f, SdkManager.GetInstance().m_goodPrice);

        int diamonds = (int)Player.Diamonds;
        int gold = (int)Player.GoldMoney;
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_WelfareMonthCard, EN_PAYSTATE.Successfully);
        Assert.Equal(diamonds + 10, (int)Player.Diamonds);
        Assert.Equal(gold + 2000, (int)Player.GoldMoney);
        Assert.Equal(1, MonthCardMag.Internals.GetCommonCmcc());
        UnityEngine.Object.Destroy(panel);
        EngineLoop.Step();
    }

    [Fact]
    public void APlunderGrantsTheGunPartIntoTheDebrisStore()
    {
        NewPlayer();
        int parts = WeapoCompositionData.Instance.GetDebris(101);
        GameObject root = UiKit.Build(new GameObject("PlunderSuccessBoard"), "PlunderSuccess/ItemImage:Image", "PlunderSuccess/CloseButton:Button",
            "PlunderSuccess/NameText:Text");
        root.AddComponent<PlunderSuccessBoard>().SetUIData(new pvp.RobInfo { id = 101, num = 2 });

        Assert.Equal("M4A1 debris*2", UiKit.Text(root.transform, "PlunderSuccess/NameText"));
        Assert.Equal(parts + 2, (int)WeapoCompositionData.Instance.GetDebris(101));
        Assert.Equal(parts + 2, (int)SaveManager.Instance.GetDebris(101));
    }

    [Fact]
    public void TheMonthsSignInCalendarPaysTheDaysAward()
    {
        NewPlayer();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            DateTime today = HttpUtility.StrToDateTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
            // last signed in another month: the month's count starts again
            SaveManager.Instance.SetLastYear(today.Year - 1);
            int gold = (int)Player.GoldMoney;
            AttendanceMonth att = UiKit.AttendanceMonth();
            Transform scroll = att.transform.Find("scroll");
            Assert.Equal(DateTime.DaysInMonth(today.Year, today.Month), scroll.childCount);
            Assert.Equal("100", scroll.Find("attItem_1/underBoard/Text").GetComponent<Text>().text);
            Assert.True(scroll.Find("attItem_5/vipDouble").gameObject.activeSelf);

            att.transform.parent.Find("monthBtm/Button").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(1, SaveManager.Instance.GetAttendanceMonthDay());
            Assert.Equal(gold + 100, (int)Player.GoldMoney);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
