using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Activity mode ten (one task): it names the activity, its task and text; the task's state picks the one
// button shown (go / claim / claimed); claiming locks the claim button while the server time is asked.
public class ActModeTenTests
{
    [Fact]
    public void TaskStatePicksTheButtonAndAClaimWaitsForTheServer()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("ActModeTen");
        foreach (string t in new[] { "nameText", "taskNameText", "tagText" })
        {
            Scenes.Child(go, t).AddComponent<Text>();
        }
        Scenes.Child(go, "PicImage").AddComponent<Image>();
        foreach (string b in new[] { "GotoButton", "GetButton", "GotButton" })
        {
            Scenes.Child(go, b).AddComponent<Button>();
        }
        ActModeTen mode = go.AddComponent<ActModeTen>();
        var act = new UDAct
        {
            m_name = "国庆登录", m_description = "登录即送", m_beginTime = "2026-01-01", m_endTime = "2099-01-01",
            m_mission = new UDActMission
            {
                m_tasks = UDActMgr.Instance.GetConfig(10),
                TasksStates = new ObscuredInt[] { (int)E_MissionState.UnFinished },
            },
        };

        mode.Refresh(act);
        Assert.Equal(10, mode.m_modeID);
        Assert.Equal("国庆登录", go.transform.Find("nameText").GetComponent<Text>().text);
        Assert.Equal("登录1天", go.transform.Find("taskNameText").GetComponent<Text>().text);
        Assert.Equal("登录即送", go.transform.Find("tagText").GetComponent<Text>().text);
        Assert.True(go.transform.Find("GotoButton").gameObject.activeSelf);
        Assert.False(go.transform.Find("GetButton").gameObject.activeSelf);

        act.m_mission.TasksStates[0] = (int)E_MissionState.FinishedNoAward;
        mode.Refresh(act);
        Button get = go.transform.Find("GetButton").GetComponent<Button>();
        Assert.True(get.gameObject.activeSelf);
        Assert.False(go.transform.Find("GotoButton").gameObject.activeSelf);
        Assert.False(go.transform.Find("GotButton").gameObject.activeSelf);
        get.onClick.Invoke();
        Assert.False(get.interactable);
        Assert.Equal((int)E_MissionState.FinishedNoAward, (int)act.m_mission.TasksStates[0]);
    }
}
