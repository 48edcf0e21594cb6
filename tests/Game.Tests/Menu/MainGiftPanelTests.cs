using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu's gift panel shows each gift entry only while the player lacks what it sells: the TW centre while
// gun 1112 is not owned, the extreme drone while drone 204 is not owned; a change of the player's data refreshes it.
// (Opening it asks the server time; the test ends with that request open, so it clears the request flag.)
public class MainGiftPanelTests
{
    [Fact]
    public void GiftEntriesHideOnceTheirGoodsAreOwned()
    {
        EngineLoop.Reset();
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager.GetInstance().initPlayerData();
        GunDataManager.Instance.InitData();
        System.Collections.Generic.List<int> closed = PushManager.Instance.NeedClosePoint;
        PushManager.Instance.GetClosePointConfig("");
        if (!GlobalData.ActTimeDic.ContainsKey(GameDefine.PHONE_CHANNEL.P_AdDraw))
        {
            GlobalData.InitializeActTime();
        }
        GameObject root = new GameObject("MainUIPopGift");
        foreach (string gift in new[] { "NewYearGift", "MeiYingGift", "GunGodGift", "XuanwuButton", "TenStarButton", "FlameRed", "Extreme", "AzureDragon",
            "Rosefinch", "TurnTableItme", "FirearmsLottery", "Barrett" })
        {
            UiKit.Build(root, "SBGift/" + gift + ":Button");
        }
        foreach (string present in new[] { "CheapButton", "CheapGift", "PresentVip", "PresentCenter", "Recruit", "AttendButton", "CmccMonthCard",
            "CtccMonthCard", "CuccMonthCard", "MoneyActButton" })
        {
            UiKit.Build(root, "PanelPresent/" + present + ":Button");
        }
        foreach (string act in new[] { "SummerHappy", "Seventhevening", "MidAutumn", "ValentineItme", "TurnActItme", "QQItme", "AdvantureDrawItme",
            "CollectionItme", "BuyDrawItem", "Accumulative", "AutumnPassDraw" })
        {
            UiKit.Build(root, "ActivityManage/scrollRect/GridaLayout/" + act + ":Button");
        }
        foreach (string phone in new[] { "ActivityManageButton", "LotteryButton", "NewYearsDay", "CatDogBigFightItme", "SecondAnniversary", "RedEnvelop", "GUMIVideo" })
        {
            UiKit.Build(root, "PhoneGift/" + phone + ":Button");
        }
        const string pp = "PanelPresent/", g = "ActivityManage/scrollRect/GridaLayout/";
        UiKit.Build(root, "PhoneGift/LotteryButton/Countdown:Text", pp + "PresentVip/Image:Image", g + "CollectionItme/CollectionActivity:Image",
            pp + "PresentCenter/TipImg", pp + "AttendButton/TipImg", pp + "Recruit/TipImg", g + "SummerHappy/TipImg", g + "MidAutumn/TipImg",
            pp + "MoneyActButton/TipImg:Image", pp + "CmccMonthCard/CmccTipImg", pp + "CtccMonthCard/CtccTipImg", pp + "CuccMonthCard/CuccTipImg");
        var panel = root.AddComponent<MainUIPopGift>();
        Assert.Equal(0, GunDataManager.Instance.GetSameGun(1112));
        Assert.False(SaveManager.Instance.HaveDrone(204));
        Assert.True(UiKit.Shown(panel, "SBGift/TenStarButton"));
        Assert.True(UiKit.Shown(panel, "SBGift/Extreme"));
        Assert.False(UiKit.Shown(panel, "SBGift/FlameRed"));
        GunDataManager.Instance.AddGun(1112, 1);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        Assert.False(UiKit.Shown(panel, "SBGift/TenStarButton"));
        root.SetActive(false);
        Object.DestroyImmediate(root);
        PushManager.Instance.NeedClosePoint = closed;
        UiKit.TimeRequestIdle();
    }
}
