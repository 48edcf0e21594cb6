using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The adventure level info board: it shows the level's name and three mission texts from level.txt (rows "N_1"),
// an item slot for each drop, and the lock panel listing the unmet unlock conditions (level 2 opens once level 1 is passed).
public class LevelInfoBoardTests
{
    static InfoBoardManager Open()
    {
        GameObject go = new GameObject("InfoBoard");
        for (int i = 1; i <= 3; i++)
        {
            Scenes.Child(go, "levelLockPanel/condition_" + i).AddComponent<Text>();
        }
        Scenes.Child(go, "Image/info_text").AddComponent<Text>();
        foreach (string m in new[] { "One", "Two", "Three" })
        {
            Scenes.Child(go, "unlockInfo/target/mission" + m + "/missionText" + m).AddComponent<Text>();
            Scenes.Child(go, "unlockInfo/target/mission" + m + "/missionIcon");
        }
        Scenes.Child(go, "info/info_image").AddComponent<Image>();
        Scenes.Child(go, "unlockInfo/award/Rect");
        return go.AddComponent<InfoBoardManager>();
    }

    static string Text(InfoBoardManager board, string path)
    {
        return board.transform.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void ShowsNameMissionsDropsAndUnmetConditions()
    {
        EngineLoop.Reset();
        // A player who has not passed level 1 yet: no adventure progress saved (or kept in SaveManager) by an earlier test.
        PlayerPrefs.DeleteKey("Mode1");
        typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ((GameObject)Resources.Load("common/itemslot")).AddComponent<ItemSlot>();
        InfoBoardManager board = Open();

        board.RefreshInfo(1);
        Assert.Equal("初入战场", Text(board, "Image/info_text"));
        Assert.Equal("消灭所有敌人", Text(board, "unlockInfo/target/missionOne/missionTextOne"));
        Assert.False(board.transform.Find("levelLockPanel").gameObject.activeSelf);
        Transform rect = board.transform.Find("unlockInfo/award/Rect");
        Assert.Equal(1, rect.childCount);
        Assert.Equal(1, rect.GetChild(0).GetComponent<ItemSlot>().m_info.objectId);

        board.RefreshInfo(2);
        Assert.Equal("解救人质", Text(board, "Image/info_text"));
        Assert.Equal("连杀3个敌人", Text(board, "unlockInfo/target/missionThree/missionTextThree"));
        Assert.True(board.transform.Find("levelLockPanel").gameObject.activeSelf);
        Assert.Equal("1.通关简单1-1解锁", Text(board, "levelLockPanel/condition_1"));
        Assert.Equal(string.Empty, Text(board, "levelLockPanel/condition_2"));
        Assert.Equal(1, rect.childCount);
        Assert.Equal(3, rect.GetChild(0).GetComponent<ItemSlot>().m_info.objectId);
    }
}
