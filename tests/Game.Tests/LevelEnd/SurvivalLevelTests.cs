using UnityEngine;
using Xunit;

// The battle royale's scenes (chiji_level rows, in order): a scene's levels are named by its level_sign, its row
// names its first level (as CoversManager matches it) and gives the player's covers, and its battle loads the
// chiji_level_all rows of its own scene, the last scene's too.
public class SurvivalLevelTests
{
    [Fact]
    public void TheThirdSurvivalSceneReadsItsOwnLevelRow()
    {
        PUBGDataMag.Instance.PUBGSceneIndex = 2;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        Assert.Equal("PlayScene_chiji3", GlobalLevelData.Instance.m_nextScene);
        Assert.Equal("3_1", GlobalLevelData.Instance.GetLevelConfigId(1));
        PUBGDataMag.Instance.PUBGSceneIndex = 0;
    }

    [Fact]
    public void TheThirdSurvivalScenesRowNamesItsFirstLevelAndGivesCovers()
    {
        PUBGDataMag.Instance.PUBGSceneIndex = 2;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        CSVReader config = GlobalLevelData.Instance.GetLevelConfigData();
        string id = GlobalLevelData.Instance.GetLevelConfigId(1);
        Assert.Equal(id, config.getById("3", "id"));
        Assert.Equal(new[] { "1", "2", "3" }, config.getArrayById("3", "player_move_point"));
        PUBGDataMag.Instance.PUBGSceneIndex = 0;
    }

    [Fact]
    public void TheThirdSurvivalScenesBattleLoadsItsOwnEnemies()
    {
        EngineLoop.Reset();
        PUBGDataMag.Instance.PUBGSceneIndex = 2;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        EnemyBornManager born = Scenes.Battle();
        EngineLoop.Step();
        CSVReader rows = born.LevelData;
        Assert.Equal(2, rows.num());
        Assert.Equal("9", rows.get(0, "ID"));
        Assert.Equal("10", rows.get(1, "ID"));
        PUBGDataMag.Instance.PUBGSceneIndex = 0;
    }
}
