using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// A won adventure level: once the player's victory has played, the scene UI opens the adventure's board
// (SucessBoardManager), which lights a star for each of the level's three objectives met, pays the level's coin and
// experience award, saves the level passed with its stars, opens the next level and counts the win. A new player's
// level 1, started from the map's start button and won with head shots, meets two of its objectives (all enemies
// killed, one head shot; not the HP one); the board's exit goes back to the menu, whose map shows level 1 passed with
// two stars and level 2 open, and "Win 3 battles" counts one win.
public class AdventureWinTests
{
    const string Map1 = "background/scollNode/MapPanel1/level/";

    [Fact]
    public void ANewPlayersWonLevelOneShowsItsStarsPaysItsAwardAndOpensLevelTwo()
    {
        AdventureUI map = BattleKit.NewPlayersMap();
        try
        {
            GameObject prefab = LevelEndKit.Prefab<SucessBoardManager>("battleui/SucessBoardManager", "passImg/goldImg/coin_value:Text",
                "passImg/expImg/exp_value:Text", "starBoard/star_1", "starBoard/star_2", "starBoard/star_3", "exitButtonFirst:Button");
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<RsetScene>();
            PlayerDataManager player = PlayerDataManager.GetInstance();
            int gold = (int)player.GoldMoney;
            int exp = (int)player.P_playerData.m_curExp;
            Assert.Equal(1, (int)GlobalLevelData.Instance.levelNum);

            SucessBoardManager board = Win(map);
            Assert.True(Shown(board, "starBoard/star_1"));
            Assert.True(Shown(board, "starBoard/star_2"));
            Assert.False(Shown(board, "starBoard/star_3"));
            int coin = (int)MissionInfo.GetMissonAward(1, 1);
            Assert.Equal(coin.ToString(), Text(board, "passImg/goldImg/coin_value"));
            Assert.Equal(gold + coin, (int)player.GoldMoney);
            Assert.Equal(exp + (int)MissionInfo.GetMissonAward(1, 2), (int)player.P_playerData.m_curExp);

            // The exit runs the board's RsetScene, as the prefab wires it.
            Button exit = board.transform.Find("exitButtonFirst").GetComponent<Button>();
            exit.onClick.AddListener(board.GetComponent<RsetScene>().SucessReturnChoose);
            exit.onClick.Invoke();
            BattleKit.WaitForScene("MenuScene");
            map = BattleKit.Map();
            Assert.True(Shown(map, Map1 + "level_1/StarBG/starUnderboard_2/star_2"));
            Assert.False(Shown(map, Map1 + "level_1/StarBG/starUnderboard_3/star_3"));
            Assert.True(map.transform.Find(Map1 + "level_2").GetComponent<Button>().interactable);
            MissionManager missions = FreshMissions();
            missions.RefreshCurrentMission();
            Assert.Equal(1, missions.m_mainMissionList.Find(m =>
                m.condition.conditionId == MissionDataManager.EN_missionConditionId.e_fightSuccess).condition.conditionCurrentNum);
        }
        finally
        {
            MainFunc.m_adventureMenu = null;
        }
    }

    // The level's enemies shot in the head as they come in, until the board opens.
    static SucessBoardManager Win(AdventureUI map)
    {
        PlayerData player = BattleKit.StartFromMap(map);
        BattleKit.KillBadges();
        EnemyBornManager born = EnemyBornManager.Instance;
        for (int i = 0; i < born.LevelData.num(); i++)
        {
            EnemyModel enemy = born.GetEnemy(born.LevelData.get(i, "ID"));
            for (int f = 0; f < 300 && !enemy.Loaded; f++)
            {
                EngineLoop.Step();
            }
            BattleKit.ShootDown(player, enemy);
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
