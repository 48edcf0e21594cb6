using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The China Unicom VIP card's daily award board (CuccEveryPrizeBoard with a CuccEveryDayPrizeItem per award): under
// the "VIP会员礼包" title it lists the two month_card.txt awards of the card (diamonds and gold) and offers the claim
// when the last claim is a day old; the claim asks the server time, saves the claim time, adds the awards through the
// award board and shows "already taken".
public class CuccEveryPrizeBoardTests
{
    [Fact]
    public void ClaimSavesTheTimeAndAddsTheCardsAwards()
    {
        EngineLoop.Reset();
        TenAwardBoard(2);
        TimeRequestIdle();
        GameServerSetting.Url = GameServer.Start();
        string channel = FunctionSwitch.CHANNEL_MONO;
        try
        {
            SaveManager.Instance.loadWeaponData();
            PlayerDataManager.GetInstance().initPlayerData();
            GunDataManager.Instance.InitData();
            FunctionSwitch.CHANNEL_MONO = "2";
            MonthCardMag.Internals.GetChannel();
            SaveManager.Instance.SaveCuccR(DateTime.Now.AddDays(-2).ToString());
            int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;

            const string p = "curUi/panelBg/shopSuccess/";
            GameObject go = Build(new GameObject("CuccEveryPrizeBoard"), p + "ReceiveB:Button", p + "AlearyB:Button", p + "CloseButton:Button",
                p + "Gird/EverydayPrizeItem/EveryImage:Image", p + "Gird/EverydayPrizeItem/EveryText:Text", p + "contenttitle/Contenttitle:Text");
            go.transform.Find(p + "Gird/EverydayPrizeItem").gameObject.AddComponent<CuccEveryDayPrizeItem>();
            CuccEveryPrizeBoard board = go.AddComponent<CuccEveryPrizeBoard>();
            Assert.Equal("VIP会员礼包", Text(board, p + "contenttitle/Contenttitle"));
            Transform grid = go.transform.Find(p + "Gird");
            Assert.Equal(3, grid.childCount);
            Assert.Equal("20 diamonds", grid.GetChild(1).Find("EveryText").GetComponent<Text>().text);
            Assert.Equal("1000 gold", grid.GetChild(2).Find("EveryText").GetComponent<Text>().text);
            Assert.True(Shown(board, p + "ReceiveB"));
            Assert.False(Shown(board, p + "AlearyB"));

            Press(board, p + "ReceiveB");
            for (int i = 0; i < 300 && Shown(board, p + "ReceiveB"); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.False(Shown(board, p + "ReceiveB"));
            Assert.True(Shown(board, p + "AlearyB"));
            Assert.Equal(GlobalData.CurrentTime.ToString(), SaveManager.Instance.GetCuccR().ToString());
            Assert.Equal(diamonds + 20, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(gold + 1000, (int)PlayerDataManager.GetInstance().GoldMoney);

            Press(board, p + "CloseButton");
            EngineLoop.Step();
            Assert.True(go == null);
        }
        finally
        {
            FunctionSwitch.CHANNEL_MONO = channel;
            GameServer.Stop();
        }
    }
}
