using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Missions from the mission table: the daily "own a weapon" mission (row 1, shown while the turn activity runs)
// is unfinished without guns, finished-not-taken with one, and taken once its award is received. Its row in the
// mission list shows the description and the "unfinished" state, and its get button asks the list for the award.
public class MissionTests
{
    [Fact]
    public void DailyMissionCompletesWithAGunAndIsTakenOnItsAward()
    {
        EngineLoop.Reset();
        UDAct before = UiKit.RunTurnAct();
        GunDataManager.Instance.InitData();
        MissionManager missions = UiKit.FreshMissions();
        MissionDataManager.STR_MissionContent daily = Assert.Single(missions.m_dailyMissionList);
        Assert.Equal(1, daily.id);
        Assert.Equal(MissionDataManager.EN_missionConditionId.e_weaponNum, daily.condition.conditionId);

        Assert.False(missions.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_daily));
        Assert.Equal(MissionDataManager.EN_missionState.e_unComplete, missions.m_dailyMissionList[0].state);
        GameObject list = new GameObject("MissionCanvas");
        MissionModel row = Row(list);
        row.RefreshSingleMission(missions.m_dailyMissionList[0]);
        Assert.Equal("Own a gun", row.transform.Find("Describe").GetComponent<Text>().text);
        Assert.True(row.transform.Find("AwardPanel/Award1").gameObject.activeSelf);
        Assert.Equal("*500", row.transform.Find("AwardPanel/Award1/Num").GetComponent<Text>().text);
        Assert.False(row.transform.Find("AwardPanel/Award2").gameObject.activeSelf);
        Assert.False(row.transform.Find("StatePanel/State1").gameObject.activeSelf);
        Assert.True(row.transform.Find("StatePanel/State2/State_2").gameObject.activeInHierarchy);
        Assert.False(row.transform.Find("StatePanel/State2/State_1").gameObject.activeSelf);
        int asked = 0;
        vp_TargetEvent<MissionDataManager.STR_MissionContent, MissionModel>.Register(list.transform, EventName.MISSIONRECEIVEAWARD, (c, m) => asked += c.id);
        row.ClickGetAward();
        Assert.Equal(1, asked);

        GunDataManager.Instance.AddGun(1101, 3);
        Assert.True(missions.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_daily));
        Assert.Equal(1, missions.m_dailyMissionList[0].condition.conditionCurrentNum);

        missions.ReceiveAward(missions.m_dailyMissionList[0]);
        missions.RefreshCurrentMission(MissionDataManager.EN_MissionType.e_daily);
        Assert.Equal(MissionDataManager.EN_missionState.e_alreadyGet, missions.m_dailyMissionList[0].state);
        missions.ClearDailyAwardData();
        Assert.True(missions.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_daily));
        GameDefine.TURN_ACT = before;
    }

    static MissionModel Row(GameObject list)
    {
        GameObject row = Scenes.Child(list, "Panel/Scroll/Grid/Row");
        Scenes.Child(row, "Describe").AddComponent<Text>();
        for (int i = 1; i <= 3; i++)
        {
            Scenes.Child(row, "AwardPanel/Award" + i + "/Icon").AddComponent<Image>();
            Scenes.Child(row, "AwardPanel/Award" + i + "/Num").AddComponent<Text>();
            Scenes.Child(row, "AwardPanel/Award" + i + "/board").AddComponent<Image>();
            Scenes.Child(row, "StatePanel/State" + i).AddComponent<Button>();
            Scenes.Child(row, "StatePanel/State" + i + "/State_1").AddComponent<Text>();
            Scenes.Child(row, "StatePanel/State" + i + "/State_2");
        }
        return row.AddComponent<MissionModel>();
    }
}
