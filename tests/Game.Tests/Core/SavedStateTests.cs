using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player's saved state as the game's classes write and read it: the first level's end story saves the
// level as passed and the next unlocked, and the level list of a new SaveManager over the same prefs reads it.
public class SavedStateTests
{
    [Fact]
    public void FirstLevelsEndSavesItPassedAndANewSaveManagerUnlocksTheNext()
    {
        EngineLoop.Reset();
        // A new run of the program: the story not yet ended, no pause left from an earlier test.
        TextPopEffect.m_enterFirst = false;
        typeof(PauseGameManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Equal(1, new SaveManager().ModeGroup[1].GetUnlockLevel());
        PushManager.Instance.GetClosePointConfig(SdkManager.GetInstance().hidePoint);
        GameObject story = new GameObject("TextPop");
        Scenes.Child(story, "Text").AddComponent<Text>();
        TextPopEffect pop = story.AddComponent<TextPopEffect>();
        pop.ShowTextContent("the end");
        pop.ShowAllContent();
        EngineLoop.RunFrames(80);
        // The SDK's push point paused the game; closing it resumes.
        PauseGameManager.Instance().ResumeGame();
        EngineLoop.RunFrames(10);

        SaveManager fresh = new SaveManager();
        Assert.Equal(2, fresh.ModeGroup[1].LevelStates[0]);
        Assert.Equal(3, fresh.ModeGroup[1].LevelStars[0]);
        Assert.Equal(1, fresh.ModeGroup[1].LevelStates[1]);
        Assert.Equal(2, fresh.ModeGroup[1].GetUnlockLevel());
    }
}
