using UnityEngine;
using System.Collections.Generic;
using Xunit;
using static GameDefine;

// Rewards of a battle or a gift (AddObjectManager): gold and diamonds go to the wallet, items to the bag
// (the bag as TitleMain loads it at start).
public class RewardTests
{
    [Fact]
    public void RewardsGoToTheWalletAndTheBag()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        int gold = player.GoldMoney;
        int diamonds = player.Diamonds;
        int bombs = ItemManager.instance.getItemNumById(1);
        List<ObjectInfo> rewards = new List<ObjectInfo>
        {
            ObjectInfo.ObjectInfos(EN_ObjectType.ObjectGold, 0, 150),
            ObjectInfo.ObjectInfos(EN_ObjectType.ObjectDiamond, 0, 20),
            ObjectInfo.ObjectInfos(EN_ObjectType.ObjectItem, 1, 2)
        };
        AddObjectManager.Instance.AddObjectByObjectInfoList(rewards, (int)DataReportManager.EN_ITEMSOURCE.ITEM_BAG);
        Assert.Equal(gold + 150, (int)player.GoldMoney);
        Assert.Equal(diamonds + 20, (int)player.Diamonds);
        Assert.Equal(bombs + 2, ItemManager.instance.getItemNumById(1));

        AddObjectManager.Instance.AddObjectByObjectInfo(ObjectInfo.ObjectInfos(EN_ObjectType.ObjectItem, 1, -1));
        Assert.Equal(bombs + 1, ItemManager.instance.getItemNumById(1));
    }
}
