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
        Assert.Equal("playscene_3", GlobalLevelData.Instance.m_nextScene);
        Assert.Equal("3_1", GlobalLevelData.Instance.GetLevelConfigId(1));
        PUBGDataMag.Instance.PUBGSceneIndex = 0;
    }
}
