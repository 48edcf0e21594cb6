using UnityEngine;
using Xunit;
using static UiKit;

// A bounty (golden) level won: a new player's gold bounty, started from the bounty hall's start, its waves of enemies
// shot down through the damage path, each dropping the gold of its wave row's drop; the end of the player's victory
// opens the bounty board in the scene UI, which pays the gold dropped with the finishing card pack and spends one of
// the day's bounty fights.
public class GoldenWinTests
{
    [Fact]
    public void AWonBountyLevelOpensItsBoardWhichPaysTheDroppedGold()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            BattleKit.NewPlayer(Art);
            const string g = "GoldenSuccessImage/Grid/";
            int fights = SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden1);
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            int packs = ItemManager.instance.getItemNumById(7001);

            PlayerData player = Start();
            int dropped = Win(player, out SucessBoardManager3 board);

            Assert.NotEqual(0, dropped);
            Assert.Equal(dropped.ToString(), Text(board, g + "GoldGroup/GoldText"));
            Assert.Equal(gold + dropped, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(packs + 1, ItemManager.instance.getItemNumById(7001));
            Assert.Equal(fights - 1, SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden1));
        }
        finally
        {
            GameServer.Stop();
        }
    }

    // The gold bounty started from the bounty hall's start (the bounty board's prefab given), once its battle has loaded.
    internal static PlayerData Start()
    {
        const string g = "GoldenSuccessImage/Grid/";
        LevelEndKit.Prefab<SucessBoardManager3>("battleui/SucessBoardManager3", g + "GoldGroup/GoldText:Text",
            g + "DiamondGroup/DiamondText:Text", g + "LuckyGroup/LuckyText:Text", "GoldenSuccessImage/exit:Button");
        Press(BountyHall().AddComponent<GoldenCanvas>(), "StartGame");
        BattleKit.WaitForScene(GlobalLevelData.Instance.m_nextScene);
        return BattleKit.Covered(Object.FindObjectOfType<GameController>().m_playerPrefab);
    }

    // The bounty's soldiers (golden_level_all) and the coin a killed one drops.
    internal static void Art()
    {
        BattleKit.EnemyHead("actor/enemy/enemy1");
        (Resources.Load("effect/" + ResoucesLoading.GoldEffect3D) as GameObject).AddComponent<GoldEffedtIn3D>();
    }

    // The waves' enemies shot in the head as they come in, until the board opens; answers the gold they dropped.
    internal static int Win(PlayerData player, out SucessBoardManager3 board)
    {
        EnemyBornManager born = EnemyBornManager.Instance;
        Transform boards = born.m_sceneUI.transform.Find("Canvas/resultSucess");
        int dropped = 0;
        for (int f = 0; f < 3000 && boards.childCount == 0; f++)
        {
            for (int i = 0; i < born.LevelData.num(); i++)
            {
                EnemyModel enemy = born.GetEnemy(born.LevelData.get(i, "ID"));
                if (enemy != null && enemy.Loaded && !enemy.EnemyDead)
                {
                    BattleKit.ShootDown(player, enemy);
                    DropItem drop = enemy.GetComponent<DropHand>().EDropItem;
                    dropped += drop.itemId == (int)DropItemType.KillSoldiersTarget ? (int)drop.itemCount : 0;
                }
            }
            EngineLoop.Step();
        }
        EngineLoop.Step();
        board = Assert.Single(boards.GetComponentsInChildren<SucessBoardManager3>());
        return dropped;
    }
}
