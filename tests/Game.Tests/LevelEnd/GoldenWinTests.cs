using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// A bounty (golden) level won: a new player's gold bounty, started from the bounty hall's start, its waves of enemies
// shot down through the damage path, each dropping the gold of its wave row's drop; the end of the player's victory
// opens the bounty board in the scene UI, which pays the gold dropped with the finishing card pack and spends one of
// the day's bounty fights. The crack bounty, chosen with the hall's crack button, loops its levels until its battle
// clock (the HUD's PlayTimeCount, golden_mode's time) reaches 0, which opens the same board with the diamonds its
// killed enemies dropped, paid, and one of the day's crack fights spent.
public class GoldenWinTests
{
    const string g = "GoldenSuccessImage/Grid/";

    [Fact]
    public void AWonBountyLevelOpensItsBoardWhichPaysTheDroppedGold()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            BattleKit.NewPlayer(Art);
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

    [Fact]
    public void TheCrackBountysClockAtZeroOpensItsBoardWhichPaysTheDroppedDiamonds()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            BattleKit.NewPlayer(Art);
            GoldenCanvas hall = Hall();
            int fights = SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden2);
            int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
            Random.InitState(1);   // the enemies' drop row gives a diamond one kill in five: a fixed roll, so some drop

            Press(hall, "model/model/CrackButton");
            Press(hall, "StartGame");
            BattleKit.WaitForScene(GlobalLevelData.Instance.m_nextScene);
            Assert.Equal(EN_MODETYPE.E_Golden2, GlobalLevelData.Instance.CurModeType);
            PlayerData player = BattleKit.Covered(GameObject.Find("Player"));
            GameObject clock = Scenes.Child(EnemyBornManager.Instance.m_sceneUI, "Canvas/TimePanel/time");
            clock.AddComponent<Text>();
            clock.AddComponent<PlayTimeCount>();
            int dropped = Win(player, out SucessBoardManager3 board);

            Assert.Equal("0 : 00", clock.GetComponent<Text>().text);
            Assert.NotEqual(0, dropped);
            Assert.True(Shown(board, g + "DiamondGroup"));
            Assert.Equal(dropped.ToString(), Text(board, g + "DiamondGroup/DiamondText"));
            Assert.Equal(diamonds + dropped, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(fights - 1, SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden2));
        }
        finally
        {
            GameServer.Stop();
        }
    }

    // The gold bounty started from the bounty hall's start, once its battle has loaded.
    internal static PlayerData Start()
    {
        Press(Hall(), "StartGame");
        BattleKit.WaitForScene(GlobalLevelData.Instance.m_nextScene);
        return BattleKit.Covered(Object.FindObjectOfType<GameController>().m_playerPrefab);
    }

    // The bounty hall, with its board's prefab.
    static GoldenCanvas Hall()
    {
        LevelEndKit.Prefab<SucessBoardManager3>("battleui/SucessBoardManager3", g + "GoldGroup/GoldText:Text",
            g + "DiamondGroup/DiamondText:Text", g + "LuckyGroup/LuckyText:Text", "GoldenSuccessImage/exit:Button");
        return BountyHall().AddComponent<GoldenCanvas>();
    }

    // The bounties' enemies (golden_level_all's soldiers; endless_level_all's soldier, sniper, rocket man with his
    // launcher and medic) and the coin or diamond a killed one drops.
    internal static void Art()
    {
        foreach (int model in new[] { 1, 3, 4, 5 })
        {
            BattleKit.EnemyHead("actor/enemy/enemy" + model);
        }
        BattleKit.GunnerPrefab("actor/enemy/enemy3");
        BattleKit.GunnerPrefab("actor/enemy/enemy4");
        (Resources.Load("items/RPG_Gun") as GameObject).AddComponent<RPGGun>();
        (Resources.Load("effect/" + ResoucesLoading.GoldEffect3D) as GameObject).AddComponent<GoldEffedtIn3D>();
        (Resources.Load("effect/" + ResoucesLoading.DiamondEffect3D) as GameObject).AddComponent<GoldEffedtIn3D>();
    }

    // The waves' enemies shot in the head as they come in, until the board opens; answers the coins or diamonds the
    // killed ones were seen to drop (the drop effect they are told to make). The bodies of the killed ones stand in the
    // way of the shots until they are taken away.
    internal static int Win(PlayerData player, out SucessBoardManager3 board)
    {
        EnemyBornManager born = EnemyBornManager.Instance;
        Transform boards = born.m_sceneUI.transform.Find("Canvas/resultSucess");
        HashSet<EnemyModel> shot = new HashSet<EnemyModel>();
        int dropped = 0;
        for (int f = 0; f < 4000 && boards.childCount == 0; f++)
        {
            for (int i = 0; i < born.LevelData.num() && !shot.Any(e => e.EnemyDead && e.gameObject.activeInHierarchy); i++)
            {
                EnemyModel enemy = born.GetEnemy(born.LevelData.get(i, "ID"));
                if (enemy != null && enemy.Loaded && enemy.Enemy_CurrentHp > 0f)
                {
                    if (shot.Add(enemy))
                    {
                        vp_TargetEvent<int>.Register(enemy.gameObject, EventName.GOLDEFFECTCREATE, n => dropped += n);
                    }
                    BattleKit.ShootDown(player, enemy);
                }
            }
            EngineLoop.Step();
        }
        EngineLoop.Step();
        board = Assert.Single(boards.GetComponentsInChildren<SucessBoardManager3>());
        return dropped;
    }
}
