using UnityEngine;
using Xunit;

// A drone potential slot: locked below the level uac gives for the slot; unlocked it shows the saved potential
// from uac_pupils (level, description with its percentage, cost); reset pays the cost and rolls a different one.
public class DronePerkTests
{
    [Fact]
    public void PerkSlotUnlocksAtItsLevelAndResetPaysForANewPerk()
    {
        EngineLoop.Reset();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(100);
        PlayerPrefs.SetString("DronePerk2012", "2");
        GameObject root = UiKit.Build(new GameObject("DronePerk"), "Name:Text", "Des:Text", "ResetButton:Button",
            "ResetButton/ResetNum:Text", "Level:Text", "Lock/LockText:Text");
        var perk = root.AddComponent<DronePerk>();
        perk.getData(201, 15, 2);
        Assert.True(UiKit.Shown(perk, "Lock"));
        Assert.False(UiKit.Shown(perk, "ResetButton"));
        Assert.Equal("需要无人机达到20级解锁", UiKit.Text(perk, "Lock/LockText"));
        perk.getData(201, 25, 2);
        Assert.False(UiKit.Shown(perk, "Lock"));
        Assert.Equal("<color=#00FF00>B</color>", UiKit.Text(perk, "Level"));
        Assert.Equal("<color=#00FF00>Gun power +10%</color>", UiKit.Text(perk, "Des"));
        Assert.Equal("<color=#ffffff>20</color>", UiKit.Text(perk, "ResetButton/ResetNum"));
        int diamonds = player.Diamonds;
        UiKit.Press(perk, "ResetButton");
        string rolled = PlayerPrefs.GetString("DronePerk2012");
        Assert.Contains(rolled, new[] { "1", "3" });
        Assert.Equal(diamonds - 20, (int)player.Diamonds);
        Assert.Equal(rolled == "1" ? "<color=#00FF00>Health +5%</color>" : "<color=#00FF00>Crit +20%</color>", UiKit.Text(perk, "Des"));
    }
}
