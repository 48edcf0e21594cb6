using UnityEngine;
using Xunit;

// The battle hand hints: on the guided levels 1 and 4 the hand of the battle button (ShowHand: at once on level 1,
// after 1.25 s on level 4) and of the next-level button (NextLevelManager: after 4.5 s) is shown when the guide asks
// for a hand (guide on, the highest passed level 15 or 20), and hidden when it does not.
public class HandHintTests
{
    static GameObject Hand<T>(string name, bool shown) where T : Component
    {
        GameObject go = new GameObject(name);
        GameObject hand = Scenes.Child(go, "battleHand");
        hand.SetActive(shown);
        go.AddComponent<T>();
        return hand;
    }

    [Fact]
    public void HandsShowOnGuidedLevelsWhenTheGuideAsks()
    {
        EngineLoop.Reset();
        bool guide = FunctionSwitch.m_isGuide;
        ModeData adventure = SaveManager.Instance.ModeGroup[1];
        int[] states = (int[])adventure.LevelStates.Clone();
        System.Array.Clear(adventure.LevelStates, 0, adventure.LevelStates.Length);
        for (int i = 0; i < 15; i++)
        {
            adventure.LevelStates[i] = 2;
        }
        GuideSystem.Instance().m_guideIsShow = false;
        FunctionSwitch.m_isGuide = true;
        GlobalLevelData.Instance.levelNum = 4;
        GameObject battleHand = Hand<ShowHand>("battle", false);
        GameObject nextHand = Hand<NextLevelManager>("nextLevel", false);
        EngineLoop.RunFrames(30);
        Assert.False(battleHand.activeSelf);
        EngineLoop.RunFrames(10);
        Assert.True(battleHand.activeSelf);
        Assert.False(nextHand.activeSelf);
        EngineLoop.RunFrames(100);
        Assert.True(nextHand.activeSelf);

        FunctionSwitch.m_isGuide = false;
        GlobalLevelData.Instance.levelNum = 1;
        GameObject unwanted = Hand<ShowHand>("battle", true);
        EngineLoop.RunFrames(2);
        Assert.False(unwanted.activeSelf);

        FunctionSwitch.m_isGuide = guide;
        ShowHand.m_handbool = false;
        System.Array.Copy(states, adventure.LevelStates, states.Length);
    }
}
