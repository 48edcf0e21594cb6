using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A player's row on the PVE victory board (PveVictoryPlayerItme): name, score, the MVP badge for the best, and one
// reward for each two waves cleared (PveVictoryRewardItme: the mode's weapon debris x count); rewards of waves not
// reached stay hidden.
public class PveVictoryTests
{
    [Fact]
    public void RowShowsThePlayerAndTheRewardsOfTheWavesCleared()
    {
        EngineLoop.Reset();
        PveManager.PveWaveIndex = 4;
        ObscuredString debris = PveManager.Instance.WpnDebrisInfo.m_debrisName;
        PveManager.Instance.WpnDebrisInfo.m_debrisName = "AK47 debris";
        GameObject row = new GameObject("row");
        Scenes.Child(row, "gu/ico").AddComponent<Image>();
        GameObject mvp = Scenes.Child(row, "MVP");
        mvp.AddComponent<Image>();
        Text score = Scenes.Child(row, "playerIntegral").AddComponent<Text>();
        Text name = Scenes.Child(row, "playerName").AddComponent<Text>();
        Scenes.Child(row, "rewardGrid").AddComponent<GridLayoutGroup>();
        GameObject[] rewards = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            rewards[i] = Scenes.Child(row, "rewardGrid/rewardItme" + i);
            rewards[i].AddComponent<Image>();
            Scenes.Child(rewards[i], "neme").AddComponent<Text>();
            rewards[i].AddComponent<PveVictoryRewardItme>();
        }
        PveVictoryPlayerItme item = row.AddComponent<PveVictoryPlayerItme>();
        RobotData hero = new RobotData();
        hero.m_name = "hero";
        hero.m_weaponID = "1101001";
        hero.m_score = 120;

        item.Refresh(hero, new ObscuredString[] { "a", "b", "c" }, new ObscuredInt[] { 5, 6, 7 }, true);
        Assert.Equal("hero", name.text);
        Assert.Equal("120", score.text);
        Assert.True(mvp.activeSelf);
        Assert.True(rewards[1].activeSelf);
        Assert.Equal("AK47 debrisx6", rewards[1].transform.Find("neme").GetComponent<Text>().text);
        Assert.False(rewards[2].activeSelf);
        item.Refresh(hero, new ObscuredString[] { "a", "b", "c" }, new ObscuredInt[] { 5, 6, 7 }, false);
        Assert.False(mvp.activeSelf);
        PveManager.PveWaveIndex = 0;
        PveManager.Instance.WpnDebrisInfo.m_debrisName = debris;
    }
}
