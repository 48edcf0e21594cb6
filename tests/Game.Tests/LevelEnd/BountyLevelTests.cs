using System.Linq;
using Xunit;

// A bounty (golden) battle reads its level config and enemy rows from the tables its golden_mode row names: the
// wave's config row gives the player's cover points, and the enemy table holds the first wave's enemies.
public class BountyLevelTests
{
    [Fact]
    public void ABountyBattleReadsItsWaveFromTheTablesItsModeNames()
    {
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden1);
        Assert.Equal("PlayScene_golden1", GlobalLevelData.Instance.m_nextScene);
        string id = GlobalLevelData.Instance.GetLevelConfigId(1);
        Assert.NotEmpty(GlobalLevelData.Instance.GetLevelConfigData().getArrayById(id, "player_move_point").Where(p => p != "-1"));
        Assert.Contains(GlobalLevelData.Instance.GetLevelDataData().DataList, row => row["level"] == "1" && int.Parse(row["enemy_ID"]) > 0);
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
    }
}
