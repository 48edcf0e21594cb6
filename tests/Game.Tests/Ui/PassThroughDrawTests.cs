using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pass-through lucky draw board: while its activity is open it shows the reward dates and rule; the first
// visit of a day gives one draw, the first visit ever one more per five levels passed, each newly passed chapter
// one more; the draw button is on while draws are left. A closed activity says it has ended.
public class PassThroughDrawTests
{
    static GameObject Open()
    {
        GameObject canvas = new GameObject("AutumnLuckDraw");
        GameObject go = Scenes.Child(canvas, "CurUi");
        Scenes.Child(go, "mask/CloseButton").AddComponent<Button>();
        Scenes.Child(go, "mask/TurnTable").AddComponent<Image>();
        Scenes.Child(go, "mask/TurnTable/bg_btnDraw").AddComponent<Image>();
        Scenes.Child(go, "mask/TurnTable/bg_btnDraw").AddComponent<Button>();
        Scenes.Child(go, "mask/TurnTable/Special");
        foreach (string t in new[] { "activeTitle/ActiveIntroduce", "drawTxt/DrawNum", "TimeText" })
        {
            Scenes.Child(go, "mask/" + t).AddComponent<Text>();
        }
        for (int i = 0; i < 8; i++)
        {
            Scenes.Child(go, "mask/TurnTable/bg_" + i);
        }
        go.AddComponent<AutumnLuckDrawBoard>();
        return go;
    }

    static string Text(GameObject go, string path)
    {
        return go.transform.Find("mask/" + path).GetComponent<Text>().text;
    }

    [Fact]
    public void DrawsComeFromTheDayAndThePassedChapters()
    {
        EngineLoop.Reset();
        var type = PopGiftManager.ActiveType.EnmActiveTypePassThrough;
        DateTime now = DateTime.Now;
        var info = new PopGiftManager.ActiveControl.ActiveControlInfo
        {
            m_IsInit = true,
            m_strart_time = now.AddDays(-1),
            m_end_time = now.AddDays(1),
            m_reward_str_time = new DateTime(2026, 9, 1),
            m_reward_end_time = new DateTime(2026, 9, 30),
            m_rule = "通关得抽奖"
        };
        var controls = PopGiftManager.Internals.ActiveControls;
        controls.Active_info_Dic[type] = info;
        int[] states = SaveManager.Instance.ModeGroup[1].LevelStates;
        int old9 = states[9], old14 = states[14];
        try
        {
            GlobalData.CurrentTime = now;
            SaveManager.Instance.SetNewPassThroughTime(now.AddDays(-2).ToString());
            states[9] = 2;
            GameObject go = Open();
            Assert.Equal("09月01日-09月30日", Text(go, "TimeText"));
            Assert.Equal("活动说明：通关得抽奖", Text(go, "activeTitle/ActiveIntroduce"));
            Assert.Equal("3", Text(go, "drawTxt/DrawNum"));
            Assert.True(go.transform.Find("mask/TurnTable/bg_btnDraw").GetComponent<Button>().enabled);

            Assert.Equal("3", Text(Open(), "drawTxt/DrawNum"));
            states[14] = 2;
            Assert.Equal("4", Text(Open(), "drawTxt/DrawNum"));

            info.m_end_time = now.AddDays(-1);
            Assert.Equal("活动已结束", Text(Open(), "activeTitle/ActiveIntroduce"));
        }
        finally
        {
            states[9] = old9;
            states[14] = old14;
            controls.Active_info_Dic.Remove(type);
        }
    }
}
