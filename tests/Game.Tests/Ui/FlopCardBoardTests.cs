using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The PVP card-flop board (CardBoard with its five CardItem cards): the fight's flop data sets the "open all" price
// (red while the honor is short); once "open all" is paid every card turns with its own flop (item name * count)
// and pays it, "open all" gives way to "quit", and quitting closes the board and sends the fight result with the
// honor spent on the flop.
public class FlopCardBoardTests
{
    [Fact]
    public void OpenAllTurnsEveryCardPaysItAndQuitSendsTheCost()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        CurrencyManager.Instance.SetHonor(50, 0);
        PushManager.Instance.GetClosePointConfig("");
        int items = ItemManager.instance.getItemNumById(2);
        BaseBoardData sentData = null;
        int sentCost = 0;
        vp_GlobalCallback<BaseBoardData, int> onResult = (d, c) => { sentData = d; sentCost = c; };
        vp_GlobalEvent<BaseBoardData, int>.Register(EventName.UPDATE_PVP_SUECCESS_HONOR, onResult);
        try
        {
            GameObject parent = new GameObject("CardCanvas");
            CardBoard board = UiKit.CardBoard(parent);
            GameObject go = board.gameObject;

            var flops = new List<pvp.Flop>();
            for (int i = 0; i < 5; i++)
            {
                flops.Add(new pvp.Flop { id = 2, type = (int)GameDefine.EN_ObjectType.ObjectItem, num = i + 1, worth = 1, open = 1, cost = 10 * (i + 1), cost_all = 120 - 20 * i });
            }
            var pvpData = new BaseBoardData { Honor = 30, Score = 12, Exp = 5 };
            vp_GlobalEvent<CardBoardData>.Send(EventName.UPDATE_CARDBOARD, new CardBoardData { PvpData = pvpData, CardData = flops, Cost = 120, Rating = 1 });
            Assert.Equal("120", Text(board, "AllOpenButton/AllCostText"));
            Assert.Equal(new Color(255, 0, 0), go.transform.Find("AllOpenButton/AllCostText").GetComponent<Text>().color);
            Assert.False(Shown(board, "QuitButton"));

            board.m_allFlip = true;
            board.JustFlip();
            Assert.Equal(5, board.m_flipTimes);
            Assert.Equal("RPG*1", Text(board, "CardPanel/CardItem1/InfoText"));
            Assert.Equal("RPG*5", Text(board, "CardPanel/CardItem5/InfoText"));
            Assert.Equal(items + 15, ItemManager.instance.getItemNumById(2));
            Assert.False(Shown(board, "AllOpenButton"));
            Assert.True(Shown(board, "QuitButton"));

            Press(board, "QuitButton");
            Assert.Same(pvpData, sentData);
            Assert.Equal(120, sentCost);
            EngineLoop.Step();
            Assert.True(parent == null);
        }
        finally
        {
            vp_GlobalEvent<BaseBoardData, int>.Unregister(EventName.UPDATE_PVP_SUECCESS_HONOR, onResult);
        }
    }
}
