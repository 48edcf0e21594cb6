using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The mode picker: the story button enters adventure mode, the PVP button only opens when mode 201 is unlocked,
// clicks within 0.3 s are ignored, and the boss challenge stays masked with a countdown until its saved opening time.
public class SelectModeMenuTests
{
    [Fact]
    public void ModeButtonsFollowTheLocksAndTheBossButtonWaitsForItsTime()
    {
        EngineLoop.Reset();
        SaveManager.Instance.ModeGroup[1].LockState = 0;
        SaveManager.Instance.ModeGroup[201].LockState = -1;
        SaveManager.Instance.SavePUNGBattleCountTimeBool(1);
        SaveManager.Instance.SavePUNGBattleCountTime(DateTime.Now.AddHours(2).AddSeconds(30).ToString());
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        GlobalData.m_ExitToFrom = 0;
        const string boss = "Mode/BossChanllengeButton";
        GameObject root = UiKit.Build(new GameObject("SelectMode"), "Mode/SceneButton:Button", "Mode/PvpButton:Button", "Mode/PveButton:Button",
            boss + ":Button", boss + "/mask/Text:Text");
        var modes = new List<EN_MODETYPE>();
        vp_GlobalCallback<EN_MODETYPE> got = m => modes.Add(m);
        vp_GlobalEvent<EN_MODETYPE>.Register(EventName.MAINUI_ANIM, got);
        var ui = root.AddComponent<SelectModeUI>();
        EngineLoop.Step();
        Assert.True(UiKit.Shown(ui, boss + "/mask"));
        Assert.False(root.transform.Find(boss).GetComponent<Button>().enabled);
        Assert.StartsWith("次日登录开放，倒计时2:0:", UiKit.Text(ui, boss + "/mask/Text"));
        UiKit.Press(ui, "Mode/SceneButton");
        Assert.Equal(EN_MODETYPE.E_Adventure, GlobalLevelData.Instance.CurModeType);
        SaveManager.Instance.ModeGroup[201].LockState = 0;
        UiKit.Press(ui, "Mode/PvpButton");
        Assert.Equal(new[] { EN_MODETYPE.E_Adventure }, modes.ToArray());
        EngineLoop.RunFrames(12);
        SaveManager.Instance.ModeGroup[201].LockState = -1;
        UiKit.Press(ui, "Mode/PvpButton");
        Assert.Equal(new[] { EN_MODETYPE.E_Adventure }, modes.ToArray());
        EngineLoop.RunFrames(12);
        SaveManager.Instance.ModeGroup[201].LockState = 0;
        UiKit.Press(ui, "Mode/PvpButton");
        Assert.Equal(new[] { EN_MODETYPE.E_Adventure, EN_MODETYPE.E_PvpAsyn }, modes.ToArray());
        Assert.Equal(1, (int)GlobalData.m_ExitToFrom);
        SaveManager.Instance.SavePUNGBattleCountTime(DateTime.Now.AddSeconds(-1).ToString());
        EngineLoop.Step();
        Assert.False(UiKit.Shown(ui, boss + "/mask"));
        Assert.True(root.transform.Find(boss).GetComponent<Button>().enabled);
        vp_GlobalEvent<EN_MODETYPE>.Unregister(EventName.MAINUI_ANIM, got);
        UnityEngine.Object.DestroyImmediate(root);
    }
}
