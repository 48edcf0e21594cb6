using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pause board's mission panel (PauseMissionManager with MissionInfo): in a story level it titles the board with
// the level's name and lists the level's three missions (level table obj_N_type / obj_N_param), each marked done or
// not by the battle's statistics; in endless mode it hides the missions and titles the board with the wave.
public class PauseMissionTests
{
    static Sprite done = Sprite.Create(null, new Rect(0f, 0f, 1f, 1f), Vector2.zero);
    static Sprite notDone = Sprite.Create(null, new Rect(0f, 0f, 2f, 2f), Vector2.zero);

    static GameObject Panel(out Text title)
    {
        GameObject root = new GameObject("PauseBoard");
        title = Scenes.Child(root, "title").AddComponent<Text>();
        GameObject panel = Scenes.Child(root, "mission");
        panel.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            Scenes.Child(panel, "award_" + i).AddComponent<Image>();
            Scenes.Child(panel, "award_" + i + "/awardText").AddComponent<Text>();
        }
        PauseMissionManager missions = panel.AddComponent<PauseMissionManager>();
        BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        typeof(PauseMissionManager).GetField("m_sucessImage", flags).SetValue(missions, done);
        typeof(PauseMissionManager).GetField("m_failImage", flags).SetValue(missions, notDone);
        return panel;
    }

    [Fact]
    public void StoryLevelListsItsMissionsMarkedByTheBattleAndEndlessShowsTheWave()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        int level = GlobalLevelData.Instance.levelNum;
        GlobalLevelData.Instance.levelNum = 2;
        GameStatistics.ResetData();
        GameStatistics.addHitHeadCount(2, 1);
        GameObject panel = Panel(out Text title);
        panel.SetActive(true);
        Assert.Equal("解救人质", title.text);
        Image first = panel.transform.Find("award_1").GetComponent<Image>();
        Assert.Equal("爆头3个敌人", first.transform.Find("awardText").GetComponent<Text>().text);
        Assert.Same(notDone, first.sprite);
        panel.SetActive(false);
        GameStatistics.addHitHeadCount(1, 1);
        panel.SetActive(true);
        Assert.Same(done, first.sprite);
        Assert.Same(notDone, panel.transform.Find("award_3").GetComponent<Image>().sprite);

        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        GlobalLevelData.Instance.SetScrollLevelCount(4);
        GameObject endless = Panel(out Text endlessTitle);
        endless.SetActive(true);
        Assert.Equal("无尽模式-第5波", endlessTitle.text);
        Assert.False(endless.transform.Find("award_1").gameObject.activeSelf);
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        GlobalLevelData.Instance.levelNum = level;
        GameStatistics.ResetData();
    }
}
