using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The settings switches (SwitchManager, by their object's name): each opens showing the saved setting (ON: knob
// right, green back shown; OFF: knob left, back hidden); a press flips it, saves it and, for the sound effects,
// tells the audio (EFFECT true = closed); the aim switch saves the assist aim.
public class SettingsSwitchTests
{
    static GameObject Switch(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        Scenes.Child(go, "Button");
        Scenes.Child(go, "Text").AddComponent<Text>();
        Scenes.Child(go, "onImage").AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<SwitchManager>();
        go.SetActive(true);
        return go;
    }

    static string Shown(GameObject go)
    {
        return go.transform.Find("Text").GetComponent<Text>().text + " " + go.transform.Find("Button").localPosition.x
            + " " + go.transform.Find("onImage").GetComponent<Image>().color.a;
    }

    [Fact]
    public void SwitchesShowTheSavedSettingAndFlipIt()
    {
        EngineLoop.Reset();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.P_playerinfo.m_IsEffectclose = false;
        bool? closed = null;
        vp_GlobalEvent<bool>.Register(EventName.EFFECT, on => closed = on);
        GameObject effects = Switch("musicEffect");
        Assert.Equal("ON 50 1", Shown(effects));
        effects.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("OFF -50 0", Shown(effects));
        Assert.True(closed);
        Assert.True((bool)player.P_playerinfo.m_IsEffectclose);
        effects.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("ON 50 1", Shown(effects));
        Assert.False(closed);

        SaveManager.Instance.SaveAssistAim(true);
        player.m_SaveIsAssistAaim = true;
        GameObject aim = Switch("aimSwitch");
        Assert.Equal("ON 50 1", Shown(aim));
        aim.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("OFF -50 0", Shown(aim));
        Assert.False(SaveManager.Instance.GetAssistAim());
    }
}
