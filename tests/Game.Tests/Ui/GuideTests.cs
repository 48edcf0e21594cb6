using System.Reflection;
using UnityEngine;
using Xunit;

// The guide system's gates: a guide step's "GuideCheck" blocks touches for half a second, then the checker's
// update frees them; while the guide is on, a battle button shows only from the level_lock row's level on.
public class GuideTests
{
    [Fact]
    public void GuideCheckBlocksTouchesForHalfASecond()
    {
        EngineLoop.Reset();
        GuideCheck.m_isTouch = true;
        new GameObject("GuideCheck").AddComponent<GuideCheck>();
        EngineLoop.Step();
        vp_GlobalEvent.Send("GuideCheck");
        Assert.False(GuideCheck.m_isTouch);
        float start = Time.time;
        while (Time.time - start < 0.4f)
        {
            EngineLoop.Step();
        }
        Assert.False(GuideCheck.m_isTouch);
        while (Time.time - start < 0.6f)
        {
            EngineLoop.Step();
        }
        Assert.True(GuideCheck.m_isTouch);
    }

    [Fact]
    public void GuideShowsAButtonFromItsUnlockLevel()
    {
        EngineLoop.Reset();
        // A new run of the program: no level passed in an earlier test's save.
        typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        bool open = GuideSystem.m_isOpen;
        try
        {
            GuideSystem.m_isOpen = true;
            Assert.Equal(1, SaveManager.Instance.getGeneralMaxLevel());
            Assert.True(ButtonUnblock.Instance().GetIsShow("fireButton"));
            Assert.False(ButtonUnblock.Instance().GetIsShow("item_2"));
            Assert.False(ButtonUnblock.Instance().GetIsShow("itemChooseBoard_1"));
            GuideSystem.m_isOpen = false;
            Assert.True(ButtonUnblock.Instance().GetIsShow("item_2"));
        }
        finally
        {
            GuideSystem.m_isOpen = open;
        }
    }
}
