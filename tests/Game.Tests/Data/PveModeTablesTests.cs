using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A PVE match entered on the jungle's hard difficulty (mode 203 of pve_level_mode, set as PVECanvas enters it): the
// battle scene is the mode's PlayScene_pve2 and the battle clock counts down from the mode's 300 s.
public class PveModeTablesTests
{
    [Fact]
    public void JungleHardModeGoesToItsSceneWithItsClock()
    {
        EngineLoop.Reset();
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PveManager.Instance.m_CurCheckpoint = PveManager.Checkpoint.jungle;
        PveManager.Instance.m_CurDifficulty = PveManager.Difficulty.difficult;

        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pve);
        Assert.Equal("PlayScene_pve2", GlobalLevelData.Instance.m_nextScene);
        GameObject clock = Scenes.Child(new GameObject("SceneUI"), "TimePanel/time");
        Text text = clock.AddComponent<Text>();
        clock.AddComponent<PlayTimeCount>();
        EngineLoop.Step();
        Assert.Equal("5 : 00", text.text);
        EngineLoop.RunFrames(31);
        Assert.Equal("4 : 59", text.text);
    }
}
