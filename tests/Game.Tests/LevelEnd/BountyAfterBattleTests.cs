using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gold bounty played after other battles: a new player's level 1 and the boss challenge, each won and left by its
// board's exit back to the menu; the bounty started from its hall places each wave row on an enemy of its own (the
// challenge's actor, cached ahead of level 1's riflemen, has its second wave spawn a rifleman), so its waves end and its
// board opens.
// A bounty kill's coin (GoldEffedtIn3D) lands at the height of the scene's battleground centre (the level config's
// BattleGroundCenter, a CenterPoint_<N> of the scene) and flies to the HUD's gold counter (GoldUITopManager).
public class BountyAfterBattleTests
{
    [Fact]
    public void TheGoldBountyAfterTheBossChallengeGivesEachRowItsOwnEnemy()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            BattleKit.NewPlayer(() =>
            {
                BattleKit.EnemyHead("actor/enemy/enemy1");
                BossChallengeEndTests.Art();
                GoldenWinTests.Art();
            });
            AdventureWinTests.Board();
            AdventureWinTests.Exit(AdventureWinTests.Win(BattleKit.Map()));
            Transform boards = BossChallengeEndTests.Started(out EnemyModel boss, out PlayerData player);
            BattleKit.ShootDown(player, boss);
            for (int f = 0; f < 300 && boards.childCount == 0; f++)
            {
                EngineLoop.Step();
            }
            // The board's exit, which runs the RsetScene the prefab wires to it, back to the menu.
            BossCLGSuccessMgr won = Assert.Single(boards.GetComponentsInChildren<BossCLGSuccessMgr>());
            won.transform.Find("ExitBtn").GetComponent<Button>().onClick.AddListener(won.gameObject.AddComponent<RsetScene>().SucessReturnChoose);
            UiKit.Press(won, "ExitBtn");
            BattleKit.WaitForScene("MenuScene");

            Assert.NotEqual(0, GoldenWinTests.Win(GoldenWinTests.Start(), out _));
        }
        finally
        {
            MainFunc.m_adventureMenu = null;
            GameServer.Stop();
        }
    }

    [Fact]
    public void ABountyKillsCoinReachesTheHudsGoldCounter()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            BattleKit.NewPlayer(() =>
            {
                GoldenWinTests.Art();
                (Resources.Load("effect/" + ResoucesLoading.GoldEffect2D) as GameObject).AddComponent<GoldEffectIn2D>();
            });
            PlayerData player = GoldenWinTests.Start();
            // The bounty HUD's stick, its gold panel and the gold counter at its top.
            GameObject hud = UiKit.Build(BattleUIManager.Instance.gameObject, "Crosshair/FireCrosshair",
                "Crosshair/CrouchCrosshair", "Crosshair/snipeCrossHair", "joystickImage:Image", "goldPanel",
                "GoldUITop/GoldGroup/GoldImage", "GoldUITop/GoldGroup/DiamondImage", "GoldUITop/GoldGroup/GoldNumText:Text");
            hud.AddComponent<Joystick>();
            hud.transform.Find("GoldUITop").gameObject.AddComponent<GoldUITopManager>();
            EnemyBornManager born = EnemyBornManager.Instance;
            EnemyModel enemy = born.GetEnemy(born.LevelData.get(0, "ID"));
            for (int f = 0; f < 300 && !enemy.Loaded; f++)
            {
                EngineLoop.Step();
            }

            BattleKit.ShootDown(player, enemy);
            EngineLoop.RunFrames(45);

            Assert.True(enemy.EnemyDead);
            Assert.Equal(enemy.GetComponent<DropHand>().EDropItem.itemCount.ToString(), UiKit.Text(hud.transform, "GoldUITop/GoldGroup/GoldNumText"));
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
