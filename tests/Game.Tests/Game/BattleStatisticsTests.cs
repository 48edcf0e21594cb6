using UnityEngine;
using Xunit;

// The battle statistics: head shots are counted in all and per shooter type (the mission types read
// them back), the player's saved head-shot total grows, and a level's figures are kept and read back.
public class BattleStatisticsTests
{
    [Fact]
    public void HeadShotsCountPerTypeAndTheLevelFiguresComeBack()
    {
        EngineLoop.Reset();
        GameStatistics.ResetData();
        int saved = PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum;
        GameStatistics.addHitHeadCount(2, 3);
        GameStatistics.addHitHeadCount(1, 6);
        Assert.Equal(3, GameStatistics.GetHitHeadCount());
        Assert.Equal(2, GameStatistics.GetHitHeadCount(6));
        Assert.Equal(1, GameStatistics.GetHitHeadCount(14));
        Assert.Equal(0, GameStatistics.GetHitHeadCount(5));
        Assert.Equal(saved + 3, (int)PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum);

        GameStatistics.setMaxCommboCount(7);
        GameStatistics.setMaxCommboCount(4);
        GameStatistics.SaveLevelData(12);
        GameStatistics.ResetData();
        Assert.False(GameStatistics.LoadLevelData(13));
        Assert.True(GameStatistics.LoadLevelData(12));
        Assert.Equal(7, GameStatistics.GettMaxCommboCount());
        Assert.Equal(3, GameStatistics.GetHitHeadCount());
        GameStatistics.ResetData();
    }

    [Fact]
    public void PvpKillsCountForTheTeamThatKilledAndAreAnnounced()
    {
        EngineLoop.Reset();
        PvpGameStatistics.ClearData();
        int announced = 0;
        vp_GlobalCallback onChange = () => announced++;
        vp_GlobalEvent.Register(EventName.CHANGE_PVP_COUNT, onChange);
        PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Enemy);
        PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Enemy);
        PvpGameStatistics.addTeamKillNum(EnemyModel.E_TEAM.Player);
        vp_GlobalEvent.Unregister(EventName.CHANGE_PVP_COUNT, onChange);
        Assert.Equal(2, (int)PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Player));
        Assert.Equal(1, (int)PvpGameStatistics.GetTeamKillNum(EnemyModel.E_TEAM.Enemy));
        Assert.Equal(3, announced);
        PvpGameStatistics.ClearData();
    }
}
