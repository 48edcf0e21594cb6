using UnityEngine;
using Xunit;

// The battle royale's scenes (chiji_level rows, in order): the level rows of a scene are those of its level_sign,
// the last scene's too.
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
    public void TheThirdSurvivalScenesLevelRowGivesCoversAndTheirHealth()
    {
        PUBGDataMag.Instance.PUBGSceneIndex = 2;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        CSVReader config = GlobalLevelData.Instance.GetLevelConfigData();
        string id = GlobalLevelData.Instance.GetLevelConfigId(1);
        Assert.True(config.getFloatById(id, "player_blindageHP") > 0 && config.getFloatById(id, "enemy_blindageHP") > 0);
        Assert.True(config.getFloatById(id, "items_multiply") > 0);
        Assert.Equal(id, config.getById("3", "id"));
        Assert.NotEqual("-1", config.getById("3", "player_move_point"));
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
        Assert.Equal("3", rows.getById(rows.get(0, "ID"), "enemy_ID"));
        Assert.Equal("4", rows.getById(rows.get(1, "ID"), "enemy_ID"));
        PUBGDataMag.Instance.PUBGSceneIndex = 0;
    }
}
