using System;
using System.Collections.Generic;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Festival activity task rows: a task item shows its task's name, progress and rewards, and the button of its state.
public class TaskItemTests
{
    static GameObject Build(string name, params string[] children)
    {
        GameObject root = new GameObject(name);
        foreach (string spec in children)
        {
            string[] p = spec.Split(':');
            GameObject go = Scenes.Child(root, p[0]);
            if (p.Length > 1 && p[1] == "Button") { go.AddComponent<Image>(); go.AddComponent<Button>(); }
            if (p.Length > 1 && p[1] == "Text") { go.AddComponent<Text>(); }
            if (p.Length > 1 && p[1] == "Image") { go.AddComponent<Image>(); }
        }
        return root;
    }

    static UIOneTaskItem Open()
    {
        return Build("task", "TitleText:Text", "DesText:Text",
            "RewardItem_1/Background:Image", "RewardItem_1/Icon:Image", "RewardItem_1/Text:Text",
            "RewardItem_2/Background:Image", "RewardItem_2/Icon:Image", "RewardItem_2/Text:Text",
            "Weapon/Icon:Image", "Weapon/Name:Text", "GetButton:Button", "GotButton:Button", "StartButton:Button")
            .AddComponent<UIOneTaskItem>();
    }

    [Fact]
    public void OneTaskItemShowsProgressRewardsAndStateButton()
    {
        EngineLoop.Reset();
        var item = Open();
        var act = new UDAct { m_mission = new UDActMission() };
        act.m_mission.m_tasks = UDActMgr.Instance.GetConfig(1);
        act.m_mission.m_taskCount = new ObscuredInt[] { 12, 5 };
        act.m_mission.TasksStates = new ObscuredInt[] { (int)GameDefine.EN_MissionState.Started, (int)GameDefine.EN_MissionState.CanReward };
        act.m_rewards[2] = new List<GameDefine.ObjectInfo> {
            new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectGold, objectId = 1, objectNum = 500 } };

        item.Refresh(act, 0);
        Assert.Equal("Killer", item.transform.Find("TitleText").GetComponent<Text>().text);
        Assert.Equal("Kill 30 enemies(12/30)", item.transform.Find("DesText").GetComponent<Text>().text);
        Assert.True(item.transform.Find("StartButton").gameObject.activeSelf);
        Assert.False(item.transform.Find("GetButton").gameObject.activeSelf);
        Assert.False(item.transform.Find("RewardItem_1").gameObject.activeSelf);

        item.Refresh(act, 1);
        Assert.Equal("Throw 5 grenades(5/5)", item.transform.Find("DesText").GetComponent<Text>().text);
        Assert.True(item.transform.Find("GetButton").gameObject.activeSelf);
        Assert.False(item.transform.Find("StartButton").gameObject.activeSelf);
        Assert.True(item.transform.Find("RewardItem_1").gameObject.activeSelf);
        Assert.Equal("X500", item.transform.Find("RewardItem_1/Text").GetComponent<Text>().text);
        Assert.False(item.transform.Find("RewardItem_2").gameObject.activeSelf);
    }

    static UDAct RewardAct(int beginDays, int endDays)
    {
        var act = new UDAct { m_mission = new UDActMission(),
            m_beginTime = DateTime.Now.AddDays(beginDays).ToString(), m_endTime = DateTime.Now.AddDays(endDays).ToString() };
        act.m_mission.m_tasks = UDActMgr.Instance.GetConfig(11);
        act.m_mission.m_taskCount = new ObscuredInt[] { 5 };
        act.m_mission.TasksStates = new ObscuredInt[] { (int)GameDefine.EN_MissionState.CanReward };
        act.m_rewards[1] = new List<GameDefine.ObjectInfo> {
            new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectGold, objectId = 1, objectNum = 500 } };
        return act;
    }

    static string Claim(UIOneTaskItem item, string board)
    {
        GameObject prefab = Resources.Load(board) as GameObject;
        Text text = prefab.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText")?.GetComponent<Text>();
        if (text == null) text = Scenes.Child(prefab, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        text.text = "";
        Button get = item.transform.Find("GetButton").GetComponent<Button>();
        get.onClick.Invoke();
        for (int i = 0; i < 300 && !get.interactable; i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
        return PopUiManager.GetInstance().CreatePopUI(board).transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text;
    }

    [Fact]
    public void TaskAwardIsClaimedOnlyWithinTheActivityTime()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            GameObject getBoard = Resources.Load("common/GetBoard") as GameObject;
            if (getBoard.transform.Find("CurUi/PanelBg") == null)
            {
                Scenes.Child(getBoard, "CurUi/PanelBg").AddComponent<Animation>();
                getBoard.transform.Find("CurUi").gameObject.AddComponent<SuccessBuyBorad>();
            }
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            var expired = RewardAct(-10, -5);
            var item = Open();
            item.Refresh(expired, 0);
            Assert.Equal("活动已过期", Claim(item, "common/DialogBoard"));
            Assert.Equal((int)GameDefine.EN_MissionState.CanReward, (int)expired.m_mission.TasksStates[0]);
            Assert.Equal(gold, (int)PlayerDataManager.GetInstance().GoldMoney);

            var open = RewardAct(-2, 2);
            item.Refresh(open, 0);
            Assert.Equal("领取成功", Claim(item, "common/GetBoard"));
            Assert.Equal((int)GameDefine.EN_MissionState.Done, (int)open.m_mission.TasksStates[0]);
            Assert.Equal(gold + 500, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.True(item.transform.Find("GotButton").gameObject.activeSelf);
            Assert.False(item.transform.Find("GetButton").gameObject.activeSelf);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
