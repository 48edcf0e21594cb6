using System;
using SimpleJSON;
using UnityEngine;
using Xunit;

// The activity manager on the server's activity list: it keeps the running activities (status 1, started) and
// notices, opens those inside their dates with their active_mission.txt tasks and the best drop/exp rates, and
// counts the battle statistics into the open tasks until a task is finished (all saved).
public class ActivityManagerTests
{
    static string Act(int id, int classify, int priority, int mode, DateTime start, DateTime end)
    {
        return "{\"active_ID\":" + id + ",\"Status\":1,\"Classify\":" + classify + ",\"Priority\":" + priority
            + ",\"Name\":\"act" + id + "\",\"Mark\":0,\"Mode\":" + mode + ",\"Title\":\"t\",\"Description\":\"a&b\""
            + ",\"PictureID\":\"pic\",\"StartTime\":\"" + start.ToString("yyyy-MM-dd HH:mm:ss") + "\",\"Deadline\":\""
            + end.ToString("yyyy-MM-dd HH:mm:ss") + "\",\"Tips\":\"tip\",\"DropRate\":2,\"ExpRate\":1.5,\"reward_nub\":1"
            + ",\"Reward1\":[{\"type\":2,\"ID\":1,\"nub\":300}]}";
    }

    [Fact]
    public void OpensRunningActivitiesAndCountsTheirTasks()
    {
        EngineLoop.Reset();
        UDActMgr mgr = UDActMgr.Instance;
        DateTime now = DateTime.Now;
        string list = "[" + Act(901, 2, 1, 6, now.AddDays(-1), now.AddDays(1)) + "," + Act(902, 3, 5, 6, now.AddDays(-1), now.AddDays(1))
            + "," + Act(903, 3, 2, 6, now.AddDays(-1), now.AddDays(1)) + "," + Act(904, 2, 1, 6, now.AddDays(1), now.AddDays(2)) + "]";
        try
        {
            mgr.RequestAct(JSONNode.Parse(list));
            Assert.Single(mgr.m_waitActList);
            Assert.Equal(2, mgr.m_waitNoticeList.Count);
            UDAct act = mgr.m_waitActList[0];
            Assert.Equal("a\nb", act.m_description);
            Assert.Equal(300, (int)act.m_rewards[1][0].objectNum);

            mgr.OpenAct();
            Assert.Same(act, Assert.Single(mgr.m_openActList));
            Assert.Equal(new[] { 903, 902 }, mgr.m_openNoticeList.ConvertAll(a => a.m_id).ToArray());
            Assert.Equal(2f, (float)GlobalData.m_dropRatio);
            Assert.Equal(1.5f, (float)GlobalData.m_expRatio);
            Assert.Single(act.m_mission.m_tasks);
            Assert.Equal(5, act.m_mission.m_tasks[0].m_cdtCount);

            mgr.InitTaskState();
            Assert.Equal(1, (int)act.m_mission.TasksStates[0]);
            mgr.StatisticsData(3, 2);
            Assert.Equal(2, (int)act.m_mission.m_taskCount[0]);
            Assert.Equal(1, (int)act.m_mission.TasksStates[0]);
            mgr.StatisticsData(4, 9);
            mgr.StatisticsData(3, 3);
            Assert.Equal(2, (int)act.m_mission.TasksStates[0]);
            Assert.Equal(5, PlayerPrefs.GetInt("901taskCount0"));
            Assert.Equal(2, PlayerPrefs.GetInt("901taskStates0"));
        }
        finally
        {
            mgr.m_openActList.Clear();
            mgr.m_openNoticeList.Clear();
            mgr.m_waitActList.Clear();
            mgr.m_waitNoticeList.Clear();
            GlobalData.m_dropRatio = 1;
            GlobalData.m_expRatio = 1;
        }
    }
}
