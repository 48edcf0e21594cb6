using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

// The anniversary activities over the network: the collect exchange reports what the player owns of each cost
// (diamonds, gold or items) and, once the server accepts, spends the costs; an activity window stays hidden until
// the server time arrives.
public class CollectExchangeTests
{
    static GameDefine.ObjectInfo Cost(GameDefine.EN_ObjectType type, int id, int num)
    {
        return new GameDefine.ObjectInfo { objectType = type, objectId = id, objectNum = num };
    }

    [Fact]
    public void AcceptedExchangeSpendsTheOwnedCosts()
    {
        EngineLoop.Reset();
        if (ItemManager.instance.m_dicOther == null)
        {
            ItemManager.instance.initItems();
        }
        ItemManager.instance.AddItem(8037, 3 - ItemManager.instance.getItemNumById(8037));
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(50);
        player.MoneyChange(500);
        var info = new PopUiInternetDataMag.NewCollectInfo { shopId = 7, Cost_list = new List<GameDefine.ObjectInfo> {
            Cost(GameDefine.EN_ObjectType.ObjectDiamond, 8888, 5), Cost(GameDefine.EN_ObjectType.ObjectGold, 9999, 100),
            Cost(GameDefine.EN_ObjectType.ObjectItem, 8037, 2) } };
        var mag = PopUiInternetDataMag.Internals;
        List<pvp.GoodsInfo> owned = mag.ownGoodsList(info);
        int diamonds = player.Diamonds, gold = player.GoldMoney;
        Assert.Equal(diamonds, owned[0].num);
        Assert.Equal(gold, owned[1].num);
        Assert.Equal(3, owned[2].num);
        PopGiftManager.ActiveNetStatus? status = null;
        GameServerSetting.Url = GameServer.Start();
        try
        {
            mag.NewCollectExchange(s => status = s, 2, 7, owned, PopGiftManager.ActiveType.EnmActiveTypeNewCollect);
            for (int i = 0; i < 300 && status == null; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal(100096u, GameServer.LastCommand);
        }
        finally
        {
            GameServer.Stop();
        }
        Assert.Equal(PopGiftManager.ActiveNetStatus.Successful, status);
        mag.CostItemExchange(info);
        Assert.Equal(diamonds - 5, (int)player.Diamonds);
        Assert.Equal(gold - 100, (int)player.GoldMoney);
        Assert.Equal(1, ItemManager.instance.getItemNumById(8037));
    }

    [Fact]
    public void ActivityWindowShowsOnceTheServerTimeArrives()
    {
        EngineLoop.Reset();
        GameObject window = new GameObject("AnniversaryRoot");
        UiKit.TimeRequestIdle();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            int sent = GameServer.RequestCount;
            PopUiInternetMag.Internals.getTime(PopGiftManager.ActiveType.EnmActiveType2thAnniversary, 1, window);
            Assert.False(window.activeSelf);
            for (int i = 0; i < 300 && GameServer.RequestCount < sent + 2; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
        }
        finally
        {
            GameServer.Stop();
        }
        Assert.True(window.activeSelf);
    }
}
