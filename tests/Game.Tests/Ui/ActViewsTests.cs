using System;
using System.Collections.Generic;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The server activity views (UIActMode): each lists one row per task of its mode's active_mission rows and shows
// the activity's dates; the new-recruit board shows the first open activity in chapters of two tasks.
public class ActViewsTests
{
    static readonly string[] Rewards = { "RewardItem_1/Background:Image", "RewardItem_1/Icon:Image", "RewardItem_1/Text:Text",
        "RewardItem_2/Background:Image", "RewardItem_2/Icon:Image", "RewardItem_2/Text:Text" };

    static void Item<T>(GameObject go, params string[] children) where T : Component
    {
        UiKit.Build(go, Rewards);
        UiKit.Build(go, children);
        go.AddComponent<T>();
    }

    static void TaskItem(GameObject go) { Item<UITaskItem>(go, "TitleText:Text", "GetButton:Button", "GotButton:Button", "UncompleteButton:Button"); }

    static readonly string[] DayItem = { "TitleText:Text", "DesText:Text", "Weapon/Icon:Image", "Weapon/Name:Text",
        "GetButton:Button", "GotButton:Button", "StartButton:Button" };

    // The row template sits inactive in the grid, as in the prefab; the view copies it once per task.
    static T OpenMode<T>(string item, Action<GameObject> makeItem, params string[] texts) where T : UIActMode
    {
        GameObject root = UiKit.Build(new GameObject(typeof(T).Name), texts);
        GameObject template = Scenes.Child(root, "ScrollRect/Grid/" + item);
        template.SetActive(false);
        makeItem(template);
        return root.AddComponent<T>();
    }

