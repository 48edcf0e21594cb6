using UnityEngine;
using Xunit;

// A bounty (golden) level won: the spawn manager's win (GAMESUCESS_MODE) makes the level's mode send the game's
// success, and the end of the player's victory (POPSUCESSBOARD) opens the bounty board in the scene UI, which pays
// the gold dropped with the finishing card pack and spends one of the day's bounty fights.
public class GoldenWinTests
{
    [Fact]
    public void AWonBountyLevelOpensItsBoardWhichSavesTheLevelsResult()
    {
        Transform boards = LevelEndKit.Battle(EN_MODETYPE.E_Golden1);
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden1;
        ItemManager.instance.initItems();
        DropItemDataManger.Instance.ClearItemNum();
        DropItemDataManger.Instance.AddDropRealItemNumByType(99999, 40);
        const string g = "GoldenSuccessImage/Grid/";
        LevelEndKit.Prefab<SucessBoardManager3>("battleui/SucessBoardManager3", g + "GoldGroup/GoldText:Text",
            g + "DiamondGroup/DiamondText:Text", g + "LuckyGroup/LuckyText:Text", "GoldenSuccessImage/exit:Button");
        int fights = SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden1);
        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
        int packs = ItemManager.instance.getItemNumById(7001);
        int wins = 0;
        vp_GlobalCallback onWin = () => wins++;
        vp_GlobalEvent.Register(EventName.GAMESUCESS, onWin);

        vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, null);
        Assert.Equal(1, wins);
        vp_GlobalEvent.Send(EventName.POPSUCESSBOARD);
        EngineLoop.Step();

        SucessBoardManager3 board = Assert.Single(boards.GetComponentsInChildren<SucessBoardManager3>());
        Assert.Equal("40", UiKit.Text(board, g + "GoldGroup/GoldText"));
        Assert.Equal(gold + 40, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal(packs + 1, ItemManager.instance.getItemNumById(7001));
        Assert.Equal(fights - 1, SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden1));
    }
}
