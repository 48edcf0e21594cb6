using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The China Unicom VIP card's first-purchase board (CuccFirstAwardBoard): with the card's gun already owned it shows
// the month_card.txt repeat award and the two daily awards; receiving adds all three (diamonds and gold) through
// the award board and shows "already taken"; taking the award board's rewards closes the board.
public class CuccFirstAwardBoardTests
{
    [Fact]
    public void ReceiveAddsTheRepeatAndDailyAwardsAndTakingThemCloses()
    {
        EngineLoop.Reset();
        TenAwardBoard(3);
        string channel = FunctionSwitch.CHANNEL_MONO;
        try
        {
            SaveManager.Instance.loadWeaponData();
            PlayerDataManager.GetInstance().initPlayerData();
            GunDataManager.Instance.InitData();
            FunctionSwitch.CHANNEL_MONO = "2";
            MonthCardMag.Internals.GetChannel();
            MonthCardMag.Internals.isHaveGun = true;
            int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;

            const string p = "curUi/panelBg/shopSuccess/";
            GameObject go = Build(new GameObject("CuccFirstBoard"), p + "ReceiveB:Button", p + "AlearyB:Button", p + "Fistaward:Image",
                p + "Fistaward/Text:Text", p + "Gird/EverydayPrizeItem/EveryImage:Image", p + "Gird/EverydayPrizeItem/EveryText:Text");
            go.transform.Find(p + "Gird/EverydayPrizeItem").gameObject.AddComponent<CuccEveryDayPrizeItem>();
            CuccFirstAwardBoard board = go.AddComponent<CuccFirstAwardBoard>();
            Assert.Equal("200 diamonds", Text(board, p + "Fistaward/Text"));
            Transform grid = go.transform.Find(p + "Gird");
            Assert.Equal(3, grid.childCount);
            Assert.Equal("20 diamonds", grid.GetChild(1).Find("EveryText").GetComponent<Text>().text);
            Assert.True(Shown(board, p + "ReceiveB"));

            Press(board, p + "ReceiveB");
            Assert.False(Shown(board, p + "ReceiveB"));
            Assert.True(Shown(board, p + "AlearyB"));
            Assert.Equal(diamonds + 220, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(gold + 1000, (int)PlayerDataManager.GetInstance().GoldMoney);

            vp_GlobalEvent.Send(EventName.AWARD_SUCCESS);
            EngineLoop.Step();
            Assert.True(go == null);
        }
        finally
        {
            FunctionSwitch.CHANNEL_MONO = channel;
            MonthCardMag.Internals.isHaveGun = false;
        }
    }
}
