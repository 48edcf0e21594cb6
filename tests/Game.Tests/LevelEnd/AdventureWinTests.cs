using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// A won adventure level: once the player's victory has played, the scene UI opens the adventure's board
// (SucessBoardManager), which lights a star for each of the level's three objectives met, pays the level's coin and
// experience award, saves the level passed with its stars, opens the next level and counts the win. A new player's
// level 1, started from the map's start button and won with head shots, meets its three objectives (all enemies
// killed, one head shot, half the HP left, which the HUD's HP bar gives at the end); the board's exit goes back to the
// menu, whose map shows level 1 passed with three stars and level 2 open, and "Win 3 battles" counts one win. Chosen
// on the map and won again with body shots only (a passed level 1 brings a rifleman and a sniper), it lights two
// stars, not the head shot's, and the map keeps level 1's three. Level 2, started next from the board, is not taken
// as finished.
public class AdventureWinTests
{
    const string Map1 = "background/scollNode/MapPanel1/level/";

    [Fact]
    public void ANewPlayersWonLevelOneShowsItsStarsPaysItsAwardAndOpensLevelTwoAndKeepsItsStarsOnAWorseReplay()
    {
        AdventureUI map = BattleKit.NewPlayersMap();
        try
        {
            Board();
            PlayerDataManager player = PlayerDataManager.GetInstance();
            int gold = (int)player.GoldMoney;
            int exp = (int)player.P_playerData.m_curExp;
            Assert.Equal(1, (int)GlobalLevelData.Instance.levelNum);

            SucessBoardManager board = Win(map);
            Assert.True(Shown(board, "starBoard/star_1"));
            Assert.True(Shown(board, "starBoard/star_2"));
            Assert.True(Shown(board, "starBoard/star_3"));
            int coin = (int)MissionInfo.GetMissonAward(1, 1);
            Assert.Equal(coin.ToString(), Text(board, "passImg/goldImg/coin_value"));
            Assert.Equal(gold + coin, (int)player.GoldMoney);
            Assert.Equal(exp + (int)MissionInfo.GetMissonAward(1, 2), (int)player.P_playerData.m_curExp);

            map = Exit(board);
            Assert.True(Shown(map, Map1 + "level_1/StarBG/starUnderboard_3/star_3"));
            Assert.True(map.transform.Find(Map1 + "level_2").GetComponent<Button>().interactable);
            MissionManager missions = FreshMissions();
            missions.RefreshCurrentMission();
            Assert.Equal(1, missions.m_mainMissionList.Find(m =>
                m.condition.conditionId == MissionDataManager.EN_missionConditionId.e_fightSuccess).condition.conditionCurrentNum);

            BattleKit.GunnerPrefab("actor/enemy/enemy3");
            Press(map, Map1 + "level_1");
            board = Win(map, "body");
            Assert.True(Shown(board, "starBoard/star_1"));
            Assert.False(Shown(board, "starBoard/star_2"));
            Assert.True(Shown(board, "starBoard/star_3"));
            map = Exit(board);
            Assert.True(Shown(map, Map1 + "level_1/StarBG/starUnderboard_3/star_3"));
        }
        finally
        {
            MainFunc.m_adventureMenu = null;
        }
    }

    // Level 1 won, the next level started from its board: level 2, not passed yet, is not taken as finished.
    [Fact]
    public void TheNextLevelStartedAfterAWinIsNotTakenAsFinished()
    {
        AdventureUI map = BattleKit.NewPlayersMap();
        try
        {
            Board();
            Win(map);
            GameObject root = new GameObject("BattleStart");
            Scenes.Child(root, "Energy/Text").AddComponent<Text>();
            root.AddComponent<StartBattle>().NextLevelBattle();
            Assert.Equal(2, (int)GlobalLevelData.Instance.levelNum);
            Assert.False(GlobalLevelData.Instance.m_isfinishLevel);
        }
        finally
        {
            MainFunc.m_adventureMenu = null;
        }
    }

    // The adventure's board prefab, with its exit's RsetScene.
    internal static void Board()
    {
        GameObject prefab = LevelEndKit.Prefab<SucessBoardManager>("battleui/SucessBoardManager", "passImg/goldImg/coin_value:Text",
            "passImg/expImg/exp_value:Text", "starBoard/star_1", "starBoard/star_2", "starBoard/star_3", "exitButtonFirst:Button");
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<RsetScene>();
    }

    // The battle HUD's HP bar (HPProgressUpdate) with the texts and button it finds.
    static void HpBar()
    {
        new GameObject("fireButton");
        new GameObject("hpProgressText").AddComponent<Text>();
        GameObject bar = new GameObject("hpProgress");
        bar.AddComponent<Image>();
        bar.AddComponent<HPProgressUpdate>();
    }

    // The board's exit, which runs its RsetScene as the prefab wires it, back to the menu's map.
    internal static AdventureUI Exit(SucessBoardManager board)
    {
        Button exit = board.transform.Find("exitButtonFirst").GetComponent<Button>();
        exit.onClick.AddListener(board.GetComponent<RsetScene>().SucessReturnChoose);
        exit.onClick.Invoke();
        BattleKit.WaitForScene("MenuScene");
        return BattleKit.Map();
    }

    // The level's enemies shot in the head (or the given part) as they come in, until the board opens.
    internal static SucessBoardManager Win(AdventureUI map, string part = "head")
    {
        PlayerData player = BattleKit.StartFromMap(map);
        BattleKit.KillBadges();
        HpBar();
        EnemyBornManager born = EnemyBornManager.Instance;
        for (int i = 0; i < born.LevelData.num(); i++)
        {
            EnemyModel enemy = born.GetEnemy(born.LevelData.get(i, "ID"));
            for (int f = 0; f < 300 && !enemy.Loaded; f++)
            {
                EngineLoop.Step();
            }
            BattleKit.ShootDown(player, enemy, part);
        }
        Transform boards = born.m_sceneUI.transform.Find("Canvas/resultSucess");
        for (int f = 0; f < 300 && boards.childCount == 0; f++)
        {
            EngineLoop.Step();
        }
        EngineLoop.Step();
        return Assert.Single(boards.GetComponentsInChildren<SucessBoardManager>());
    }
}
