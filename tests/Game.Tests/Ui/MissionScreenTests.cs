using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The mission screen (MissionUIManager): one row per daily and main mission, the daily tab shown first with its red
// point while an award waits; a row's get button takes the award (saved as taken), refreshes the row and pops the
// award board; the bottom buttons switch tabs.
public class MissionScreenTests
{
    [Fact]
    public void DailyTabListsMissionsAndTakingTheAwardSavesIt()
    {
        EngineLoop.Reset();
        UDAct before = UiKit.RunTurnAct();
        GunDataManager.Instance.InitData();
        GunDataManager.Instance.AddGun(1101, 3);
        MissionManager missions = FreshMissions();
        missions.ClearDailyAwardData();
        Assert.True(missions.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_null));

        MissionUIManager screen = MissionScreen();
        GameObject go = screen.gameObject;

        Transform daily = go.transform.Find("MissionScoll/Scoll1/Content");
        Assert.Equal(missions.m_dailyMissionList.Count, daily.childCount);
        Assert.Equal(missions.m_mainMissionList.Count, go.transform.Find("MissionScoll/Scoll2/Content").childCount);
        MissionModel first = daily.GetChild(0).GetComponent<MissionModel>();
        Assert.Equal("Own a gun", Text(first, "Describe"));
        Assert.True(Shown(first, "StatePanel/State1"));
        Assert.True(Shown(screen, "MissionScoll/Scoll1"));
        Assert.False(Shown(screen, "MissionScoll/Scoll2"));
        Assert.True(Shown(screen, "BottomBoard/Mission1/NewMess"));
        Assert.False(Shown(screen, "AwardPop"));

        first.ClickGetAward();
        Assert.True(SaveManager.Instance.getMissionAwardDataById(1));
        Assert.True(Shown(first, "StatePanel/State3"));
        Assert.False(Shown(first, "StatePanel/State1"));
        Assert.False(Shown(screen, "BottomBoard/Mission1/NewMess"));
        Assert.True(Shown(screen, "AwardPop"));

        screen.ClickButton(2);
        Assert.True(Shown(screen, "MissionScoll/Scoll2"));
        Assert.True(Shown(screen, "BottomBoard/Mission2/SelectImg"));
        Assert.False(Shown(screen, "MissionScoll/Scoll1"));
        missions.ClearDailyAwardData();
        GameDefine.TURN_ACT = before;
    }
}
