using System;
using System.Collections.Generic;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Activity modes two and three (a gun's activity, 1304 and 1205): they show the activity's dates, tips and text;
// without the gun they offer the shop, with it a finished task offers its award, claimed (once the server time
// is inside the activity) into the player's gold, then shown as claimed.
public class GunActModeTests
{
    static T Open<T>() where T : UIActMode
    {
        GameObject go = new GameObject(typeof(T).Name);
        foreach (string t in new[] { "TimeText", "DescribeText", "TipsText" })
        {
            Scenes.Child(go, t).AddComponent<Text>();
        }
        Scenes.Child(go, "PicImage").AddComponent<Image>();
        foreach (string b in new[] { "GotoButton", "GetButton", "GotButton" })
        {
            Scenes.Child(go, b).AddComponent<Button>();
        }
        return go.AddComponent<T>();
    }

    static UDAct Act()
    {
        var act = new UDAct { m_mission = new UDActMission(), m_tips = "提示", m_description = "说明",
            m_beginTime = new DateTime(2020, 1, 1).ToString(), m_endTime = DateTime.Now.AddDays(5).ToString() };
        act.m_mission.TasksStates = new ObscuredInt[] { (int)E_MissionState.FinishedNoAward };
        act.m_rewards[act.m_rewardNum] = new List<GameDefine.ObjectInfo> {
            new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectGold, objectId = 1, objectNum = 300 } };
        return act;
    }

    static void DropGuns()
    {
        foreach (int gun in new[] { 1304, 1205 })
        {
            GunData owned;
            while ((owned = GunDataManager.Instance.GetGunDataByWeaponID(gun)) != null)
            {
                GunDataManager.Instance.DelGun(owned);
            }
        }
    }

    static bool Shown(Component c, string path)
    {
        return c.transform.Find(path).gameObject.activeSelf;
    }

    [Fact]
    public void WithoutTheGunTheShopWithItTheAwardIsClaimed()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            UiKit.GetBoard();
            DropGuns();
            ActModeThree three = Open<ActModeThree>();
            three.Refresh(Act());
            Assert.True(Shown(three, "GotoButton"));
            Assert.False(Shown(three, "GetButton"));
            GunDataManager.Instance.AddGun(1205, 1);
            three.Refresh(Act());
            Assert.True(Shown(three, "GetButton"));

            ActModeTwo two = Open<ActModeTwo>();
            UDAct act = Act();
            two.Refresh(act);
            Assert.Equal("2020-01-01 - " + DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"), two.transform.Find("TimeText").GetComponent<Text>().text);
            Assert.Equal("提示", two.transform.Find("TipsText").GetComponent<Text>().text);
            Assert.True(Shown(two, "GotoButton"));
            GunDataManager.Instance.AddGun(1304, 1);
            two.Refresh(act);
            Assert.True(Shown(two, "GetButton"));
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            Button get = two.transform.Find("GetButton").GetComponent<Button>();
            get.onClick.Invoke();
            Assert.False(get.interactable);
            for (int i = 0; i < 300 && !Shown(two, "GotButton"); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.True(Shown(two, "GotButton"));
            Assert.Equal((int)E_MissionState.Award, (int)act.m_mission.TasksStates[0]);
            Assert.Equal(gold + 300, (int)PlayerDataManager.GetInstance().GoldMoney);
        }
        finally
        {
            DropGuns();
            GameServer.Stop();
        }
    }
}
