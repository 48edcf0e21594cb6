using System.Reflection;
using UnityEngine;
using Xunit;
using static UiKit;

// A new player's adventure map opens on the first level (SaveManager.getLineLevelMaxLevel, the index of the highest
// open level): level 1 selected and its start button shown, the chapter not locked.
public class AdventureStartTests
{
    [Fact]
    public void ANewPlayersMapSelectsLevelOneAndShowsItsStartButton()
    {
        EngineLoop.Reset();
        typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GlobalLevelData.Instance.levelNum = 0;
        try
        {
            AdventureUI ui = AdventureMenu().AddComponent<AdventureUI>();

            Assert.Equal(1, (int)GlobalLevelData.Instance.levelNum);
            Assert.True(Shown(ui, "background/infoBoard/battleStart"));
            Assert.False(Shown(ui, "background/infoBoard/lockInfo"));
        }
        finally
        {
            MainFunc.m_adventureMenu = null;
        }
    }
}
