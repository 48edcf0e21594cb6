using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The spring activity window: the achievement entry (Activity_1) needs chapter two (level 11 unlocked); before that
// it explains so and the window stays, after that it opens the ranking menu and closes the window.
public class SpringActivityTests
{
    [Fact]
    public void AchievementEntryNeedsChapterTwoThenOpensTheRanking()
    {
        EngineLoop.Reset();
        GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
        Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        MainSceneControl main = new GameObject("MainSceneControl").AddComponent<MainSceneControl>();
        main.RankPrefab = "RankCanvas";
        MainFunc.m_currentMenu = new GameObject("MainCanvas");
        MainFunc.m_playerUi = new GameObject("PlayerCamera");
        MainFunc.m_gunUi = new GameObject("GunCamera");
        int[] states = SaveManager.Instance.ModeGroup[1].LevelStates;
        int[] saved = (int[])states.Clone();
        System.Array.Clear(states, 0, states.Length);
        states[0] = 2;
        states[9] = 1;
        GameObject window = new GameObject("SpringActivity");
        var entry = Scenes.Child(window, "Board/Scroll/Grid/Item/Activity_1").AddComponent<SpringActivityEvent>();
        entry.EnterActivity();
        Text said = PopUiManager.GetInstance().CreatePopUI("common/DialogBoard").transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
        Assert.Equal("通关第二章可参与活动!", said.text);
        Assert.True(window.activeSelf);
        states[10] = 1;
        entry.EnterActivity();
        Assert.False(window.activeSelf);
        Assert.NotNull(MainFunc.m_rankCanvas);
        Assert.Same(MainFunc.m_rankCanvas, MainFunc.m_currentMenu);
        Assert.True(MainFunc.m_rankCanvas.activeSelf);
        System.Array.Copy(saved, states, saved.Length);
    }
}
