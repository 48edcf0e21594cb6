using System;
using System.Collections.Generic;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Activity task rows and the battle collect counter: a task row shows its task and rewards (weapons are not shown)
// and the button of its state; claiming within the activity time (server time) adds the rewards and turns the row
// to "got". The collect counter of a battle shows the collect drops held and adds each drop picked up.
public class ActTaskItemTests
{
    [Fact]
    public void TaskRowShowsRewardsAndClaimAddsThem()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            UiKit.GetBoard();
            GlobalLevelData.Instance.m_curScene = "MenuScene";
            GameObject go = new GameObject("task");
            Scenes.Child(go, "TitleText").AddComponent<Text>();
            foreach (string b in new[] { "GetButton", "GotButton", "UncompleteButton" }) { Scenes.Child(go, b).AddComponent<Image>(); Scenes.Child(go, b).AddComponent<Button>(); }
            for (int i = 1; i <= 2; i++)
            {
                Scenes.Child(go, "RewardItem_" + i + "/Background").AddComponent<Image>();
                Scenes.Child(go, "RewardItem_" + i + "/Icon").AddComponent<Image>();
                Scenes.Child(go, "RewardItem_" + i + "/Text").AddComponent<Text>();
            }
            var item = go.AddComponent<UITaskItem>();

            var act = new UDAct { m_mission = new UDActMission(),
                m_beginTime = DateTime.Now.AddDays(-2).ToString(), m_endTime = DateTime.Now.AddDays(2).ToString() };
            act.m_mission.m_tasks = UDActMgr.Instance.GetConfig(4);
            act.m_mission.TasksStates = new ObscuredInt[] { (int)GameDefine.EN_MissionState.Started, (int)GameDefine.EN_MissionState.CanReward };
            act.m_rewards[2] = new List<GameDefine.ObjectInfo> {
                new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectGold, objectId = 1, objectNum = 300 },
                new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectDiamond, objectId = 2, objectNum = 20 } };

            item.Refresh(act, 0);
            Assert.Equal("Throw 5 grenades", go.transform.Find("TitleText").GetComponent<Text>().text);
            Assert.True(go.transform.Find("UncompleteButton").gameObject.activeSelf);
            Assert.False(go.transform.Find("GetButton").gameObject.activeSelf);
            Assert.False(go.transform.Find("RewardItem_1").gameObject.activeSelf);

            item.Refresh(act, 1);
            Assert.True(go.transform.Find("GetButton").gameObject.activeSelf);
            Assert.Equal("X300", go.transform.Find("RewardItem_1/Text").GetComponent<Text>().text);
            Assert.Equal("X20", go.transform.Find("RewardItem_2/Text").GetComponent<Text>().text);
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
            Button get = go.transform.Find("GetButton").GetComponent<Button>();
            get.onClick.Invoke();
            Assert.False(get.interactable);
            for (int i = 0; i < 300 && !get.interactable; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal((int)GameDefine.EN_MissionState.Done, (int)act.m_mission.TasksStates[1]);
            Assert.Equal(gold + 300, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(diamonds + 20, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.True(go.transform.Find("GotButton").gameObject.activeSelf);
            Assert.False(go.transform.Find("GetButton").gameObject.activeSelf);
        }
        finally
        {
            GameServer.Stop();
        }
    }

    [Fact]
    public void BattleCollectCounterAddsPickedUpDrops()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        ItemManager.instance.initItems();
        SaveManager.Instance.SaveCollectDropID(1);
        ItemManager.instance.SetItemNum(1, 4);
        GameObject go = new GameObject("BattleCollect");
        Scenes.Child(go, "IconImage").AddComponent<Image>();
        foreach (string t in new[] { "Name", "CandyNumText", "ObjectiveText" }) Scenes.Child(go, t).AddComponent<Text>();
        go.AddComponent<UIBattleCollect>();
        Text num = go.transform.Find("CandyNumText").GetComponent<Text>();
        Assert.Equal("X4", num.text);
        Assert.Equal("Lanterns in the levels", go.transform.Find("Name").GetComponent<Text>().text);
        Assert.False(go.transform.Find("ObjectiveText").gameObject.activeSelf);

        vp_GlobalEvent<ObscuredInt>.Send(EventName.COLLECTDROPITEM, 2);
        vp_GlobalEvent<ObscuredInt>.Send(EventName.COLLECTDROPITEM, 1);
        EngineLoop.RunFrames(15);
        Assert.Equal("X7", num.text);
    }
}
