using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The activity center: it opens on the activity page and its close button hides it; an activity entry shows the
// activity's name, its mark (new/hot/limit/return) while it runs or "past" once ended, and a red dot while a task
// of a running activity can be claimed, refreshed when the player data changes. The activity list shows an entry per
// open activity in priority order, then the waiting ones not open,
// and selects and describes the first entry, showing the panel of its mode.
public class ActivityCenterTests
{
    static UDAct Act(int endDays, int mark)
    {
        var act = new UDAct { m_name = "Spring", m_mode = 3, m_mark = mark, m_mission = new UDActMission() };
        act.m_beginTime = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss");
        act.m_endTime = DateTime.Now.AddDays(endDays).ToString("yyyy-MM-dd HH:mm:ss");
        act.m_mission.m_tasks = UDActMgr.Instance.GetConfig(act.m_mode);
        act.m_mission.TasksStates = new ObscuredInt[] { (int)EN_TASKSTATE.SHOW };
        return act;
    }

    static bool On(Component c, string path) => c.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void ActivityEntryShowsMarkPastAndRedDot()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("ActItem");
        Scenes.Child(go, "NameText").AddComponent<Text>();
        foreach (string c in new[] { "Select", "New", "Hot", "Limit", "Return", "Past", "Red" }) Scenes.Child(go, c);
        var item = go.AddComponent<UIActItem>();

        UDAct running = Act(2, 2);
        item.Refresh(running);
        Assert.Equal("Spring", go.transform.Find("NameText").GetComponent<Text>().text);
        Assert.True(On(item, "Hot"));
        Assert.False(On(item, "New") || On(item, "Limit") || On(item, "Return") || On(item, "Past"));
        Assert.True(On(item, "Red"));

        running.m_mission.TasksStates[0] = (int)EN_TASKSTATE.DONE;
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        Assert.False(On(item, "Red"));

        item.Refresh(Act(-1, 2));
        Assert.True(On(item, "Past"));
        Assert.False(On(item, "Hot"));
        Assert.False(On(item, "Red"));