    static UDAct Act(int mode, int[] counts, int[] states, int beginDays = -2, int endDays = 2)
    {
        var act = new UDAct { m_mode = mode, m_title = "title" + mode, m_tips = "tips" + mode, m_mission = new UDActMission(),
            m_beginTime = DateTime.Now.AddDays(beginDays).ToString(), m_endTime = DateTime.Now.AddDays(endDays).ToString() };
        act.m_mission.m_tasks = UDActMgr.Instance.GetConfig(mode);
        act.m_mission.m_taskCount = Array.ConvertAll(counts, c => (ObscuredInt)c);
        act.m_mission.TasksStates = Array.ConvertAll(states, s => (ObscuredInt)s);
        act.m_rewards[1] = new List<GameDefine.ObjectInfo> {
            new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectGold, objectId = 1, objectNum = 500 } };
        return act;
    }

    static Transform Row(Component view, int i)
    {
        return view.transform.Find("ScrollRect/Grid").GetChild(i + 1);
    }

    static string Dates(UDAct act)
    {
        return string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", Convert.ToDateTime(act.m_beginTime), Convert.ToDateTime(act.m_endTime));
    }

    [Fact]
    public void TaskModesListATaskRowPerTaskWithTheButtonOfItsState()
    {
        EngineLoop.Reset();
        string[] texts = { "TimeText:Text", "TipsText:Text", "TitleText:Text" };
        var four = OpenMode<ActModeFour>("TaskItem", TaskItem, texts);
        var six = OpenMode<ActModeSix>("TaskItem", TaskItem, texts);
        var seven = OpenMode<ActModeSeven>("TaskItem", TaskItem, texts);
        UDAct act = Act(4, new[] { 5, 1 }, new[] { 2, 3 });
        four.Refresh(act);
        six.Refresh(Act(6, new[] { 0 }, new[] { 1 }));
        seven.Refresh(Act(7, new[] { 0 }, new[] { 1 }));
        Assert.Equal(3, four.transform.Find("ScrollRect/Grid").childCount);
        Assert.Equal(Dates(act), UiKit.Text(four, "TimeText"));
        Assert.Equal("title4", UiKit.Text(four, "TitleText"));
        Assert.Equal("tips4", UiKit.Text(four, "TipsText"));
        Transform first = Row(four, 0), second = Row(four, 1);
        Assert.Equal("Throw 5 grenades", first.Find("TitleText").GetComponent<Text>().text);
        Assert.True(first.Find("GetButton").gameObject.activeSelf);
        Assert.Equal("X500", first.Find("RewardItem_1/Text").GetComponent<Text>().text);
        Assert.Equal("Throw 5 more grenades", second.Find("TitleText").GetComponent<Text>().text);
        Assert.True(second.Find("GotButton").gameObject.activeSelf);
        Assert.False(second.Find("GetButton").gameObject.activeSelf);
        Assert.False(second.Find("RewardItem_1").gameObject.activeSelf);
        Assert.Equal(2, six.transform.Find("ScrollRect/Grid").childCount);
        Assert.Equal("Throw 5 grenades", Row(six, 0).Find("TitleText").GetComponent<Text>().text);
        Assert.True(Row(six, 0).Find("UncompleteButton").gameObject.activeSelf);
        Assert.Equal("title7", UiKit.Text(seven, "TitleText"));
        Assert.Equal("Throw 5 grenades", Row(seven, 0).Find("TitleText").GetComponent<Text>().text);
    }

    [Fact]
    public void DayAndOneTaskModesShowTheTaskNameAndProgress()
    {
        EngineLoop.Reset();
        var nine = OpenMode<ActModeNine>("UIDayTaskItem", go => Item<UIDayTaskItem>(go, DayItem), "TimeText:Text");
        var eleven = OpenMode<ActModeEleven>("UIOneTaskItem", go => Item<UIOneTaskItem>(go, DayItem), "TimeText:Text");
        UDAct act = Act(9, new[] { 1 }, new[] { 2 });
        nine.Refresh(act);
        eleven.Refresh(Act(11, new[] { 2 }, new[] { 1 }));
        Assert.Equal(Dates(act), UiKit.Text(nine, "TimeText"));
        Transform day = Row(nine, 0), one = Row(eleven, 0);
        Assert.Equal("Grenadier", day.Find("TitleText").GetComponent<Text>().text);
        Assert.Equal("Throw 5 grenades", day.Find("DesText").GetComponent<Text>().text);
        Assert.True(day.Find("GetButton").gameObject.activeSelf);
        Assert.False(day.Find("StartButton").gameObject.activeSelf);
        Assert.Equal("X500", day.Find("RewardItem_1/Text").GetComponent<Text>().text);
        Assert.Equal("Grenadier", one.Find("TitleText").GetComponent<Text>().text);
        Assert.Equal("Throw 5 grenades(2/5)", one.Find("DesText").GetComponent<Text>().text);
        Assert.True(one.Find("StartButton").gameObject.activeSelf);
    }

    static RecruitBoard OpenRecruit(UDAct act)
    {
        EnterPopMgr.PopDic.Clear();
        UDActMgr.Instance.m_openActList.Clear();
        UDActMgr.Instance.m_openActList.Add(act);
        GameObject root = UiKit.Build(Scenes.Child(new GameObject("RecruitCanvas"), "RecruitBoard"), "close:Button", "panel/Mode1/TimeText:Text");
        GameObject template = Scenes.Child(root, "panel/Mode1/ScrollRect/Grid/ChapterItem");
        template.SetActive(false);
        Item<UIChapterItem>(template, "TitleText:Text", "TaskItem_1/TitleText:Text", "TaskItem_1/ContentText:Text", "TaskItem_1/NumText:Text",
            "TaskItem_2/TitleText:Text", "TaskItem_2/ContentText:Text", "TaskItem_2/NumText:Text", "TaskItem_1/Unfinished",
            "TaskItem_1/Accomplish", "TaskItem_2/Unfinished", "TaskItem_2/Accomplish", "Weapon/Icon:Image", "Weapon/Name:Text",
            "GetButton:Button", "GotButton:Button", "StartButton:Button", "Prompt:Text");
        root.transform.Find("panel/Mode1").gameObject.AddComponent<ActModeOne>();
        return root.AddComponent<RecruitBoard>();
    }

    [Fact]
    public void RecruitBoardShowsTheOpenActivityByChapterAndCloses()
    {
        EngineLoop.Reset();
        UDAct act = Act(1, new[] { 30, 2 }, new[] { 2, 1 });
        var board = OpenRecruit(act);
        Assert.Equal(Dates(act), UiKit.Text(board, "panel/Mode1/TimeText"));
        Assert.Equal(2, board.transform.Find("panel/Mode1/ScrollRect/Grid").childCount);
        Transform chapter = Row(board.transform.Find("panel/Mode1"), 0);
        Assert.Equal("第一章", chapter.Find("TitleText").GetComponent<Text>().text);
        Assert.Equal("Kill 30 enemies(<color=#00ff00>30</color>/30)", chapter.Find("TaskItem_1/ContentText").GetComponent<Text>().text);
        Assert.Equal("Throw 5 grenades(<color=#ff0000>2</color>/5)", chapter.Find("TaskItem_2/ContentText").GetComponent<Text>().text);
        Assert.True(chapter.Find("TaskItem_1/Accomplish").gameObject.activeSelf);
        Assert.True(chapter.Find("TaskItem_2/Unfinished").gameObject.activeSelf);
        Assert.False(chapter.Find("TaskItem_2/Accomplish").gameObject.activeSelf);
        Assert.True(chapter.Find("StartButton").gameObject.activeSelf);
        Assert.False(chapter.Find("GetButton").gameObject.activeSelf);
        Assert.False(chapter.Find("Prompt").gameObject.activeSelf);
        Assert.Equal("X500", chapter.Find("RewardItem_1/Text").GetComponent<Text>().text);
        GameObject canvas = board.transform.parent.gameObject;
        UiKit.Press(board, "close");
        EngineLoop.Step();
        Assert.True(canvas == null);
        UDActMgr.Instance.m_openActList.Clear();
    }

    [Fact]
    public void ClaimingAChapterGrantsItsRewardAndMarksBothTasksTaken()
    {
        EngineLoop.Reset();
        UiKit.TenAwardBoard();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            UDAct act = Act(1, new[] { 30, 5 }, new[] { 2, 2 });
            var board = OpenRecruit(act);
            Transform chapter = Row(board.transform.Find("panel/Mode1"), 0);
            Assert.True(chapter.Find("GetButton").gameObject.activeSelf);
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            Button get = chapter.Find("GetButton").GetComponent<Button>();
            get.onClick.Invoke();
            for (int i = 0; i < 300 && !get.interactable; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal((int)TaskCanAwardStates.Awarded, (int)act.m_mission.TasksStates[0]);
            Assert.Equal((int)TaskCanAwardStates.Awarded, (int)act.m_mission.TasksStates[1]);
            Assert.Equal(gold + 500, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.True(chapter.Find("GotButton").gameObject.activeSelf);
            Assert.False(chapter.Find("GetButton").gameObject.activeSelf);
        }
        finally
        {
            GameServer.Stop();
            UDActMgr.Instance.m_openActList.Clear();
        }
    }
}