        item.Select();
        Assert.True(On(item, "Select"));
        item.CancelSelect();
        Assert.False(On(item, "Select"));
    }

    [Fact]
    public void ActivityCenterOpensOnActivitiesAndCloses()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("UIActivity");
        foreach (string t in new[] { "GiftToggle", "ActToggle", "NoticeToggle" }) Scenes.Child(go, "Root/Group/" + t).AddComponent<Toggle>();
        foreach (string c in new[] { "GiftCenter", "ActCenter", "NoticeCenter" }) Scenes.Child(go, "Root/" + c);
        Scenes.Child(go, "Root/CloseButton").AddComponent<Image>();
        Scenes.Child(go, "Root/CloseButton").AddComponent<Button>();
        go.transform.Find("Root/GiftCenter").gameObject.SetActive(true);
        var ui = go.AddComponent<UIActivity>();

        Assert.True(On(ui, "Root/ActCenter"));
        Assert.False(On(ui, "Root/GiftCenter"));
        Assert.False(On(ui, "Root/NoticeCenter"));
        go.transform.Find("Root/CloseButton").GetComponent<Button>().onClick.Invoke();
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void TogglesAndShowNoticeSwitchThePanel()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("UIActivity");
        foreach (string t in new[] { "GiftToggle", "ActToggle", "NoticeToggle" }) Scenes.Child(go, "Root/Group/" + t).AddComponent<Toggle>();
        foreach (string c in new[] { "GiftCenter", "ActCenter", "NoticeCenter" }) Scenes.Child(go, "Root/" + c);
        Scenes.Child(go, "Root/CloseButton").AddComponent<Button>();
        var ui = go.AddComponent<UIActivity>();

        go.transform.Find("Root/Group/GiftToggle").GetComponent<Toggle>().isOn = true;
        Assert.True(On(ui, "Root/GiftCenter"));
        Assert.False(On(ui, "Root/ActCenter"));
        Assert.False(On(ui, "Root/NoticeCenter"));
        ui.ShowNotice();
        Assert.True(On(ui, "Root/NoticeCenter"));
        Assert.False(On(ui, "Root/GiftCenter"));
        go.transform.Find("Root/Group/ActToggle").GetComponent<Toggle>().isOn = true;
        Assert.True(On(ui, "Root/ActCenter"));
        Assert.False(On(ui, "Root/NoticeCenter"));
    }

    // The activity list with the children it looks up: a panel per activity mode (closed) and the entry template.
    static GameObject ActView()
    {
        GameObject go = new GameObject("ActView");
        Scenes.Child(go, "DesNameText").AddComponent<Text>();
        Type[] panels = { typeof(ActModeTwo), typeof(ActModeThree), typeof(ActModeFour), typeof(ActModeFive), typeof(ActModeSix),
            typeof(ActModeSeven), typeof(ActModeEight), typeof(ActModeNine), typeof(ActModeTen), typeof(ActModeEleven), typeof(ActModeTwelve) };
        for (int i = 0; i < panels.Length; i++)
        {
            GameObject panel = Scenes.Child(go, "Mode" + (i + 2));
            panel.SetActive(false);
            panel.AddComponent(panels[i]);
        }
        GameObject item = Scenes.Child(go, "ScrollRect/Grid/ActItem");
        Scenes.Child(item, "NameText").AddComponent<Text>();
        foreach (string c2 in new[] { "Select", "New", "Hot", "Limit", "Return", "Past", "Red" }) Scenes.Child(item, c2);
        item.AddComponent<UIActItem>();
        item.SetActive(false);
        return go;
    }

    // Runs the test while the manager lists the given open, open rebate and waiting activities (as the server's reply
    // sets them); the manager's own lists are back afterwards.
    static void WithActivities(UDAct[] open, UDAct[] rebate, UDAct[] wait, Action run)
    {
        UDActMgr mgr = UDActMgr.Instance;
        var lists = new[] { mgr.m_openActList, mgr.m_openRebateList, mgr.m_waitActList, mgr.m_waitRebateList };
        mgr.m_openActList = new System.Collections.Generic.List<UDAct>(open);
        mgr.m_openRebateList = new System.Collections.Generic.List<UDAct>(rebate);
        mgr.m_waitActList = new System.Collections.Generic.List<UDAct>(wait);
        mgr.m_waitRebateList = new System.Collections.Generic.List<UDAct>();
        try
        {
            run();
        }
        finally
        {
            mgr.m_openActList = lists[0];
            mgr.m_openRebateList = lists[1];
            mgr.m_waitActList = lists[2];
            mgr.m_waitRebateList = lists[3];
        }
    }

    [Fact]
    public void ActivityListShowsOpenThenWaitingActivitiesAndSelectsTheFirst()
    {
        EngineLoop.Reset();
        UDAct Named(string name, int priority)
        {
            UDAct act = Act(2, 0);
            act.m_name = name;
            act.m_mode = 1;
            act.m_priority = priority;
            act.m_mission.m_tasks = UDActMgr.Instance.GetConfig(act.m_mode);
            act.m_mission.TasksStates = new ObscuredInt[act.m_mission.m_tasks.Length];
            return act;
        }
        UDAct a = Named("A", 2), b = Named("B", 1), c = Named("C", 3), w = Named("W", 9);
        WithActivities(new[] { a, c }, new[] { b }, new[] { a, w, c }, () =>
        {
            GameObject go = ActView();
            go.AddComponent<UIActView>();

            Transform grid = go.transform.Find("ScrollRect/Grid");
            Assert.Equal(5, grid.childCount);
            Assert.Equal(new[] { "B", "A", "C", "W" }, new[] { 1, 2, 3, 4 }.Select(i => grid.GetChild(i).GetComponent<UIActItem>().m_data.m_name));
            Assert.Equal("B", go.transform.Find("DesNameText").GetComponent<Text>().text);
            Assert.True(grid.GetChild(1).Find("Select").gameObject.activeSelf);
            Assert.False(grid.GetChild(2).Find("Select").gameObject.activeSelf);
            go.SetActive(false);
            Assert.False(grid.GetChild(1).Find("Select").gameObject.activeSelf);
        });
    }

    // The first activity's panel is shown by its mode, with its title; the list opened again with another activity
    // first shows that one's panel and hides the other.
    [Fact]
    public void TheSelectedActivitysModePanelIsShown()
    {
        EngineLoop.Reset();
        UDAct daily = Act(2, 0), notice = Act(2, 0);
        daily.m_mode = 5;
        daily.m_title = "Daily";
        daily.m_priority = 1;
        notice.m_mode = 8;
        notice.m_title = "Notice";
        notice.m_priority = 2;
        WithActivities(new[] { daily, notice }, new UDAct[0], new UDAct[0], () =>
        {
            GameObject go = ActView();
            UiKit.Build(go.transform.Find("Mode5").gameObject, "TipsText:Text", "TitleText:Text", "TimeText:Text", "ScrollRect/DescribeText:Text");
            UiKit.Build(go.transform.Find("Mode8").gameObject, "TipsText:Text", "TitleText:Text", "TimeText:Text", "DescribeText:Text");
            UIActView view = go.AddComponent<UIActView>();

            Assert.True(On(view, "Mode5"));
            Assert.Equal("Daily", UiKit.Text(view, "Mode5/TitleText"));
            go.SetActive(false);
            daily.m_priority = 3;
            go.SetActive(true);
            Assert.True(On(view, "Mode8"));
            Assert.Equal("Notice", UiKit.Text(view, "Mode8/TitleText"));
            Assert.False(On(view, "Mode5"));
        });
    }
}
